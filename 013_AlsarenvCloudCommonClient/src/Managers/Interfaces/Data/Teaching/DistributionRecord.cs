/*
 * Local record of one exam handed out to a class. It is built from a DistributionMessage2 by
 * copying scalar fields, converting times to local time, and mapping the message's subjects and
 * their items into new ExamSubject and ExamSubjectItem objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Teaching;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    public class DistributionRecord : LocalDbModelBase
    {
        #region Public Properties
        public string ClassName { get; set; }

        public string CourseName { get; set; }

        public string QuestionaireName { get; set; }

        [CustomIgnore]
        public List<ExamSubject> ExamSubjects { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public DateTime CreateTime { get; set; }

        public bool IsExercises { get; set; }

        public ExamState State { get; set; }

        public string SubmitedInfo { get; set; }

        public bool IsMutualEvaluation { get; set; }
        public bool IsFromFrontPage { get; set; }

        public bool HasPassLine { get; set; }

        public double PassScore { get; set; }

        public double CurrentScore { get; set; }

        public double TotalScore { get; set; }
        #endregion
        #region Construct
        public DistributionRecord()
        {
        }

        /// <summary>
        /// CreateTime, IsFromFrontPage, HasPassLine, PassScore, CurrentScore and TotalScore are not
        /// set here and keep their defaults. QuestionaireName is filled from the message's
        /// ExamName.
        /// </summary>
        public DistributionRecord(DistributionMessage2 data)
        {
            Id = data.Id;
            ClassName = data.ClassName;
            CourseName = data.CourseName;
            QuestionaireName = data.ExamName;
            IsExercises = data.IsExercises;
            StartTime = data.StartTime.ToLocalTime();
            EndTime = data.EndTime.ToLocalTime();
            State = data.State;
            SubmitedInfo = data.SubmitedInfo;
            IsMutualEvaluation = data.IsMutualEvaluation;

            // The object initializer runs after ExamSubject's parameterless constructor, so the Id
            // generated there and its one-item default list are both replaced by the message's Id,
            // Subject and Items.
            ExamSubjects = data.ExamSubjects.Select(x =>
            {
                return new ExamSubject
                {
                    Id = x.Id,
                    Subject = x.Subject,
                    Items = x.Items.Select(i =>
                    {
                        return new ExamSubjectItem(i.Name, i.Score);
                    }).ToList()
                };
            }).ToList();
        }
        #endregion
    }
}
