/*
 * Keeps client-side copies of teaching data: exam papers, classes, answer sheets, distribution
 * records, student terminal images, student infos and mutual-evaluation assignments. It fetches
 * them through the Teaching service of the vCloud client manager and merges each server page into
 * a NotificationList, whose change callback is raised again as a public event with this manager as
 * sender. Most paged loaders turn a start index into a page index by rounding up, and a start
 * index of 0 clears the list before merging. Two sequence executors fetch image bytes in the
 * background: each checks the local data manager cache, then reads from storage over TCP using a
 * "host/token" string, and stores what it receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Teaching
{
    /// <summary>
    /// Sits between view code and the Teaching service. Each paged loader updates one of the lists
    /// below and does not return the data; the view picks up the changes through the matching
    /// events.
    /// </summary>
    public class TeachingManager : ClientManager, ITeachingManager
    {
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly ILocalDataManager _localDataManager;

        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Fixed page size used by every loader except GetClasses and GetStudentInfoByClassId,
        /// which take their own pageSize. For example, startIndex 45 with PageSize 20 gives page 3.
        /// </summary>
        public int PageSize { get; } = 20;

        /// <summary>
        /// Each list is paired with a CollectionChanged event, which its callback raises; Updated
        /// events are raised by hand when a record is replaced or edited in place.
        /// </summary>
        private readonly NotificationList<ExamPaper> _examPapers;
        public IEnumerable<ExamPaper> ExamPapers => _examPapers;
        public event EventHandler<CollectionChangedArgs<ExamPaper>> ExamPaperCollectionChanged;
        public event EventHandler<ExamPaper> ExamPaperUpdated;

        private readonly NotificationList<ClassInfo> _classes;
        public IEnumerable<ClassInfo> Classes => _classes;
        public event EventHandler<CollectionChangedArgs<ClassInfo>> ClassInfoCollectionChanged;
        public event EventHandler<ClassInfo> ClassInfoUpdated;

        private readonly NotificationList<AnswerSheet> _answerSheetsByTeacher;
        public IEnumerable<AnswerSheet> AnswerSheetsByTeacher => _answerSheetsByTeacher;
        public event EventHandler<CollectionChangedArgs<AnswerSheet>> AnswerSheetCollectionChanged;

        private readonly NotificationList<DistributionRecord> _distributionRecords;
        public IEnumerable<DistributionRecord> DistributionRecords => _distributionRecords;
        public event EventHandler<CollectionChangedArgs<DistributionRecord>> DistributionRecordCollectionChanged;
        public event EventHandler<DistributionRecord> DistributionRecordUpdated;

        private readonly NotificationList<TeachingTerminalImageData> _studentTerminalImageDatas;
        public IEnumerable<TeachingTerminalImageData> StudentTerminalImageDatas => _studentTerminalImageDatas;
        public event EventHandler<CollectionChangedArgs<TeachingTerminalImageData>> StudentTerminalImageDatasChanged;

        private readonly NotificationList<TeachingStudentInfo> _studentInfos;
        public IEnumerable<TeachingStudentInfo> StudentInfos => _studentInfos;
        public event EventHandler<CollectionChangedArgs<TeachingStudentInfo>> StudentInfosCollectionChanged;

        /// <summary>
        /// Keyed by AnswerSheetId rather than Id, both when loading and when removing after a
        /// student commits an assessment.
        /// </summary>
        private readonly NotificationList<EvaluationAssignment> _studentMutualEvaluationDatas;
        public IEnumerable<EvaluationAssignment> StudentMutualEvaluationDatas => _studentMutualEvaluationDatas;
        public event EventHandler<CollectionChangedArgs<EvaluationAssignment>> StudentMutualEvaluationDatasChanged;
        /// <summary>
        /// Set from the class details returned by GetUserClassDetails; anything can overwrite it
        /// through the public setter.
        /// </summary>
        public List<TeachingUserInfo> SelectedClassAssistants { get; set; }

        /// <summary>
        /// Shared by terminal image data and by the terminal data nested in mutual-evaluation
        /// assignments, so preview downloads for both kinds run through one queue.
        /// </summary>
        private readonly SequenceExecutor<TeachingTerminalImageData> _downloadPreviewImageExecutor =
            new SequenceExecutor<TeachingTerminalImageData>("DownLoadPreviewImage");

        /// <summary>
        /// Runs DownLoadImage for each request queued by GetDownLoadImageData.
        /// </summary>
        private readonly SequenceExecutor<TeachingImageDownLoadInfo> _downloadImageExecutor =
            new SequenceExecutor<TeachingImageDownLoadInfo>("DownLoadImage");

        private int _pageIndex;

        /// <summary>
        /// Builds each list with a callback that forwards its change arguments to the matching
        /// public event. It then resolves the three collaborating managers once from AppManager, so
        /// later calls reuse them.
        /// </summary>
        public TeachingManager()
        {
            _examPapers = new NotificationList<ExamPaper>(CollectionChangedCallback, 4);
            _classes = new NotificationList<ClassInfo>(ClassCollectionChangedCallback, 4);
            _answerSheetsByTeacher =
                new NotificationList<AnswerSheet>(AnswerSheetsByTeacherIdCollectionChangedCallback, 4);
            _distributionRecords = new NotificationList<DistributionRecord>(DistributionRecordCollectionChangedCallback,
                4);
            _studentTerminalImageDatas =
                new NotificationList<TeachingTerminalImageData>(StudentTerminalImageDatasCollectionChangedCallback,
                    4);

            _studentInfos = new NotificationList<TeachingStudentInfo>(StudentInfosCollectionChangedCallback,
                4);

            _studentMutualEvaluationDatas = new NotificationList<EvaluationAssignment>(
                StudentMutualEvaluationDatasChangedCallback,
                4);

            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        public void LoadDataBeforeShowMainPage()
        {
            // Do nothing
        }

        /// <summary>
        /// Clears only exam papers, classes, answer sheets and terminal images. Distribution
        /// records, student infos and mutual-evaluation assignments keep their contents.
        /// </summary>
        public void ClearCache()
        {
            _examPapers?.Clear();
            _classes?.Clear();
            _answerSheetsByTeacher?.Clear();
            _studentTerminalImageDatas?.Clear();
        }

        #region ExamPapers

        /// <summary>
        /// With pageSize 0 the page index stays 0, which avoids a division by zero. Otherwise it
        /// rounds up: startIndex 20 and pageSize 20 give page 1, and 21 gives page 2. Unlike the
        /// other loaders, it never clears the list, even when startIndex is 0.
        /// </summary>
        public async Task GetClasses(int startIndex, int pageSize = 0, string keyWord = null)
        {
            var pageIndex = 0;
            if (pageSize > 0)
                pageIndex = startIndex % pageSize == 0 ? startIndex / pageSize : startIndex / pageSize + 1;

            var serverData = await _vCloudClientManager.Teaching.GetClasses(pageIndex, pageSize, keyWord);
            foreach (var record in serverData)
            {
                // The merge matches records by Id. A new record is appended. A changed record
                // replaces the old one at the same position, so list order is kept, and
                // ClassInfoUpdated is raised. An equal record is left alone.
                var localRecord = _classes.FirstOrDefault(a => a.Id == record.Id);
                if (localRecord == null)
                {
                    _classes.Add(record);
                }
                else if (!localRecord.Equals(record))
                {
                    var index = _classes.IndexOf(localRecord);
                    if (index >= 0)
                    {
                        _classes.Remove(localRecord);
                        _classes.Insert(index, record);
                    }
                    else
                    {
                        _classes.Add(record);
                    }

                    ClassInfoUpdated?.Invoke(this, record);
                }
            }
        }

        public async Task GetExamPapers(bool isExercises, int startIndex, string keyWord = null)
        {
            // Rounds up to a page index: 0 gives 0, 40 gives 2 and 41 gives 3.
            var pageIndex = startIndex % PageSize == 0 ? startIndex / PageSize : startIndex / PageSize + 1;

            var serverData =
                await _vCloudClientManager.Teaching.GetExamPapers(isExercises, pageIndex, PageSize, keyWord);
            // The clear and the whole merge run while the lock from LockOnCollectionChanged is
            // held; it is released when the using block ends.
            using (_examPapers.LockOnCollectionChanged())
            {
                // A start index of 0 means a fresh first page, so earlier papers are dropped. Any
                // other index appends to or refreshes what is already loaded.
                if (startIndex == 0)
                {
                    _examPapers.Clear();
                }

                foreach (var record in serverData)
                {
                    var localRecord = _examPapers.FirstOrDefault(a => a.Id == record.Id);
                    if (localRecord == null)
                    {
                        _examPapers.Add(record);
                    }
                    else if (!localRecord.Equals(record))
                    {
                        var index = _examPapers.IndexOf(localRecord);
                        if (index >= 0)
                        {
                            _examPapers.Remove(localRecord);
                            _examPapers.Insert(index, record);
                        }
                        else
                        {
                            _examPapers.Add(record);
                        }

                        ExamPaperUpdated?.Invoke(this, record);
                    }
                }
            }
        }

        /// <summary>
        /// A non-empty id from the service counts as success. The paper is then added locally at
        /// the front, built from the given arguments, the current account id and the local time, so
        /// the list shows it without a reload. On an exception the error is logged and an empty
        /// string is returned, the same as a failed create.
        /// </summary>
        public async Task<string> CreateExamPaper(string name, bool isExercises, List<ExamSubject> examSubjects)
        {
            try
            {
                var result = await _vCloudClientManager.Teaching.CreateExamPaper(name, isExercises, examSubjects);

                if (!string.IsNullOrEmpty(result))
                {
                    var record = new ExamPaper
                    {
                        Id = result,
                        CreatorId = _localDataManager.AccountId,
                        Name = name,
                        IsExercises = isExercises,
                        ExamSubjects = examSubjects,
                        CreateTime = DateTime.Now
                    };
                    _examPapers.Insert(0, record);
                }

                return result;
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"Create ExamPaper async Failed: {e}");
            }

            return string.Empty;
        }

        /// <summary>
        /// Removes the paper locally only when the service reports success. Exceptions are logged
        /// and reported as false.
        /// </summary>
        public async Task<bool> DeleteExamPaper(string id)
        {
            try
            {
                var success = await _vCloudClientManager.Teaching.DeleteExamPaper(id);
                if (success)
                {
                    var record = _examPapers.FirstOrDefault(m => m.Id == id);
                    _examPapers.Remove(record);
                }

                return success;
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"Delete ExamPaper async Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// On success the cached paper is edited in place, not replaced. The collection therefore
        /// raises no change, and ExamPaperUpdated is the only signal views get.
        /// </summary>
        public async Task<bool> UpdateExamPaper(string id, string name, List<ExamSubject> examSubjects,
            bool isExercises)
        {
            try
            {
                var success =
                    await _vCloudClientManager.Teaching.UpdateExamPaper(id, name, examSubjects, isExercises);
                if (success)
                {
                    var record = _examPapers.FirstOrDefault(m => m.Id == id);
                    if (record != null)
                    {
                        record.Name = name;
                        record.IsExercises = isExercises;
                        record.ExamSubjects = examSubjects;
                        ExamPaperUpdated?.Invoke(this, record);
                    }
                }

                return success;
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"Update ExamPaper async Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// Passes straight through to the service; no local list is touched.
        /// </summary>
        public async Task<string> HandOutExam(string examId, string classId, string courseId, DateTime startTime,
            DateTime endTime, bool isExercises, bool isMutualEvaluation)
        {
            return await _vCloudClientManager.Teaching.HandOutExam(examId, classId, courseId, startTime, endTime,
                isExercises, isMutualEvaluation);
        }

        private void
            CollectionChangedCallback(object sender, CollectionChangedArgs<ExamPaper> collectionChangedArgs) =>
            ExamPaperCollectionChanged?.Invoke(this, collectionChangedArgs);

        private void
            ClassCollectionChangedCallback(object sender, CollectionChangedArgs<ClassInfo> collectionChangedArgs) =>
            ClassInfoCollectionChanged?.Invoke(this, collectionChangedArgs);
        #endregion

        #region  AnswerSheetsByTeacher

        public async Task<AnswerSheet> GetAnswerSheetById(string id)
        {
            return await _vCloudClientManager.Teaching.GetAnswerSheetById(id);
        }

        public async Task<AnswerSheet> GetAnswerSheetByDistributionId(string distributionId)
        {
            return await _vCloudClientManager.Teaching.GetAnswerSheetByDistributionId(distributionId);
        }

        /// <summary>
        /// Takes a page index directly, not a start index. It always replaces the whole list with
        /// that page, and an empty page leaves the list empty.
        /// </summary>
        public async Task GetLatestAnswerSheets(int pageIndex, bool isDistributed, string keyWord = null)
        {
            var serverData =
                await _vCloudClientManager.Teaching.GetAnswerSheetsByAccountId(isDistributed, pageIndex, PageSize,
                    keyWord);
            _answerSheetsByTeacher.Clear();
            if (serverData.Count > 0)
            {
                _answerSheetsByTeacher.AddRange(serverData);
            }
        }

        /// <summary>
        /// Unlike the other merges, this one replaces a matching record even when it is equal and
        /// raises no update event. Records are matched by Id, and the replacement goes in at the
        /// same position.
        /// </summary>
        public async Task GetAnswerSheetsByAccountId(int startIndex, bool isDistributed, bool isAssistant,
            string keyWord = null)
        {
            var pageIndex = startIndex % PageSize == 0 ? startIndex / PageSize : startIndex / PageSize + 1;

            var serverData =
                await _vCloudClientManager.Teaching.GetAnswerSheetsByAccountId(isDistributed, pageIndex, PageSize,
                    keyWord);
            if (startIndex == 0)
            {
                _answerSheetsByTeacher.Clear();
            }

            foreach (var record in serverData)
            {
                var localRecord = _answerSheetsByTeacher.FirstOrDefault(a => a.Id == record.Id);
                if (localRecord == null)
                {
                    _answerSheetsByTeacher.Add(record);
                }
                else
                {
                    var index = _answerSheetsByTeacher.IndexOf(localRecord);
                    if (index >= 0)
                    {
                        _answerSheetsByTeacher.Remove(localRecord);
                        _answerSheetsByTeacher.Insert(index, record);
                    }
                    else
                    {
                        _answerSheetsByTeacher.Add(record);
                    }
                }
            }
        }

        private void AnswerSheetsByTeacherIdCollectionChangedCallback(object sender,
            CollectionChangedArgs<AnswerSheet> collectionChangedArgs) => AnswerSheetCollectionChanged?.Invoke(this, collectionChangedArgs);

        #endregion

        #region StudentTerminalImageDatas

        private void StudentTerminalImageDatasCollectionChangedCallback(object sender,
            CollectionChangedArgs<TeachingTerminalImageData> collectionChangedArgs) => StudentTerminalImageDatasChanged?.Invoke(this, collectionChangedArgs);

        private void StudentInfosCollectionChangedCallback(object sender,
            CollectionChangedArgs<TeachingStudentInfo> collectionChangedArgs) => StudentInfosCollectionChanged?.Invoke(this, collectionChangedArgs);

        private void StudentMutualEvaluationDatasChangedCallback(object sender,
            CollectionChangedArgs<EvaluationAssignment> collectionChangedArgs) => StudentMutualEvaluationDatasChanged?.Invoke(this, collectionChangedArgs);

        /// <summary>
        /// When the service returns a null or empty string, the first page of unsubmitted terminal
        /// image data is reloaded. Because the start index is 0, that reload clears the list before
        /// refilling it.
        /// </summary>
        public async Task<string> HandAnswer(string answerSheetId, string imageId,
            string imageToken, List<SubjectAnswer> answers, bool isSubmitted)
        {
            var result = await _vCloudClientManager.Teaching.HandAnswer(answerSheetId, imageId, imageToken, answers,
                isSubmitted);

            if (string.IsNullOrEmpty(result))
                await GetTerminalImageDatas(false, 0);

            return result;
        }

        /// <summary>
        /// Records whose Id is already present are skipped, not refreshed, so an image already in
        /// the list is never replaced. Each newly added record is queued for a background preview
        /// download. Returns whether the list holds anything after the merge.
        /// </summary>
        public async Task<bool> GetTerminalImageDatas(bool isSubmitted, int startIndex,
            string keyWord = null)
        {
            var pageIndex = startIndex % PageSize == 0 ? startIndex / PageSize : startIndex / PageSize + 1;

            var terminalDatas =
                await _vCloudClientManager.Teaching.GetTerminalImageDatas(isSubmitted, pageIndex, PageSize, keyWord);
            if (startIndex == 0)
            {
                _studentTerminalImageDatas?.Clear();
            }

            foreach (var data in terminalDatas)
            {
                if (_studentTerminalImageDatas.FirstOrDefault(x => x.Id == data.Id) == null)
                {
                    _studentTerminalImageDatas.Add(data);
                    // Queued after Add, so the record is already visible when its PreviewImage is
                    // filled in later.
                    _downloadPreviewImageExecutor.Add(DownLoadPreviewImage, data);
                }
            }

            return _studentTerminalImageDatas?.Count > 0;
        }

        /// <summary>
        /// Returns true on every path, including bad tokens and exceptions. Failures are logged or
        /// ignored, not reported through the return value.
        /// </summary>
        private bool DownLoadPreviewImage(TeachingTerminalImageData imageData)
        {
            try
            {
                // The token must split into exactly two non-empty parts, a host and a token id.
                // For example, "h/abc" gives "h" and "abc", while "h/a/b" has three parts and is
                // skipped.
                var downloadFileToken = imageData.PreviewFileToken.Split('/');
                if (downloadFileToken.Length != 2) return true;
                var ip = downloadFileToken[0];
                var tokenId = downloadFileToken[1];

                if (string.IsNullOrEmpty(ip) || string.IsNullOrEmpty(tokenId))
                    return true;

                var datas = new byte[0];
                // Preview bytes are cached under the token id, so a repeated token is served from
                // local storage without a network read.
                var storageData =
                    _localDataManager.Get<TeachingImagePreviewData>(tokenId);

                if (storageData != null)
                {
                    imageData.PreviewImage = storageData.ImageDatas;
                }
                else
                {
                    // The host part is passed to TcpCreator, and 10000 is passed as the last
                    // argument of GetFile.
                    var buffer =
                        StorageHelper.GetFile(new TcpCreator(ip), tokenId, null, null, 10000);
                    // A ByteBuffer is read directly. A FileBuffer is read from offset 0 to its
                    // full size, and its backing file is deleted right after so no temporary file
                    // is left.
                    if (buffer is ByteBuffer data)
                    {
                        datas = data.GetBytes();
                    }
                    else if (buffer is FileBuffer fileBuffer)
                    {
                        datas = fileBuffer.ReadBytes(0, fileBuffer.Size);
                        fileBuffer.DeleteFile();
                        Logger.WriteLineWarn(
                            $@" Get file size large than 4M(DownLoadPreviewImage) tokenId {imageData.PreviewFileToken} ,it shoud be fileBuffer");
                    }

                    // Only non-empty data is cached and assigned. If the read yields nothing,
                    // PreviewImage keeps its earlier value.
                    if (datas.Any())
                    {
                        _localDataManager.Store(new TeachingImagePreviewData {Id = tokenId, ImageDatas = datas});
                        imageData.PreviewImage = datas;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"LoadPreviewImages error: {e}");
            }

            return true;
        }

        #endregion StudentTerminalImageDatas

        #region TeacherTerminalHistoryImageDatas

        /// <summary>
        /// Only queues the request and returns at once. The caller learns the result later through
        /// DownloadAddress on the same info object.
        /// </summary>
        public async Task GetDownLoadImageData(TeachingImageDownLoadInfo downLoadInfo)
        {
            _downloadImageExecutor.Add(DownLoadImage, downLoadInfo);
        }

        /// <summary>
        /// Sets DownloadAddress to the path of the cached image, or to an empty string on any
        /// failure: a malformed token, an empty part, no data, or an exception. It always returns
        /// true.
        /// </summary>
        private bool DownLoadImage(TeachingImageDownLoadInfo downLoadInfo)
        {
            try
            {
                var downloadFileToken = downLoadInfo.ImageTokenString.Split('/');
                if (downloadFileToken.Length == 2)
                {
                    var ip = downloadFileToken[0];
                    var tokenId = downloadFileToken[1];

                    if (!string.IsNullOrEmpty(ip) && !string.IsNullOrEmpty(tokenId))
                    {
                        // A cache hit ends the work at once and uses the stored path, with no
                        // network read.
                        var storageData =
                            _localDataManager.Get<TeachingImageData>(tokenId);
                        if (storageData != null)
                        {
                            downLoadInfo.DownloadAddress = storageData.Path;
                            return true;
                        }

                        var datas = new byte[0];
                        var buffer =
                            StorageHelper.GetFile(new TcpCreator(ip), tokenId, null, null, 10000);

                        if (buffer is ByteBuffer data)
                        {
                            datas = data.GetBytes();
                        }
                        else if (buffer is FileBuffer fileBuffer)
                        {
                            datas = fileBuffer.ReadBytes(0, fileBuffer.Size);
                            fileBuffer.DeleteFile();
                            Logger.WriteLineWarn(
                                $@" Get file size large than 4M(DownLoadPreviewImage) tokenId {tokenId} ,it shoud be fileBuffer");
                        }

                        if (datas.Any())
                        {
                            // Checks the cache again after the download, so an entry that is
                            // already stored is reused instead of being stored a second time.
                            storageData = _localDataManager.Get<TeachingImageData>(tokenId);
                            if (storageData == null)
                            {
                                storageData = new TeachingImageData {Id = tokenId, ImageDatas = datas};
                                _localDataManager.Store(storageData);
                            }

                            downLoadInfo.DownloadAddress = storageData.Path;

                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"LoadPreviewImages error: {e}");
            }

            downLoadInfo.DownloadAddress = string.Empty;
            return true;
        }

        #endregion TeacherTerminalHistoryImageDatas

        #region StudentInfos

        /// <summary>
        /// Returns an empty string on success, "Fail" when the service returns no answer sheet, and
        /// the exception message when the call throws. The isTeacher flag decides which local list
        /// is updated.
        /// </summary>
        public async Task<string> CommitTeachingAssessment(string answerSheetId, string comment,
            List<EvaluationItem> evaluationItems, bool isTeacher)
        {
            try
            {
                var answerSheet =
                    await _vCloudClientManager.Teaching.CommitTeachingAssessment(answerSheetId, comment,
                        evaluationItems);
                if (answerSheet != null)
                {
                    if (isTeacher)
                    {
                        // The old record is always removed. The updated sheet is put back at the
                        // same position only when the old record was distributed, so sheets that
                        // were not distributed drop out of the list.
                        var record = _answerSheetsByTeacher.FirstOrDefault(x => x.Id == answerSheet.Id);
                        if (record != null)
                        {
                            var index = _answerSheetsByTeacher.IndexOf(record);
                            _answerSheetsByTeacher.Remove(record);
                            if (record.IsDistributed)
                            {
                                _answerSheetsByTeacher.Insert(index, answerSheet);
                            }
                        }
                    }
                    else
                    {
                        // In the student case, the assessed assignment is removed from the
                        // mutual-evaluation list by its answer sheet id.
                        var mutualEvaluation =
                            _studentMutualEvaluationDatas.FirstOrDefault(x => x.AnswerSheetId == answerSheet.Id);
                        if (mutualEvaluation != null)
                        {
                            _studentMutualEvaluationDatas.Remove(mutualEvaluation);
                        }
                    }

                    return string.Empty;
                }
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"Update Score async Failed: {e}");
                return e.Message;
            }

            return "Fail";
        }

        public async Task<List<ClassInfo>> GetUserClasses()
        {
            return await _vCloudClientManager.Teaching.GetUserClasses();
        }

        /// <summary>
        /// The student list is cleared before the result is checked, so a null result leaves it
        /// empty. Students are merged by StudentId: the first entry for an id is added, and a later
        /// differing entry with the same id replaces it in place.
        /// </summary>
        public async Task<ClassDetails> GetUserClassDetails(string classId, int pageSize)
        {
            var data = await _vCloudClientManager.Teaching.GetUserClassDetails(classId, pageSize);

            _studentInfos.Clear();

            if (data != null)
            {
                SelectedClassAssistants = data.SelectedClassAssistants;

                foreach (var item in data.SelectedClassStudents)
                {
                    var localRecord = _studentInfos.FirstOrDefault(a => a.StudentId == item.StudentId);
                    if (localRecord == null)
                    {
                        _studentInfos.Add(item);
                        continue;
                    }

                    if (localRecord.Equals(item)) continue;
                    var index = _studentInfos.IndexOf(localRecord);
                    if (index >= 0)
                    {
                        _studentInfos.Remove(localRecord);
                        _studentInfos.Insert(index, item);
                    }
                    else
                    {
                        _studentInfos.Add(item);
                    }
                }
            }

            return data;
        }

        public async Task<List<TeachingUserInfo>> GetClassAssistants(string classId)
        {
            return await _vCloudClientManager.Teaching.GetClassAssistants(classId);
        }


        /// <summary>
        /// Converts the start index to a page index by rounding up, and returns the server page
        /// without caching it.
        /// </summary>
        public async Task<List<AnswerSheet>> FindStudentExamInfo(string classId, int startIndex, string keyword)
        {
            var pageIndex = startIndex % PageSize == 0 ? startIndex / PageSize : startIndex / PageSize + 1;

            return await _vCloudClientManager.Teaching.FindStudentExamInfo(classId, pageIndex, PageSize, keyword);
        }

        /// <summary>
        /// Uses the same page conversion as FindStudentExamInfo and likewise keeps nothing locally.
        /// </summary>
        public async Task<List<DistributionRecord>> FindStudentExamCalendar(string classId, int startIndex, string keyword)
        {
            var pageIndex = startIndex % PageSize == 0 ? startIndex / PageSize : startIndex / PageSize + 1;

            return await _vCloudClientManager.Teaching.FindStudentExamCalendar(classId, pageIndex, PageSize, keyword);
        }

        public async Task<ScanResult> TeachingScanLogin(string uniqueCode, string terminalId)
        {
            return await _vCloudClientManager.Teaching.ScanLogin(uniqueCode, terminalId);
        }

        /// <summary>
        /// On success the local entry with Id equal to terminalId is removed, if one exists.
        /// Failure leaves the list unchanged.
        /// </summary>
        public async Task<bool> DeleteTeachingImage(string terminalId)
        {
            if (await _vCloudClientManager.Teaching.DeleteTeachingImage(terminalId))
            {
                var removeItem = _studentTerminalImageDatas.FirstOrDefault(x => x.Id == terminalId);
                if (removeItem != null)
                {
                    _studentTerminalImageDatas.Remove(removeItem);
                }
                return true;
            }

            return false;
        }

        private void
            DistributionRecordCollectionChangedCallback(object sender,
                CollectionChangedArgs<DistributionRecord> collectionChangedArgs) =>
            DistributionRecordCollectionChanged?.Invoke(this, collectionChangedArgs);

        /// <summary>
        /// Uses the same merge as GetClasses, but clears the list when startIndex is 0. It raises
        /// DistributionRecordUpdated for each changed record it replaces.
        /// </summary>
        public async Task GetDistributionRecords(int startIndex, string keyWord = null)
        {
            var pageIndex = startIndex % PageSize == 0 ? startIndex / PageSize : startIndex / PageSize + 1;

            var serverData =
                await _vCloudClientManager.Teaching.GetDistributionRecords(pageIndex, PageSize, keyWord);
            if (startIndex == 0)
            {
                _distributionRecords.Clear();
            }

            foreach (var record in serverData)
            {
                var localRecord = _distributionRecords.FirstOrDefault(a => a.Id == record.Id);
                if (localRecord == null)
                {
                    _distributionRecords.Add(record);
                }
                else if (!localRecord.Equals(record))
                {
                    var index = _distributionRecords.IndexOf(localRecord);
                    if (index >= 0)
                    {
                        _distributionRecords.Remove(localRecord);
                        _distributionRecords.Insert(index, record);
                    }
                    else
                    {
                        _distributionRecords.Add(record);
                    }

                    DistributionRecordUpdated?.Invoke(this, record);
                }
            }
        }

        /// <summary>
        /// Removes locally only after the service reports success. Exceptions are logged and
        /// reported as false.
        /// </summary>
        public async Task<bool> DeleteDistributionRecord(string id)
        {
            try
            {
                var success = await _vCloudClientManager.Teaching.DeleteDistributionRecord(id);
                if (success)
                {
                    var record = _distributionRecords.FirstOrDefault(m => m.Id == id);
                    if (record != null)
                    {
                        _distributionRecords.Remove(record);
                    }
                }

                return success;
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"Delete DistributionRecord async Failed: {e}");
            }

            return false;
        }

        /// <summary>
        /// The list is cleared for startIndex 0 before the server call, so a failing call leaves it
        /// empty. A pageSize of 0 requests page 0.
        /// </summary>
        public async Task GetStudentInfoByClassId(string classId, int startIndex, int pageSize = 0,
            string keyWord = null)
        {
            var pageIndex = 0;
            if (pageSize > 0)
                pageIndex = startIndex % pageSize == 0 ? startIndex / pageSize : startIndex / pageSize + 1;
            if (startIndex == 0)
            {
                _studentInfos.Clear();
            }

            var serverData =
                await _vCloudClientManager.Teaching.GetStudentInfosByClassId(classId, pageIndex, pageSize, keyWord);
            foreach (var item in serverData)
            {
                var localRecord = _studentInfos.FirstOrDefault(a => a.StudentId == item.StudentId);
                if (localRecord == null)
                {
                    _studentInfos.Add(item);
                    continue;
                }

                if (localRecord.Equals(item)) continue;
                var index = _studentInfos.IndexOf(localRecord);
                if (index >= 0)
                {
                    _studentInfos.Remove(localRecord);
                    _studentInfos.Insert(index, item);
                }
                else
                {
                    _studentInfos.Add(item);
                }
            }
        }

        public async Task<bool> EditClassInfo(string id, string name)
        {
            return await _vCloudClientManager.Teaching.EditClassInfo(id, name);
        }

        public async Task<bool> EditStudentAssistant(string classId, string courseId, string studentId, string assistantId)
        {
            return await _vCloudClientManager.Teaching.EditStudentAssistant(classId, courseId, studentId, assistantId);
        }


        public async Task<bool> RemoveStudent(string classId, string courseId, string studentId)
        {
            return await _vCloudClientManager.Teaching.RemoveStudent(classId, courseId, studentId);
        }

        public async Task<ApplyState> ApplyJoinClass(string classId)
        {
            return await _vCloudClientManager.Teaching.ApplyJoinClass(classId);
        }

        /// <summary>
        /// Unlike the other paged calls, startIndex and pageSize are passed to the service
        /// unchanged, and the result is returned without caching.
        /// </summary>
        public async Task<List<TeachingStudentInfo>> GetAppliedStudentInfos(int startIndex, int pageSize = 0,
            string keyWord = null)
        {
            return await _vCloudClientManager.Teaching.GetAppliedStudentInfos(startIndex, pageSize, keyWord);
        }

        public async Task<bool> ApprovalStudentApplication(string classId, string studentId, bool isAgree)
        {
            return await _vCloudClientManager.Teaching.ApprovalStudentApplication(classId, studentId, isAgree);
        }

        #endregion StudentInfos

        #region StudentMutualEvaluationDatas

        /// <summary>
        /// The start index is sent unchanged with the PageSize property. Assignments are
        /// deduplicated by AnswerSheetId, and each new one queues a preview download for its nested
        /// terminal data on the shared preview executor. Returns whether the list holds anything
        /// afterwards.
        /// </summary>
        public async Task<bool> GetMutualEvaluationAssignments(bool isSubmitted, int startIndex, int pageSize,
            string keyWord = null)
        {
            var datas =
                await _vCloudClientManager.Teaching.GetMutualEvaluationAssignments(isSubmitted, startIndex, PageSize,
                    keyWord);
            if (startIndex == 0)
            {
                _studentMutualEvaluationDatas?.Clear();
            }

            foreach (var data in datas)
            {
                if (_studentMutualEvaluationDatas.FirstOrDefault(x => x.AnswerSheetId == data.AnswerSheetId) == null)
                {
                    _studentMutualEvaluationDatas.Add(data);
                    _downloadPreviewImageExecutor.Add(DownLoadPreviewImage, data.TeachingTerminalDataInfo);
                }
            }

            return _studentMutualEvaluationDatas?.Count > 0;
        }
        #endregion StudentMutualEvaluationDatas
    }
}
