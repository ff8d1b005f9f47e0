/*
 * Declares the teaching feature's Task-based calls. Exam papers are created, updated, deleted and
 * handed out to a class and course over a start and end time. Answer sheets are fetched, answered
 * and assessed. Classes, students, assistants, distribution records and mutual evaluations are
 * listed, edited or approved. Most list calls page by pageIndex and pageSize and take a keyword
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ITeaching : IFeature
    {
        /// <summary>
        /// This is one of eight list calls in this interface that page by pageIndex and pageSize.
        /// </summary>
        Task<List<ExamPaper>> GetExamPapers(bool isExercises, int pageIndex, int pageSize, string keyWord);

        Task<string> CreateExamPaper(string name, bool isExercises, List<ExamSubject> examSubjects);

        Task<bool> DeleteExamPaper(string id);

        Task<bool> UpdateExamPaper(string id, string name, List<ExamSubject> examSubjects, bool isExercises);

        Task<string> HandOutExam(string examId, string classId, string courseId, DateTime startTime, DateTime endTime, bool isExercises, bool isMutualEvaluation);

        Task<List<ClassInfo>> GetClasses(int pageIndex, int pageSize, string keyWord);

        Task<AnswerSheet> GetAnswerSheetById(string id);

        Task<AnswerSheet> GetAnswerSheetByDistributionId(string distributionId);

        Task<List<AnswerSheet>> GetAnswerSheetsByAccountId(bool isMarkingEnd, int pageIndex, int pageSize, string keyWord);

        /// <summary>
        /// Several parameter names here start with a capital, so named arguments must match them
        /// exactly, for example AnswerSheetId rather than answerSheetId.
        /// </summary>
        Task<string> HandAnswer(string AnswerSheetId, string imageId, string ImageToken, List<SubjectAnswer> Answers, bool IsSubmitted);

        Task<IEnumerable<TeachingTerminalImageData>> GetTerminalImageDatas(bool isSubmitted, int pageIndex, int pageSize, string keyWord);

        Task<AnswerSheet> CommitTeachingAssessment(string answerSheetId, string comment, List<EvaluationItem> evaluationItems);

        Task<List<ClassInfo>> GetUserClasses();

        /// <summary>
        /// Takes a pageSize but no page index.
        /// </summary>
        Task<ClassDetails> GetUserClassDetails(string classId, int pageSize);

        Task<List<TeachingUserInfo>> GetClassAssistants(string classId);

        /// <summary>
        /// The filter is spelled keyword here, not keyWord as elsewhere, which matters only for
        /// named arguments; FindStudentExamCalendar does the same.
        /// </summary>
        Task<List<AnswerSheet>> FindStudentExamInfo(string classId, int pageIndex, int pageSize, string keyword);

        Task<List<DistributionRecord>> FindStudentExamCalendar(string classId, int pageIndex, int pageSize, string keyword);

        /// <summary>
        /// Pairs a unique code with a terminal id and returns a ScanResult.
        /// </summary>
        Task<ScanResult> ScanLogin(string uniqueCode, string terminalId);

        Task<bool> DeleteTeachingImage(string terminalId);

        Task<List<DistributionRecord>> GetDistributionRecords(int pageIndex, int pageSize, string keyWord);

        Task<bool> DeleteDistributionRecord(string id);

        Task<List<TeachingStudentInfo>> GetStudentInfosByClassId(string classId, int pageIndex, int pageSize, string keyWord);

        Task<bool> EditClassInfo(string id, string name);

        Task<bool> EditStudentAssistant(string classId, string courseId, string studentId, string assistantId);

        Task<bool> RemoveStudent(string classId, string courseId, string studentId);

        Task<ApplyState> ApplyJoinClass(string classId);

        /// <summary>
        /// Pages by startIndex instead of pageIndex, as GetMutualEvaluationAssignments also does.
        /// </summary>
        Task<List<TeachingStudentInfo>> GetAppliedStudentInfos(int startIndex, int pageSize, string keyWord);

        Task<bool> ApprovalStudentApplication(string classId, string studentId, bool isAgree);

        /// <summary>
        /// This is the only method in this interface that gives keyWord a default, which is null.
        /// </summary>
        Task<List<EvaluationAssignment>> GetMutualEvaluationAssignments(bool isSubmitted, int startIndex, int pageSize, string keyWord = null);
    }
}
