/*
 * Defines exam papers made of subjects, where each subject is a list of named, scored items.
 * Comparing two papers checks their fields and then their subjects position by position through
 * ExamSubject.Equals, which in turn compares items. ExamSubjectItem defines no equality of its
 * own, so two subjects match only when they share the same item objects.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching
{
    public class ExamPaper : LocalDbModelBase, IEquatable<ExamPaper>
    {
        public string Name { get; set; }

        public string CreatorId { get; set; }

        [CustomIgnore]
        public List<ExamSubject> ExamSubjects { get; set; }

        public bool IsExercises { get; set; }

        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Starts with no subjects, so the list of a new paper is empty rather than null.
        /// </summary>
        public ExamPaper()
        {
            ExamSubjects = new List<ExamSubject>();
        }

        /// <summary>
        /// Subjects are compared in order, and papers with different subject counts differ.
        /// </summary>
        public bool Equals(ExamPaper info)
        {
            if (info == null)
            {
                return false;
            }
            if (ReferenceEquals(this, info))
            {
                return true;
            }
            // True while counts match and until a subject at the same position differs.
            var isCoincont = ExamSubjects.Count == info.ExamSubjects.Count;
            var count = Math.Min(ExamSubjects.Count, info.ExamSubjects.Count);
            for (int i = 0; i < count; i++)
            {
                if (!ExamSubjects[i].Equals(info.ExamSubjects[i]))
                {
                    isCoincont = false;
                    break;
                }
            }

            // Every scalar field must match as well, including Id and CreateTime to the tick, so
            // two papers with the same content but different ids are unequal.
            return string.Equals(Id, info.Id)
                && string.Equals(Name, info.Name)
                && string.Equals(CreatorId, info.CreatorId)
                && Equals(IsExercises, info.IsExercises)
                && DateTime.Equals(CreateTime, info.CreateTime)
                && isCoincont;
        }

    }

    /// <summary>
    /// One subject of a paper: its text and the items it is scored on.
    /// </summary>
    public class ExamSubject : LocalDbModelBase
    {
        public string Subject { get; set; }

        public List<ExamSubjectItem> Items { get; set; }

        /// <summary>
        /// Items are compared by position and lists of different lengths differ; ExamSubjectItem uses
        /// reference equality, so separate but equal items differ.
        /// </summary>
        public bool Equals(ExamSubject info)
        {
            if (info == null)
            {
                return false;
            }
            if (ReferenceEquals(this, info))
            {
                return true;
            }

            // Example: 3 items against 2 starts as false; the loop checks two positions, and
            // nothing in it can set the result back to true.
            var isCoincont = Items.Count == info.Items.Count;
            var count = Math.Min(Items.Count, info.Items.Count);
            for (int i = 0; i < count; i++)
            {
                if (!Items[i].Equals(info.Items[i]))
                {
                    isCoincont = false;
                    break;
                }
            }
            return isCoincont
                && string.Equals(Id, info.Id)
                && string.Equals(Subject, info.Subject);
        }

        /// <summary>
        /// A new subject gets a generated id, empty text and one unnamed item worth 10, so two
        /// default subjects differ whenever their generated ids differ.
        /// </summary>
        public ExamSubject()
        {
            var items = new List<ExamSubjectItem>();
            items.Add(new ExamSubjectItem("", 10));
            this.Id = IdHelper.Generate<string>();
            Subject = string.Empty;
            Items = items;
        }

        /// <summary>
        /// Stores the given list itself rather than a copy.
        /// </summary>
        public ExamSubject(string id, string subject, List<ExamSubjectItem> items)
        {
            Id = id;
            Subject = subject;
            Items = items;
        }
    }

    public class ExamSubjectItem
    {
        public string Name { get; set; }

        public int Score { get; set; }
        
        /// <summary>
        /// The defaults give an unnamed item worth 10, the same item that a default subject starts
        /// with.
        /// </summary>
        public ExamSubjectItem(string name = "", int score = 10)
        {
            Name = name;
            Score = score;
        }
    }
}
