/*
 * An exam subject holds a subject text and an ordered list of scored items, and offers an ordered
 * comparison that ExamPaper uses when papers are compared. The parameterless constructor gives
 * each subject a freshly generated Id and one default item. The three-argument constructor takes
 * its values as given.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    public class ExamSubject : LocalDbModelBase
    {
        #region Public Properties
        public string Subject { get; set; }

        public List<ExamSubjectItem> Items { get; set; }
        #endregion

        #region Public Method

        /// <summary>
        /// This overloads Equals for an ExamSubject argument and does not override object.Equals.
        /// Items are compared pairwise in order, and a count mismatch alone makes the result false;
        /// Id and Subject must also match.
        /// </summary>
        public bool Equals(ExamSubject info)
        {
            if (info == null)
                return false;

            if (object.ReferenceEquals(this, info))
                return true;

            var result = this.Items.Count == info.Items.Count;
            var minCount = Math.Min(this.Items.Count, info.Items.Count);
            for (int i = 0; i < minCount; i++)
            {
                if (!this.Items[i].Equals(info.Items[i]))
                {
                    result = false;
                    break;
                }
            }

            return result && string.Equals(this.Id, info.Id) && string.Equals(this.Subject, info.Subject);
        }
        #endregion

        #region Construct
        public ExamSubject()
        {
            var defaultExamSubjectItem = new List<ExamSubjectItem>();
            defaultExamSubjectItem.Add(new ExamSubjectItem("", 10));
            // Because a new Id is generated here, two subjects made this way never compare Equal,
            // even when their text matches.
            this.Id = IdHelper.Generate<string>();
            this.Subject = string.Empty;
            this.Items = defaultExamSubjectItem;
        }

        public ExamSubject(string id, string subject, List<ExamSubjectItem> items)
        {
            this.Id = id;
            this.Subject = subject;
            this.Items = items;
        }
        #endregion
    }

    public class ExamSubjectItem
    {
        #region Public Propertites
        public string Name { get; set; }

        public int Score { get; set; }
        #endregion


        #region Construct
        /// <summary>
        /// The defaults give an empty name and a score of 10, the same values ExamSubject's
        /// parameterless constructor uses for its single item.
        /// </summary>
        public ExamSubjectItem(string name = "", int score = 10)
        {
            this.Name = name;
            this.Score = score;
        }
        #endregion
    }
}
