/*
 * Holds one exam distributed to a class: class, course and paper names, time window, state,
 * submission summary and the paper's subjects. The message constructor turns a
 * DistributionMessage2 into this form, building new ExamSubject and ExamSubjectItem objects, so
 * the record shares no subject or item objects with the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Teaching;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching
{
    public class DistributionRecord: LocalDbModelBase
    {
        /// <summary>
        /// 班级名称
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// 课程名称
        /// </summary>
        public string CourseName { get; set; }

        /// <summary>
        /// 题卷名称
        /// </summary>
        public string QuestionaireName { get; set; }

        [CustomIgnore]
        public List<ExamSubject> ExamSubjects { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 是否为同一试卷
        /// </summary>
        public bool IsExercises { get; set; }

        /// <summary>
        /// 试卷状态
        /// </summary>
        public ExamState State { get; set; }

        /// <summary>
        /// 已提交人数/总人数
        /// </summary>
        public string SubmitedInfo { get; set; }

        /// <summary>
        /// 是否为并行评估
        /// </summary>
        public bool IsMutualEvaluation { get; set; }
        public DistributionRecord()
        {

        }

        /// <summary>
        /// Start and end times pass through ToLocalTime, so 02:00 UTC becomes 10:00 on a machine at
        /// UTC+8; a value already of local kind stays as is.
        /// </summary>
        public DistributionRecord(DistributionMessage2 data)
        {
            Id = data.Id;
            ClassName = data.ClassName;
            CourseName = data.CourseName;
            // The message's ExamName is stored in QuestionaireName.
            QuestionaireName = data.ExamName;
            IsExercises = data.IsExercises;
            StartTime = data.StartTime.ToLocalTime();
            EndTime = data.EndTime.ToLocalTime();
            State = data.State;
            SubmitedInfo = data.SubmitedInfo;
            IsMutualEvaluation = data.IsMutualEvaluation;
            // Each new ExamSubject first runs its parameterless constructor, which makes a fresh
            // id and one default item; the initializer then overwrites Id, Subject and Items. A
            // null ExamSubjects or Items list in the message makes Select throw.
            ExamSubjects = data.ExamSubjects.Select(x => new ExamSubject()
            {
                Id = x.Id,
                Subject = x.Subject,
                Items = x.Items.Select(i => new ExamSubjectItem(i.Name, i.Score)).ToList(),
            }).ToList();
        }
    }
}
