/*
 * Declares the teaching manager over operations matching ITeaching's. It adds cached sequences
 * such as Classes, ExamPapers and DistributionRecords, with matching CollectionChanged and Updated
 * events. Loaders such as GetClasses and GetExamPapers return a Task with no result, so within
 * this interface those properties and events are the members typed to hold the loaded items.
 * Unlike ITeaching, paging here mostly goes by startIndex, and page sizes are omitted or default
 * to 0.
 */
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ITeachingManager : IClientManager, ILoadDataBeforeShowMainPageManager
    {
        #region Answer Sheet

        IEnumerable<AnswerSheet> AnswerSheetsByTeacher { get; }


        #endregion

        #region Class

        IEnumerable<ClassInfo> Classes { get; }

        /// <summary>
        /// pageSize defaults to 0 and keyWord to null, so GetClasses(0) is a complete call.
        /// </summary>
        Task GetClasses(int startIndex, int pageSize = 0, string keyWord = null);

        #endregion

        #region Exam Paper

        IEnumerable<ExamPaper> ExamPapers { get; }

        /// <summary>
        /// Takes no pageSize, unlike ITeaching.GetExamPapers, which takes both pageIndex and
        /// pageSize.
        /// </summary>
        Task GetExamPapers(bool isExercises, int startIndex, string keyWord = null);

        Task<string> CreateExamPaper(string name, bool isExercises, List<ExamSubject> examSubjects);

        Task<bool> DeleteExamPaper(string id);

        Task<bool> UpdateExamPaper(string id, string name, List<ExamSubject> examSubjects, bool isExercises);

        /// <summary>
        /// Has the same signature and string result as ITeaching.HandOutExam.
        /// </summary>
        Task<string> HandOutExam(string examId, string classId, string courseId, DateTime startTime, DateTime endTime, bool isExercises, bool isMutualEvaluation);

        event EventHandler<CollectionChangedArgs<ExamPaper>> ExamPaperCollectionChanged;

        event EventHandler<ExamPaper> ExamPaperUpdated;

        #endregion

        #region ClassInfo

        event EventHandler<CollectionChangedArgs<ClassInfo>> ClassInfoCollectionChanged;

        event EventHandler<ClassInfo> ClassInfoUpdated;

        #endregion

        #region Answer sheet

        /// <summary>
        /// This is the only loader here that pages by pageIndex; the others take startIndex.
        /// </summary>
        Task GetLatestAnswerSheets(int pageIndex, bool isDistributed, string keyWord = null);

        event EventHandler<CollectionChangedArgs<AnswerSheet>> AnswerSheetCollectionChanged;

        #endregion

        #region Answer

        IEnumerable<TeachingTerminalImageData> StudentTerminalImageDatas { get; }

        event EventHandler<CollectionChangedArgs<TeachingTerminalImageData>> StudentTerminalImageDatasChanged;

        #endregion

        #region Distribution record

        IEnumerable<DistributionRecord> DistributionRecords { get; }

        Task GetDistributionRecords(int startIndex, string keyWord = null);

        Task<bool> DeleteDistributionRecord(string id);

        event EventHandler<CollectionChangedArgs<DistributionRecord>> DistributionRecordCollectionChanged;

        event EventHandler<DistributionRecord> DistributionRecordUpdated;

        #endregion

        #region Class student

        event EventHandler<CollectionChangedArgs<TeachingStudentInfo>> StudentInfosCollectionChanged;

        #endregion

        #region Student marking

        IEnumerable<EvaluationAssignment> StudentMutualEvaluationDatas { get; }

        event EventHandler<CollectionChangedArgs<EvaluationAssignment>> StudentMutualEvaluationDatasChanged;

        #endregion

        /// <summary>
        /// This is the only settable property in this interface, and it is a mutable List.
        /// </summary>
        List<TeachingUserInfo> SelectedClassAssistants { get; set; }

        Task<AnswerSheet> GetAnswerSheetById(string id);

        Task<AnswerSheet> GetAnswerSheetByDistributionId(string distributionId);

        /// <summary>
        /// Takes isDistributed and isAssistant, where ITeaching's GetAnswerSheetsByAccountId takes
        /// isMarkingEnd and a page size.
        /// </summary>
        Task GetAnswerSheetsByAccountId(int startIndex, bool isDistributed, bool isAssistant, string keyWord = null);

        Task<string> HandAnswer(string answerSheetId, string imageId, string imageToken, List<SubjectAnswer> answers, bool isSubmitted);

        /// <summary>
        /// Returns Task&lt;bool&gt;, unlike the loaders above that return a bare Task.
        /// </summary>
        Task<bool> GetTerminalImageDatas(bool isSubmitted, int startIndex, string keyWord = null);

        Task GetDownLoadImageData(TeachingImageDownLoadInfo downLoadInfo);

        /// <summary>
        /// Returns a string where ITeaching's CommitTeachingAssessment returns an AnswerSheet, and
        /// it adds isTeacher.
        /// </summary>
        Task<string> CommitTeachingAssessment(string answerSheetId, string comment, List<EvaluationItem> evaluationItems, bool isTeacher);

        Task<List<ClassInfo>> GetUserClasses();

        Task<ClassDetails> GetUserClassDetails(string classId, int pageSize);

        Task<List<TeachingUserInfo>> GetClassAssistants(string classId);

        /// <summary>
        /// Takes startIndex and keyword but no page size, where ITeaching's version takes pageIndex
        /// and pageSize; FindStudentExamCalendar below does the same.
        /// </summary>
        Task<List<AnswerSheet>> FindStudentExamInfo(string classId, int startIndex, string keyword);

        Task<List<DistributionRecord>> FindStudentExamCalendar(string classId, int startIndex, string keyword);

        /// <summary>
        /// Named TeachingScanLogin, it has the same parameters and ScanResult result as
        /// ITeaching.ScanLogin.
        /// </summary>
        Task<ScanResult> TeachingScanLogin(string uniqueCode, string terminalId);

        Task<bool> DeleteTeachingImage(string terminalId);

        /// <summary>
        /// The name is singular and the method returns a bare Task, where
        /// ITeaching.GetStudentInfosByClassId returns the student list.
        /// </summary>
        Task GetStudentInfoByClassId(string classId, int startIndex, int pageSize = 0, string keyWord = null);

        Task<bool> EditClassInfo(string id, string name);

        Task<bool> EditStudentAssistant(string classId, string courseId, string studentId, string assistantId);

        Task<bool> RemoveStudent(string classId, string courseId, string studentId);

        Task<ApplyState> ApplyJoinClass(string classId);

        Task<List<TeachingStudentInfo>> GetAppliedStudentInfos(int startIndex, int pageSize = 0, string keyWord = null);

        Task<bool> ApprovalStudentApplication(string classId, string studentId, bool isAgree);

        /// <summary>
        /// pageSize is required here, while GetAppliedStudentInfos defaults it to 0, and the Task
        /// carries a bool instead of the assignments.
        /// </summary>
        Task<bool> GetMutualEvaluationAssignments(bool isSubmitted, int startIndex, int pageSize, string keyWord = null);
    }
}
