/*
 * Models a student's answer sheet and its evaluation: per-subject answer details, one teacher
 * evaluator and any number of student evaluators, each holding per-item qualified states.
 * AnswerSheet and AnswerDetail each have a constructor that maps a protocol message into new local
 * objects. AnswerSheet's constructor calls AnswerDetail's once per detail. SubjectAnswer pairs a
 * subject id with a target time, and ScoreItem names one scoring item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Messages.Client.Teaching;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching
{
    /// <summary>
    /// Local form of one answer sheet; the grouping name, class and exam names, time window and
    /// status flags sit beside the nested details and evaluators.
    /// </summary>
    public class AnswerSheet : LocalDbModelBase
    {
        //用于分组显示时显示的信息
        public string StudentName { get; set; }

        /// <summary>
        /// 班级Id
        /// </summary>
        public string ClassId { get; set; }

        /// <summary>
        /// 班级名称
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// 课程名称
        /// </summary>
        public string CourseName { get; set; }

        /// <summary>
        /// 试题卷名称
        /// </summary>
        public string ExamName { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 影像备份的Token
        /// </summary>
        public string ImageToken { get; set; }

        /// <summary>
        /// 明细测验
        /// </summary>
        [CustomIgnore]
        public List<AnswerDetail> AnswerDetails { get; set; }

        /// <summary>
        /// 考官评分
        /// </summary>
        [CustomIgnore]
        public Evaluator TeacherEvaluator { get; set; }

        /// <summary>
        /// 学生评分
        /// </summary>
        [CustomIgnore]
        public List<Evaluator> StudentEvaluators { get; set; }

        /// <summary>
        /// 试题卷总分
        /// </summary>
        public int Score { get; set; }

        /// <summary>
        /// 是否已提交
        /// </summary>
        public bool IsSubmitted { get; set; }

        /// <summary>
        /// 是否已评估完成
        /// </summary>
        public bool IsMarkingEnd { get; set; }

        /// <summary>
        /// 是否已发放
        /// </summary>
        public bool IsDistributed { get; set; }

        /// <summary>
        /// 是否为一样题目
        /// </summary>
        public bool IsExercises { get; set; }

        /// <summary>
        /// 主考官ID
        /// </summary>
        public string TeacherId { get; set; }

        /// <summary>
        /// 助教ID
        /// </summary>
        public string AssistantId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 是否为并行评估
        /// </summary>
        public bool IsMutualEvaluation { get; set; }

        /// <summary>
        /// Leaves every list and the teacher evaluator null, so code reading a sheet built this way
        /// must check them first.
        /// </summary>
        public AnswerSheet()
        {

        }

        /// <summary>
        /// Copies a protocol answer sheet field by field. The message, its StudentInfo, its
        /// TeacherEvaluator and every nested list must be non-null, since each is dereferenced or
        /// passed to Select, which throws on null.
        /// </summary>
        public AnswerSheet(AnswerSheetMessage2 answerSheetMessage)
        {
            Id = answerSheetMessage.Id;
            // A temporary TeachingUserInfo is built only to read DisplayName, which comes from its
            // base class, so the rules for the shown name live there.
            StudentName = new TeachingUserInfo(answerSheetMessage.StudentInfo.Id, answerSheetMessage.StudentInfo.Name, answerSheetMessage.StudentInfo.NickName, answerSheetMessage.StudentInfo.FullName).DisplayName;
            ClassId = answerSheetMessage.ClassId;
            ClassName = answerSheetMessage.ClassName;
            CourseName = answerSheetMessage.CourseName;
            ExamName = answerSheetMessage.ExamName;
            // ToLocalTime treats values of unspecified kind as UTC; on a machine at UTC+8, 01:00
            // becomes 09:00, and CreateTime below gets the same treatment.
            StartTime = answerSheetMessage.StartTime.ToLocalTime();
            EndTime = answerSheetMessage.EndTime.ToLocalTime();
            ImageToken = answerSheetMessage.ImageToken;
            // Each detail goes through AnswerDetail's message constructor, which also rebuilds
            // that detail's score items.
            AnswerDetails = answerSheetMessage.AnswerDetails.Select(x => new AnswerDetail(x)).ToList();
            Score = answerSheetMessage.Score;
            IsSubmitted = answerSheetMessage.IsSubmitted;
            IsMarkingEnd = answerSheetMessage.IsMarkingEnd;
            IsDistributed = answerSheetMessage.IsDistributed;
            IsExercises = answerSheetMessage.IsExercises;
            TeacherId = answerSheetMessage.TeacherId;
            AssistantId = answerSheetMessage.AssistantId;
            CreateTime = answerSheetMessage.CreateTime.ToLocalTime();
            IsMutualEvaluation = answerSheetMessage.IsMutualEvaluation;
            // The teacher evaluator is rebuilt as a new Evaluator, copying id, ability, completion
            // flag, comment and each item's subject id, item id and qualified state.
            TeacherEvaluator = new Evaluator
            {
                EvaluatorId = answerSheetMessage.TeacherEvaluator.EvaluatorId,
                EvaluateAbility = answerSheetMessage.TeacherEvaluator.EvaluateAbility,
                IsMarkingEnd = answerSheetMessage.TeacherEvaluator.IsMarkingEnd,
                Comment = answerSheetMessage.TeacherEvaluator.Comment,
                EvaluationItems = answerSheetMessage.TeacherEvaluator.EvaluationItems.Select(x => new EvaluationItem
                {
                    ItemId = x.ItemId,
                    SubjectId = x.SubjectId,
                    IsQualified = x.IsQualified
                }).ToList()
            };
            // Student evaluators get the same copy, one per entry, keeping their order; an empty
            // message list yields an empty list.
            StudentEvaluators = answerSheetMessage.StudentEvaluators.Select(s => new Evaluator
            {
                EvaluatorId = s.EvaluatorId,
                EvaluateAbility = s.EvaluateAbility,
                IsMarkingEnd = s.IsMarkingEnd,
                Comment = s.Comment,
                EvaluationItems = s.EvaluationItems.Select(x => new EvaluationItem
                {
                    ItemId = x.ItemId,
                    SubjectId = x.SubjectId,
                    IsQualified = x.IsQualified
                }).ToList()
            }).ToList();
        }
    }

    /// <summary>
    /// One subject's answer, keyed by the standard subject id, with its target time and the score
    /// items that can be awarded.
    /// </summary>
    public class AnswerDetail
    {
        /// <summary>
        /// 标准题的Id
        /// </summary>
        public string SubjectId { get; set; }

        /// <summary>
        /// 题名
        /// </summary>
        public string SubjectName { get; set; }

        /// <summary>
        /// 时间规定分数
        /// </summary>
        public int TargetTime { get; set; }

        /// <summary>
        /// 所有得分项
        /// </summary>
        public List<ScoreItem> ScroeItems { get; set; }

        public AnswerDetail()
        {

        }

        /// <summary>
        /// Copies id, name and target time from the message and rebuilds the score items.
        /// </summary>
        public AnswerDetail(AnswerDetailMessage answerDetailMessage)
        {
            SubjectId = answerDetailMessage.SubjectId;
            SubjectName = answerDetailMessage.SubjectName;
            TargetTime = answerDetailMessage.TargetTime;
            // Only each message item's id and name are taken; Score keeps its default of 0.
            ScroeItems = answerDetailMessage.ScoreItems.Select(x => new ScoreItem
            {
                ItemId = x.Id,
                Name = x.Name
            }).ToList();
        }

    }

    /// <summary>
    /// One scoring item of a subject, with its id, name and points.
    /// </summary>
    public class ScoreItem
    {
        /// <summary>
        /// 得分项的Id
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// 得分项的名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 得分项的分数
        /// </summary>
        public int Score { get; set; }
    }

    /// <summary>
    /// Pairs a subject id with its target time; both are set through the constructor, although the
    /// setters stay public.
    /// </summary>
    public class SubjectAnswer
    {
        /// <summary>
        /// 标准题的Id
        /// </summary>
        public string SubjectId { get; set; }

        /// <summary>
        /// 时间规定分数
        /// </summary>
        public int TargetTime { get; set; }

        public SubjectAnswer(string id, int targetTime)
        {
            SubjectId = id;
            TargetTime = targetTime;
        }
    }

    /// <summary>
    /// 评估过程
    /// </summary>
    public class Evaluator
    {
        /// <summary>
        /// 得分Id
        /// </summary>
        public string EvaluatorId { get; set; }

        /// <summary>
        /// 评估能力
        /// </summary>
        public double EvaluateAbility { get; set; }

        /// <summary>
        /// 是否已评估完成
        /// </summary>
        public bool IsMarkingEnd { get; set; }

        /// <summary>
        /// 批注
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// 评估项列表
        /// </summary>
        public List<EvaluationItem> EvaluationItems { get; set; }
    }

    /// <summary>
    /// 评估项
    /// </summary>
    public class EvaluationItem
    {
        /// <summary>
        /// 标准题的Id
        /// </summary>
        public string SubjectId { get; set; }

        /// <summary>
        /// 得分项的Id
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// 正确状态
        /// </summary>
        public Alsaren.vCloud.Protocol.Infrastructures.QualifiedState IsQualified { get; set; }
    }
}
