/*
 * Models a student's answer sheet for a teaching exam and the nested records it needs: per-subject
 * answer details with score items, teacher and student evaluators, and their per-item results. The
 * AnswerSheet constructor takes a server message and builds the whole tree from it. It copies
 * scalar fields, converts times to local time and maps each nested message list into new local
 * objects. AnswerSheet takes its Id from LocalDbModelBase, and its nested lists are marked
 * CustomIgnore while its scalar fields are not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Teaching;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    public class AnswerSheet : LocalDbModelBase
    {
        public string StudentName { get; set; }

        public string ClassId { get; set; }

        public string ClassName { get; set; }

        public string CourseName { get; set; }

        public string ExamName { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string ImageToken { get; set; }

        [CustomIgnore]
        public List<AnswerDetail> AnswerDetails { get; set; }

        [CustomIgnore]
        public Evaluator TeacherEvaluator { get; set; }

        [CustomIgnore]
        public List<Evaluator> StudentEvaluators { get; set; }

        public int Score { get; set; }

        public bool IsSubmitted { get; set; }
        public bool IsMarkingEnd { get; set; }
        public bool IsDistributed { get; set; }
        public bool IsExercises { get; set; }

        public string TeacherId { get; set; }
        public string AssistantId { get; set; }

        public DateTime CreateTime { get; set; }

        public bool IsMutualEvaluation { get; set; }
        public bool IsFromFrontPage { get; set; }

        public bool HasPassLine { get; set; }

        public double PassScore { get; set; }

        [CustomIgnore]
        public List<string> ClassNames { get; set; }

        #region Construct
        public AnswerSheet()
        {
        }

        /// <summary>
        /// StudentInfo, AnswerDetails, TeacherEvaluator with its EvaluationItems, and
        /// StudentEvaluators with theirs are all dereferenced without a null check, so a message
        /// missing any of them throws NullReferenceException. HasPassLine, PassScore,
        /// IsFromFrontPage and ClassNames are not assigned and keep false, 0 and null.
        /// </summary>
        public AnswerSheet(AnswerSheetMessage2 answerSheetMessage)
        {
            this.Id = answerSheetMessage.Id;
            // The stored name is whatever DisplayName returns for a throwaway TeachingUserInfo
            // built from the student's id, name, nickname and full name.
            StudentName = new TeachingUserInfo(answerSheetMessage.StudentInfo.Id, answerSheetMessage.StudentInfo.Name, answerSheetMessage.StudentInfo.NickName, answerSheetMessage.StudentInfo.FullName).DisplayName;
            ClassId = answerSheetMessage.ClassId;
            ClassName = answerSheetMessage.ClassName;
            CourseName = answerSheetMessage.CourseName;
            ExamName = answerSheetMessage.ExamName;
            // ToLocalTime converts a Utc or Unspecified value as if it were UTC and returns a
            // Local value unchanged; EndTime and CreateTime follow the same rule.
            StartTime = answerSheetMessage.StartTime.ToLocalTime();
            EndTime = answerSheetMessage.EndTime.ToLocalTime();
            ImageToken = answerSheetMessage.ImageToken;
            // Each detail message becomes a new AnswerDetail through that class's mapping
            // constructor, and the message order is kept.
            AnswerDetails = answerSheetMessage.AnswerDetails.Select(x => { return new AnswerDetail(x); }).ToList();

            Score = answerSheetMessage.Score;
            IsSubmitted = answerSheetMessage.IsSubmitted;
            IsMarkingEnd = answerSheetMessage.IsMarkingEnd;
            IsDistributed = answerSheetMessage.IsDistributed;
            IsExercises = answerSheetMessage.IsExercises;

            TeacherId = answerSheetMessage.TeacherId;
            AssistantId = answerSheetMessage.AssistantId;
            CreateTime = answerSheetMessage.CreateTime.ToLocalTime();
            IsMutualEvaluation = answerSheetMessage.IsMutualEvaluation;
            // The teacher's evaluator and its items are copied field by field into new Evaluator
            // and EvaluationItem objects instead of reusing the message's objects.
            TeacherEvaluator = new Evaluator()
            {
                EvaluatorId = answerSheetMessage.TeacherEvaluator.EvaluatorId,
                EvaluateAbility = answerSheetMessage.TeacherEvaluator.EvaluateAbility,
                IsMarkingEnd = answerSheetMessage.TeacherEvaluator.IsMarkingEnd,
                Comment = answerSheetMessage.TeacherEvaluator.Comment,
                EvaluationItems = answerSheetMessage.TeacherEvaluator.EvaluationItems.Select(x => {
                    return new EvaluationItem()
                    {
                        ItemId = x.ItemId,
                        SubjectId = x.SubjectId,
                        IsQualified = x.IsQualified
                    };
                }).ToList()
            };
            // Each student evaluator is mapped the same way as the teacher's; the result keeps
            // message order and is empty when the message list is empty.
            StudentEvaluators = answerSheetMessage.StudentEvaluators.Select(s => {
                return new Evaluator()
                {
                    EvaluatorId = s.EvaluatorId,
                    EvaluateAbility = s.EvaluateAbility,
                    IsMarkingEnd = s.IsMarkingEnd,
                    Comment = s.Comment,
                    EvaluationItems = s.EvaluationItems.Select(x => {
                        return new EvaluationItem()
                        {
                            ItemId = x.ItemId,
                            SubjectId = x.SubjectId,
                            IsQualified = x.IsQualified
                        };
                    }).ToList()
                };
            }).ToList();
        }
        #endregion
    }

    /// <summary>
    /// One subject's answer, made of the subject id and name, a target time and a list of score
    /// items.
    /// </summary>
    public class AnswerDetail
    {
        #region Public Properties
        public string SubjectId { get; set; }

        public string SubjectName { get; set; }

        public int TargetTime { get; set; }

        public List<ScoreItem> ScroeItems { get; set; }
        #endregion


        #region Construct
        public AnswerDetail()
        {
        }

        /// <summary>
        /// Score items take only the message's Id and Name; Score is not copied, so every ScoreItem
        /// starts at 0. A null ScoreItems list throws.
        /// </summary>
        public AnswerDetail(AnswerDetailMessage answerDetailMessage)
        {
            this.SubjectId = answerDetailMessage.SubjectId;
            this.SubjectName = answerDetailMessage.SubjectName;
            this.TargetTime = answerDetailMessage.TargetTime;
            this.ScroeItems = answerDetailMessage.ScoreItems.Select(x => { return new ScoreItem() { ItemId = x.Id, Name = x.Name }; }).ToList();
        }
        #endregion
    }

    public class ScoreItem
    {
        public string ItemId { get; set; }

        public string Name { get; set; }

        public int Score { get; set; }
    }

    /// <summary>
    /// Pairs a subject id with a target time, both given to the constructor.
    /// </summary>
    public class SubjectAnswer
    {
        public string SubjectId { get; set; }

        public int TargetTime { get; set; }

        public SubjectAnswer(string id, int targetTime)
        {
            SubjectId = id;
            TargetTime = targetTime;
        }
    }

    /// <summary>
    /// One evaluator's verdict on a sheet: the evaluator id, an ability value, whether marking is
    /// finished, a comment and per-item results.
    /// </summary>
    public class Evaluator
    {
        public string EvaluatorId { get; set; }

        public double EvaluateAbility { get; set; }

        public bool IsMarkingEnd { get; set; }

        public string Comment { get; set; }

        public List<EvaluationItem> EvaluationItems { get; set; }
    }

    /// <summary>
    /// Result for one score item within one subject; IsQualified holds a QualifiedState value, not
    /// a bool.
    /// </summary>
    public class EvaluationItem
    {
        public string SubjectId { get; set; }

        public string ItemId { get; set; }

        public QualifiedState IsQualified { get; set; }
    }

}
