/*
 * Local model of an exam paper: its name, creator, exercise flag, creation time and an ordered
 * list of subjects, which the constructor starts empty. Equals compares two papers field by field
 * and uses ExamSubject.Equals for each subject.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    /// <summary>
    /// Papers with different subject counts differ; GetHashCode is not overridden.
    /// </summary>
    public class ExamPaper : LocalDbModelBase, IEquatable<ExamPaper>
    {
        #region Public Properties
        public string Name { get; set; }

        public string CreatorId { get; set; }

        [CustomIgnore]
        public List<ExamSubject> ExamSubjects { get; set; }

        public bool IsExercises { get; set; }

        public DateTime CreateTime { get; set; }
        #endregion


        #region Construct
        public ExamPaper()
        {
            this.ExamSubjects = new List<ExamSubject>();
        }
        #endregion


        #region Public Method

        /// <summary>
        /// Example: two papers with the same Id, Name, CreatorId, IsExercises and CreateTime and
        /// subjects [A, B] on both sides are equal only if A.Equals(A) and B.Equals(B) both hold.
        /// Against [A] they differ through the count check, even though the loop finds no mismatch.
        /// DateTime.Equals compares ticks only, so times of different Kind with equal ticks still
        /// match.
        /// </summary>
        public bool Equals(ExamPaper info)
        {
            if (info == null)
                return false;

            if (object.ReferenceEquals(this, info))
                return true;

            // Subjects are compared in order, and papers with different subject counts differ.
            var result = this.ExamSubjects.Count == info.ExamSubjects.Count;
            var minCount = Math.Min(this.ExamSubjects.Count, info.ExamSubjects.Count);
            for (int i = 0; i < minCount; i++)
            {
                if (!this.ExamSubjects[i].Equals(info.ExamSubjects[i]))
                {
                    result = false;
                    break;
                }
            }

            return string.Equals(this.Id, info.Id) && string.Equals(this.Name, info.Name)
                && string.Equals(this.CreatorId, info.CreatorId)
                && object.Equals(this.IsExercises, info.IsExercises) && DateTime.Equals(this.CreateTime, info.CreateTime)
                && result;
        }
        #endregion
    }
}
