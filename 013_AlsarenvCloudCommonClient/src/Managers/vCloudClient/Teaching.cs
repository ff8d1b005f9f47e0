/*
 * Wraps the teaching operations of one signed-in account: classes, exam papers and their hand-out
 * records, answer sheets and marking, class membership, peer evaluation, terminal images, videos
 * and income. Initialize stores the account id and the ClientLeaf channel that every request
 * method uses. Each method then builds one protocol request, awaits a single SendAsync reply,
 * converts it to a typed result and copies the fields into client data objects. Exceptions raised
 * on that path are caught; all but one catch block log, and the method returns an empty list,
 * false, null, zero, an empty string or a status word. Dispose unhooks the handler and clears both
 * fields, so a call made before Initialize or after Dispose fails inside its try block and returns
 * the same fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Log;

using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Teaching;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Training.Video;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// Holds only the account id and the channel, both set by Initialize. No method keeps results
    /// between calls, so each call asks the server afresh and returns newly built objects that the
    /// caller owns.
    /// </summary>
    public class Teaching : ITeaching
    {
        /// <summary>
        /// The one account id is sent under different request fields: TeacherId, CreatorId,
        /// StudentId or AccountId, depending on the call. The same account therefore acts as
        /// teacher, creator or student as the request needs. Some video and income methods take an
        /// explicit user or teacher id instead and do not read this field.
        /// </summary>
        string _accountId;
        /// <summary>
        /// The channel every request goes through. It is null before Initialize and after Dispose.
        /// In that state the SendAsync call throws inside the method's try block, and the method
        /// returns its failure value instead of reaching the server.
        /// </summary>
        ClientLeaf _clientLeaf;

        /// <summary>
        /// Must run before any request method. It replaces both stored values and adds the handler
        /// to the given leaf. Following C# event rules, a second call adds another subscription,
        /// and Dispose later removes the handler only from the leaf stored last.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            _clientLeaf.MessageArrived += OnMessageArrived;
        }

        /// <summary>
        /// The body is empty, so pushed messages are ignored here. Every reply this class uses
        /// comes from the awaited SendAsync result in the calling method.
        /// </summary>
        private void OnMessageArrived(object sender, Message e)
        {
        }

        /// <summary>
        /// The null check lets Dispose run before Initialize or more than once without throwing.
        /// Unsubscribing before clearing the field matters: once the field is null, the handler can
        /// no longer be removed from that leaf.
        /// </summary>
        public void Dispose()
        {
            if (_clientLeaf != null)
                _clientLeaf.MessageArrived -= OnMessageArrived;

            // After this, request methods no longer reach the server and return their fallback
            // values until Initialize is called again.
            _accountId = string.Empty;
            _clientLeaf = null;
        }

        /// <summary>
        /// Returns one page of the classes that the account teaches, filtered by keyword. Each
        /// server class becomes a ClassInfo whose TeacherId is stamped with the account id and
        /// whose CreateTime is turned into local time. An exception or a null conversion gives an
        /// empty list, the same as a page with no classes, so callers cannot tell failure from no
        /// data.
        /// </summary>
        public async Task<List<ClassInfo>> GetClasses(int pageIndex, int pageSize, string keyWord)
        {
            var lstClassInfo = new List<ClassInfo>();
            try
            {
                GetClassesRequest request = new GetClassesRequest()
                {
                    TeacherId = _accountId,
                    PageIndex = pageIndex,
                    PageSize = pageSize,
                    Keyword = keyWord
                };
                // The raw reply goes straight into Convert. When Convert yields null (for example
                // for a reply of another kind), the loop is skipped and the empty list is
                // returned.
                var result = GetClassesResult.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    foreach (var classMessage in result.Classes)
                    {
                        lstClassInfo.Add(new ClassInfo()
                        {
                            Id = classMessage.Id,
                            Name = classMessage.Name,
                            CreateTime = classMessage.CreateTime.ToLocalTime(),
                            Description = classMessage.Description,
                            StudentCount = classMessage.StudentsCount,
                            State = classMessage.State,
                            TeacherId = _accountId,
                            DistributionRecordCount = classMessage.DistributionRecordCount
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text is written to the log; the caller sees only the empty
                // list.
                Logger.WriteLineError(string.Format("Select Classes error：{0}", ex));
            }

            return lstClassInfo;
        }

        /// <summary>
        /// Returns one page of the account's exam papers, filtered by the exercise flag and
        /// keyword. Each paper's subjects are rebuilt as ExamSubject objects, and each subject's
        /// items are rebuilt as ExamSubjectItem name and score pairs. For example, a paper with two
        /// subjects of three items each becomes one ExamPaper holding two ExamSubjects of three
        /// items each. CreateTime is turned into local time.
        /// </summary>
        public async Task<List<ExamPaper>> GetExamPapers(bool isExercises, int pageIndex, int pageSize, string keyWord)
        {
            var lstExamPapers = new List<ExamPaper>();
            try
            {
                FindAllExamPapersRequest request = new FindAllExamPapersRequest()
                {
                    CreatorId = _accountId,
                    IsExercises = isExercises,
                    PageIndex = pageIndex,
                    PageSize = pageSize,
                    Keyword = keyWord
                };
                var result = FindAllExamPapersResult.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    foreach (var message in result.ExamPapers)
                    {
                        // A fresh list is made for each paper so that no paper's subjects end up
                        // in another paper's list.
                        List<ExamSubject> examSubjects = new List<ExamSubject>();
                        foreach (var examSubject in message.ExamSubjects)
                        {
                            examSubjects.Add(new ExamSubject(examSubject.Id, examSubject.Subject, examSubject.Items.Select(x=> { return new ExamSubjectItem(x.Name, x.Score); }).ToList()));
                        }
                        lstExamPapers.Add(new ExamPaper()
                        {
                            Id = message.Id,
                            CreatorId = message.CreatorId,
                            Name = message.Name,
                            IsExercises = message.IsExercises,
                            ExamSubjects = examSubjects,
                            CreateTime = message.CreateTime.ToLocalTime()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select Questionaire error：{0}", ex));
            }

            return lstExamPapers;
        }

        /// <summary>
        /// Deletes an exam paper by id. Returns true only when the reply converts to CCR.OK; a null
        /// reply, any other code or an exception gives false.
        /// </summary>
        public async Task<bool> DeleteExamPaper(string id)
        {
            try
            {
                DeleteExamRequest request = new DeleteExamRequest()
                {
                    Id = id
                };
                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                    return ResultMessage.Convert(messageResult) == CCR.OK;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Delete Questionaire error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Sends the whole subject list together with the new name and exercise flag, after copying
        /// each subject's id, text and item name and score pairs into message form. An empty list
        /// sends no subjects. A null list throws in the foreach, which the catch turns into false.
        /// True only on CCR.OK.
        /// </summary>
        public async Task<bool> UpdateExamPaper(string id, string name, List<ExamSubject> examSubjects, bool isExercises)
        {
            try
            {
                List<ExamSubjectMessage> SubjectMessages = new List<ExamSubjectMessage>();
                foreach (var examSubject in examSubjects)
                {
                    SubjectMessages.Add(new ExamSubjectMessage()
                    {
                        Id = examSubject.Id,
                        Subject = examSubject.Subject,
                        Items = examSubject.Items.Select(x => { return new ExamSubjectItemMessage() { Name = x.Name, Score = x.Score }; }).ToList()
                    });
                }
                UpdateExamRequest request = new UpdateExamRequest()
                {
                    Id = id,
                    Name = name,
                    ExamSubjects = SubjectMessages,
                    IsExercises = isExercises
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                    return ResultMessage.Convert(messageResult) == CCR.OK;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Update Questionaire error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Creates an exam paper owned by the account and returns the id the server assigned. The
        /// subjects are converted the same way as in UpdateExamPaper. The empty string stands for
        /// every failure, including a reply that converts but carries no id, so callers should test
        /// for an empty string rather than for null.
        /// </summary>
        public async Task<string> CreateExamPaper(string name, bool isExercises, List<ExamSubject> examSubjects)
        {
            try
            {
                List<ExamSubjectMessage> SubjectMessages = new List<ExamSubjectMessage>();
                foreach (var examSubject in examSubjects)
                {
                    SubjectMessages.Add(new ExamSubjectMessage()
                    {
                        Id = examSubject.Id,
                        Subject = examSubject.Subject,
                        Items = examSubject.Items.Select(x => { return new ExamSubjectItemMessage() { Name = x.Name, Score = x.Score }; }).ToList()
                    });
                }
                CreateExamRequest request = new CreateExamRequest()
                {
                    Name = name,
                    CreatorId = _accountId,
                    IsExercises = isExercises,
                    ExamSubjects = SubjectMessages
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var result = CreateExamResult.Convert(messageResult);
                    // Both checks are needed: the reply may not convert to a CreateExamResult, and
                    // even a converted result with an empty id counts as failure.
                    if (result != null && !string.IsNullOrEmpty(result.Id))
                        return result.Id;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Create Questionaire error：{0}", ex));
            }

            return string.Empty;
        }

        /// <summary>
        /// Hands an exam out to a class and course over a time window; the times are sent exactly
        /// as given, with no conversion to local or universal time. The result is text: an empty
        /// string on CCR.OK, "DistributionRecordExist" when the server reports that code, and
        /// "Fail" for other codes, a null reply or an exception. Callers branch on these exact
        /// strings.
        /// </summary>
        public async Task<string> HandOutExam(string examId, string classId, string courseId, DateTime startTime, DateTime endTime, bool isExercises, bool isMutualEvaluation)
        {
            // This value is never changed, so the success branch below always returns the empty
            // string.
            string result = string.Empty;
            try
            {
                HandOutExamRequest request = new HandOutExamRequest()
                {
                    ExamId = examId,
                    ClassId = classId,
                    CourseId = courseId,
                    StartTime = startTime,
                    EndTime = endTime,
                    IsExercises = isExercises,
                    IsMutualEvaluation = isMutualEvaluation
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var ccrResult = ResultMessage.Convert(messageResult);
                    if (ccrResult == CCR.OK)
                        return result;
                    else if (ccrResult == CCR.DistributionRecordExist)
                        return "DistributionRecordExist";
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Create Questionaire error：{0}", ex));
            }

            return "Fail";
        }

        /// <summary>
        /// Looks up answer sheets by id and wraps only the first one in an AnswerSheet. Returns
        /// null when the reply does not convert, holds no sheets, or an exception occurs. Callers
        /// must handle null.
        /// </summary>
        public async Task<AnswerSheet> GetAnswerSheetById(string id)
        {
            try
            {
                FindAnswerSheetsByIdRequest2 request = new FindAnswerSheetsByIdRequest2()
                {
                    Id = id
                };
                var result = FindAnswerSheetsResult2.Convert(await _clientLeaf.SendAsync(request));
                if (result != null && result.AnswerSheets.Count > 0)
                {
                    return new AnswerSheet(result.AnswerSheets.First());
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select AnswerSheetById error：{0}", ex));
            }

            return null;
        }

        /// <summary>
        /// Like GetAnswerSheetById, but the lookup is by distribution record plus the account id.
        /// Only the first returned sheet is used, and null means none was found or the call failed.
        /// </summary>
        public async Task<AnswerSheet> GetAnswerSheetByDistributionId(string distributionId)
        {
            try
            {
                FindAnswerSheetsByDistributionIdRequest2 request = new FindAnswerSheetsByDistributionIdRequest2()
                {
                    AccountId = _accountId,
                    DistributionId = distributionId
                };

                var result = FindAnswerSheetsResult2.Convert(await _clientLeaf.SendAsync(request));
                if (result != null && result.AnswerSheets.Count > 0)
                {
                    var model = result.AnswerSheets.First();
                    return new AnswerSheet(model);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select AnswerSheetById error：{0}", ex));
            }

            return null;
        }

        /// <summary>
        /// Returns one page of answer sheets for the account as teacher, filtered by the
        /// marking-end flag, an optional class and a keyword. The request comes from MessagePool
        /// and sits in a using block, so it is disposed when the block exits: after the reply has
        /// been mapped, or when an exception leaves the block. An empty list is returned on
        /// failure.
        /// </summary>
        public async Task<List<AnswerSheet>> GetAnswerSheetsByAccountId(bool isMarkingEnd, string classId, int pageIndex, int pageSize, string keyWord)
        {
            var answerSheets = new List<AnswerSheet>();
            try
            {
                using (var request = MessagePool.GetMessage<FindAnswerSheetsByAccountIdRequest4>())
                {
                    request.TeacherId = _accountId;
                    // The server takes a list of marking states; this method always sends exactly
                    // one, so each call asks either for finished or for unfinished marking, never
                    // both.
                    request.IsMarkingEnds = new List<bool>() { isMarkingEnd };
                    request.PageIndex = pageIndex;
                    request.PageSize = pageSize;
                    // A null or empty classId sends an empty list, otherwise a one-element list.
                    // For example, "" gives [] and "c1" gives ["c1"].
                    request.ClassIds = string.IsNullOrEmpty(classId) ? new List<string>() : new List<string>() { classId };
                    request.Keyword = keyWord;

                    // The reply is read while the pooled request is still in scope; nothing is
                    // read from the request after the using block ends.
                    var result = FindAnswerSheetsResult2.Convert(await _clientLeaf.SendAsync(request));
                    if (result != null)
                    {
                        foreach (var answerSheet in result.AnswerSheets)
                        {
                            answerSheets.Add(new AnswerSheet(answerSheet));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select AnswerSheetsByTeacherId error：{0}", ex));
            }

            return answerSheets;
        }

        /// <summary>
        /// Submits or saves a student's answers for one answer sheet, with an image id and token.
        /// Each answer carries only its SubjectId and TargetTime to the server. Returns an empty
        /// string on CCR.OK, "NotWithinExamDate" when the server answers
        /// CCR.SubmitNotWithinValidTime, and "Fail" for anything else, including a null Answers
        /// list, which throws in Select.
        /// </summary>
        public async Task<string> HandAnswer(string AnswerSheetId, string imageId, string imageToken, List<SubjectAnswer> Answers, bool IsSubmitted)
        {
            try
            {
                HandAnswerRequest request = new HandAnswerRequest()
                {
                    Id = AnswerSheetId,
                    ImageId = imageId,
                    ImageToken = imageToken,
                    Answers = Answers.Select(x => { return new SubjectAnswerMessage() { SubjectId = x.SubjectId, TargetTime = x.TargetTime }; }).ToList(),
                    IsSubmitted = IsSubmitted
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var ccr = ResultMessage.Convert(messageResult);
                    if (ccr == CCR.OK)
                        return string.Empty;
                    else if (ccr == CCR.SubmitNotWithinValidTime)
                        return "NotWithinExamDate";
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("HandAnswer error：{0}", ex));
            }

            return "Fail";
        }

        /// <summary>
        /// Returns one page of terminal images for the account as student, filtered by submitted
        /// state and keyword. The server's file name goes into FileTokenString, and the image
        /// CreateTime is passed on unchanged, without the local-time conversion used for classes.
        /// An empty list covers every failure.
        /// </summary>
        public async Task<IEnumerable<TeachingTerminalImageData>> GetTerminalImageDatas(bool isSubmitted, int pageIndex, int pageSize, string keyWord)
        {
            try
            {
                FindTeachingTerminalDatasRequest request = new FindTeachingTerminalDatasRequest()
                {
                    StudentId = _accountId,
                    IsSubmitted = isSubmitted,
                    PageIndex = pageIndex,
                    PageSize = pageSize,
                    Keyword = keyWord
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var result = FindTeachingTerminalDatasResult.Convert(messageResult);
                    if (result != null)
                    {
                        List<TeachingTerminalImageData> lstTerminalImageData = new List<TeachingTerminalImageData>();
                        foreach (var image in result.TerminalDatas)
                        {
                            // The item is built first and its files are appended afterwards, so
                            // each image keeps its own file list in server order.
                            TeachingTerminalImageData item = new TeachingTerminalImageData(image.Id, image.DataType, image.Application, image.PreviewFileToken, image.CreateTime, image.HasSubmited);
                            foreach (var file in image.Files)
                            {
                                ExamDataFileInfo fileInfo = new ExamDataFileInfo()
                                {
                                    Id = file.Id,
                                    FileTokenString = file.FileName,
                                    ImageQuality = file.ImageQuality
                                };
                                item.Files.Add(fileInfo);
                            }

                            lstTerminalImageData.Add(item);
                        }

                        // The filled list is returned from inside the branch. The final return
                        // only runs when the reply is null, does not convert, or an exception
                        // occurred.
                        return lstTerminalImageData;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetTerminalImageDatas error：{0}", ex));
            }

            return new List<TeachingTerminalImageData>();
        }

        /// <summary>
        /// Sends a teacher's comment and per-item pass marks for one answer sheet, using the
        /// account id. The same reply is read two ways: first as an answer-sheet result, and when
        /// that yields a sheet, the updated first sheet is returned. Otherwise it is read as a
        /// plain result code. Only CCR.InsufficientAuthority raises an exception to the caller;
        /// every other outcome, including an exception in the try block, returns null.
        /// </summary>
        public async Task<AnswerSheet> CommitTeachingAssessment(string answerSheetId, string comment, List<EvaluationItem> evaluationItems)
        {
            // This is declared outside the try so the code after the catch can still see which
            // code the server sent.
            ResultMessage resultCCR = null;
            try
            {
                List<EvaluationItemMessage> itemMessages = new List<EvaluationItemMessage>();
                foreach (var x in evaluationItems)
                {
                    itemMessages.Add(new EvaluationItemMessage() { SubjectId = x.SubjectId, ItemId = x.ItemId, IsQualified = x.IsQualified });
                }

                CommitTeachingAssessmentRequest2 request = new CommitTeachingAssessmentRequest2()
                {
                    Id = answerSheetId,
                    AccountId = _accountId,
                    Comment = comment,
                    EvaluationItems = itemMessages
                };

                var reply = await _clientLeaf.SendAsync(request);
                // When the reply is an answer-sheet result with at least one sheet, the method
                // returns here and the code check below never runs.
                var result = FindAnswerSheetsResult2.Convert(reply);
                if (result != null && result.AnswerSheets.Count > 0)
                {
                    return new AnswerSheet(result.AnswerSheets.First());
                }
                // This is reached only when no sheet came back. If an exception happened earlier
                // in the try block, this value stays null and the method simply returns null.
                resultCCR = ResultMessage.Convert(reply);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Distribute Score error：{0}", ex));
            }

            // The throw sits after the catch on purpose: an exception thrown inside the try would
            // be caught and logged instead of reaching the caller. Its message is a fixed key
            // string, not the server's text.
            if (resultCCR != null)
            {
                if (resultCCR == CCR.InsufficientAuthority)
                    throw new Exception("AssistantEditTeacherAssessmentMessage");
            }

            return null;
        }

        /// <summary>
        /// Lists every class linked to the account's user id, with no paging or keyword. Unlike
        /// GetClasses, TeacherId is not set on the ClassInfo objects built here. CreateTime is
        /// turned into local time, and an empty list covers failure.
        /// </summary>
        public async Task<List<ClassInfo>> GetUserClasses()
        {
            var classes = new List<ClassInfo>();
            try
            {
                FindClassesInfoByUserIdRequest request = new FindClassesInfoByUserIdRequest()
                {
                    Id = _accountId
                };

                var result = FindClassesInfoResult.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    foreach (var classMessage in result.Classes)
                    {
                        classes.Add(new ClassInfo()
                        {
                            Id = classMessage.Id,
                            Name = classMessage.Name,
                            CreateTime = classMessage.CreateTime.ToLocalTime(),
                            Description = classMessage.Description,
                            State = classMessage.State,
                            StudentCount = classMessage.StudentsCount,
                            DistributionRecordCount = classMessage.DistributionRecordCount
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select AnswerSheetsByStudentId error：{0}", ex));
            }

            return classes;
        }

        /// <summary>
        /// Fetches in one call the account's classes as teacher, applying students, and the
        /// assistants, students and teaching users of the class the server marks as selected.
        /// classIds and pageSize are passed through unchanged. Returns null on failure rather than
        /// an empty object, so callers must check for null before reading any collection.
        /// </summary>
        public async Task<ClassDetails> GetUserClassDetails(List<string> classIds, int pageSize)
        {
            try
            {
                FindUserClassDetailsRequest2 request = new FindUserClassDetailsRequest2()
                {
                    TeacherId = _accountId,
                    ClassIds = classIds,
                    PageSize = pageSize
                };

                var result = FindUserClassDetailsResult2.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    // The selected class id comes from the server, not from the caller, and the
                    // five collections of the ClassDetails are filled from the reply in the order
                    // below.
                    var class2Details = new ClassDetails(result.SelectedClassId);
                    foreach (var classMessage in result.Classes)
                    {
                        class2Details.ClassInfos.Add(new ClassInfo()
                        {
                            Id = classMessage.Id,
                            Name = classMessage.Name,
                            CreateTime = classMessage.CreateTime.ToLocalTime(),
                            Description = classMessage.Description,
                            State = classMessage.State,
                            StudentCount = classMessage.StudentsCount,
                            DistributionRecordCount = classMessage.DistributionRecordCount
                        });
                    }
                    foreach (var appliedStudent in result.AppliedStudents)
                    {
                        // StudentName is the DisplayName of a temporary TeachingUserInfo built
                        // from the student's id, account name, nickname and full name. The choice
                        // among those names is made in that type. StudentAccount keeps the plain
                        // account name.
                        class2Details.AppliedStudents.Add(new TeachingStudentInfo()
                        {
                            ClassId = appliedStudent.ClassId,
                            CourseId = appliedStudent.CourseId,
                            AssistantId = appliedStudent.AssistantId,
                            StudentId = appliedStudent.StudentInfo.Id,
                            StudentAccount = appliedStudent.StudentInfo.Name,
                            StudentName = new TeachingUserInfo(appliedStudent.StudentInfo.Id, appliedStudent.StudentInfo.Name, appliedStudent.StudentInfo.NickName, appliedStudent.StudentInfo.FullName).DisplayName,
                            ClassName = appliedStudent.ClassName,
                            CreateTime = appliedStudent.StudentInfo.CreateTime.ToLocalTime()
                        });
                    }
                    foreach (var assistant in result.SelectedClassAssistants)
                    {
                        class2Details.SelectedClassAssistants.Add(new TeachingUserInfo(assistant.Id, assistant.Name, assistant.NickName, assistant.FullName));
                    }
                    // Students of the selected class are mapped exactly like applying students,
                    // including the local-time CreateTime.
                    foreach (var student in result.SelectedClassStudents)
                    {
                        class2Details.SelectedClassStudents.Add(new TeachingStudentInfo()
                        {
                            ClassId = student.ClassId,
                            CourseId = student.CourseId,
                            AssistantId = student.AssistantId,
                            StudentId = student.StudentInfo.Id,
                            StudentAccount = student.StudentInfo.Name,
                            StudentName = new TeachingUserInfo(student.StudentInfo.Id, student.StudentInfo.Name, student.StudentInfo.NickName, student.StudentInfo.FullName).DisplayName,
                            ClassName = student.ClassName,
                            CreateTime = student.StudentInfo.CreateTime.ToLocalTime()
                        });
                    }
                    foreach (var teacherInfos in result.TeachingUserInfos)
                    {
                        // The fully qualified name picks the type from the client data namespace,
                        // so the object stored here is the client-side data object, filled field
                        // by field from the server message.
                        class2Details.TeachingUserInfos.Add(new Interfaces.Data.Teaching.TeachingUserInfoMessage()
                        {
                            Id = teacherInfos.Id,
                            Name = teacherInfos.Name,
                            NickName = teacherInfos.NickName,
                            FullName = teacherInfos.FullName,
                            CreateTime = teacherInfos.CreateTime.ToLocalTime(),
                        });
                    }
                    return class2Details;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select AnswerSheetsByStudentId error：{0}", ex));
            }

            return null;
        }

        /// <summary>
        /// Returns the assistants of a class. CourseId is always sent as an empty string, so the
        /// call never narrows to a course. On success the list is replaced by the mapped
        /// assistants; on failure the empty list is returned.
        /// </summary>
        public async Task<List<TeachingUserInfo>> GetClassAssistants(string classId)
        {
            var assistants = new List<TeachingUserInfo>();
            try
            {
                FindClassesAssistantsRequest request = new FindClassesAssistantsRequest()
                {
                    ClassId = classId,
                    CourseId = string.Empty
                };

                var result = FindClassesAssistantsResult.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    assistants = result.Assistants.Select(x => { return new TeachingUserInfo(x.Id, x.Name, x.NickName, x.FullName); }).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select GetClassAssistants error：{0}", ex));
            }

            return assistants;
        }

        /// <summary>
        /// Returns one page of answer sheets for the account as student, limited to the given class
        /// ids and keyword. The classIds list is passed through unchanged. Each sheet message is
        /// wrapped in an AnswerSheet, and an empty list covers failure.
        /// </summary>
        public async Task<List<AnswerSheet>> FindStudentExamInfo(List<string> classIds, int pageIndex, int pageSize, string keyword)
        {
            var examInfos = new List<AnswerSheet>();
            try
            {
                FindStudentExamInfoRequest4 request = new FindStudentExamInfoRequest4()
                {
                    StudentId = _accountId,
                    ClassIds = classIds,
                    PageIndex = pageIndex,
                    PageSize = pageSize,
                    Keyword = keyword
                };

                var result = FindAnswerSheetsResult2.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    foreach (var model in result.AnswerSheets)
                    {
                        examInfos.Add(new AnswerSheet(model));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select FindStudentExamInfo error：{0}", ex));
            }

            return examInfos;
        }

        /// <summary>
        /// Returns one page of exam hand-out records for the account as student, one
        /// DistributionRecord per server entry, from the given classes and keyword. Failure gives
        /// an empty list.
        /// </summary>
        public async Task<List<DistributionRecord>> FindStudentExamCalendar(List<string> classIds, int pageIndex, int pageSize, string keyword)
        {
            var examCalendars = new List<DistributionRecord>();
            try
            {
                FindStudentExamCalendarRequest3 request = new FindStudentExamCalendarRequest3()
                {
                    StudentId = _accountId,
                    ClassIds = classIds,
                    PageIndex = pageIndex,
                    PageSize = pageSize,
                    Keyword = keyword
                };

                var result = FindStudentExamCalendarResult2.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    foreach (var message in result.ExamCalendars)
                    {
                        examCalendars.Add(new DistributionRecord(message));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select FindStudentExamCalendar error：{0}", ex));
            }

            return examCalendars;
        }

        /// <summary>
        /// Confirms a scan login for the account: the scanned unique code is sent, and the terminal
        /// id travels as AdditionalInformation. CCR.WrongRoleType maps to ScanResult.WrongRoleType
        /// and CCR.OK maps to ScanResult.Success. Any other code, a null reply or an exception
        /// gives ScanResult.Unknow.
        /// </summary>
        public async Task<ScanResult> ScanLogin(string uniqueCode, string terminalId)
        {
            try
            {
                ScanLoginTeachingAccountRequest request = new ScanLoginTeachingAccountRequest()
                {
                    UniqueCode = uniqueCode,
                    AccountId = _accountId,
                    AdditionalInformation = terminalId
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var ccr = ResultMessage.Convert(messageResult);
                    if (ccr != null)
                    {
                        if (ccr == CCR.WrongRoleType)
                            return ScanResult.WrongRoleType;
                        else if (ccr == CCR.OK)
                            return ScanResult.Success;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("ScanTeachingLogin error：{0}", ex));
            }

            return ScanResult.Unknow;
        }

        /// <summary>
        /// Withdraws one terminal data entry by sending the given id as a revoke request. Returns
        /// true only on CCR.OK; other codes, a null reply or an exception give false.
        /// </summary>
        public async Task<bool> DeleteTeachingImage(string terminalId)
        {
            try
            {
                RevokeTeachingTerminalDataRequest request = new RevokeTeachingTerminalDataRequest()
                {
                    Id = terminalId
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var ccr = ResultMessage.Convert(messageResult);
                    if (ccr != null)
                    {
                        if (ccr == CCR.OK)
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("ScanTeachingLogin error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Returns one page of the hand-out records that the account created as teacher, filtered
        /// by keyword and class ids. Each server record becomes a DistributionRecord, and an empty
        /// list covers failure.
        /// </summary>
        public async Task<List<DistributionRecord>> GetDistributionRecords(int pageIndex, int pageSize, string keyWord, List<string> classIds)
        {
            var distributionRecords = new List<DistributionRecord>();
            try
            {
                FindDistributionRecordsRequest3 request = new FindDistributionRecordsRequest3()
                {
                    TeacherId = _accountId,
                    PageIndex = pageIndex,
                    PageSize = pageSize,
                    Keyword = keyWord,
                    ClassIds = classIds
                };

                var result = FindDistributionRecordsResult2.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    foreach (var record in result.DistributionRecords)
                    {
                        distributionRecords.Add(new DistributionRecord(record));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select AnswerSheetsByTeacherId error：{0}", ex));
            }

            return distributionRecords;
        }

        /// <summary>
        /// Deletes a hand-out record by id. True only when the reply converts to CCR.OK, otherwise
        /// false.
        /// </summary>
        public async Task<bool> DeleteDistributionRecord(string id)
        {
            try
            {
                DeleteDistributionRequest request = new DeleteDistributionRequest()
                {
                    Id = id
                };
                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                    return ResultMessage.Convert(messageResult) == CCR.OK;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Delete DistributionRecord error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Returns one page of the students in one class. The account id is not sent, so results
        /// depend only on the class, the paging values and the keyword. StudentName is derived
        /// through TeachingUserInfo.DisplayName as in GetUserClassDetails. An empty list covers
        /// failure.
        /// </summary>
        public async Task<List<TeachingStudentInfo>> GetStudentInfosByClassId(string classId, int pageIndex, int pageSize, string keyWord)
        {
            List<TeachingStudentInfo> resultList = new List<TeachingStudentInfo>();
            try
            {
                FindStudentInfosByClassIdRequest request = new FindStudentInfosByClassIdRequest()
                {
                    ClassId = classId,
                    PageIndex = pageIndex,
                    PageSize = pageSize,
                    Keyword = keyWord
                };

                var result = FindStudentInfosByClassIdResult.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    foreach (var message in result.StudentInfos)
                    {
                        resultList.Add(new TeachingStudentInfo()
                        {
                            ClassId = message.ClassId,
                            CourseId = message.CourseId,
                            AssistantId = message.AssistantId,
                            StudentId = message.StudentInfo.Id,
                            StudentAccount = message.StudentInfo.Name,
                            StudentName = new TeachingUserInfo(message.StudentInfo.Id, message.StudentInfo.Name, message.StudentInfo.NickName, message.StudentInfo.FullName).DisplayName,
                            ClassName = message.ClassName,
                            CreateTime = message.StudentInfo.CreateTime.ToLocalTime()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select AnswerSheetsByTeacherId error：{0}", ex));
            }

            return resultList;
        }

        /// <summary>
        /// Renames a class, sending the account id as TeacherId. True only on CCR.OK; any other
        /// code, a null reply or an exception gives false.
        /// </summary>
        public async Task<bool> EditClassInfo(string id, string name)
        {
            try
            {
                EditClassInfoRequest request = new EditClassInfoRequest()
                {
                    Id = id,
                    Name = name,
                    TeacherId = _accountId
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var ccr = ResultMessage.Convert(messageResult);
                    if (ccr == CCR.OK)
                        return true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("HandAnswer error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Assigns an assistant to one student in a class and course. The account id is not sent.
        /// True only on CCR.OK.
        /// </summary>
        public async Task<bool> EditStudentAssistant(string classId, string courseId, string studentId, string assistantId)
        {
            try
            {
                EditStudentAssistantRequest request = new EditStudentAssistantRequest
                {
                    ClassId = classId,
                    CourseId = courseId,
                    StudentId = studentId,
                    AssistantId = assistantId
                };
                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    if (ResultMessage.Convert(messageResult) == CCR.OK)
                        return true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("EditStudentAssistant error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Removes a student from a class and course. True only on CCR.OK; a null reply, other
        /// codes or an exception give false.
        /// </summary>
        public async Task<bool> RemoveStudent(string classId, string courseId, string studentId)
        {
            try
            {
                RemoveStudentRequest request = new RemoveStudentRequest
                {
                    ClassId = classId,
                    CourseId = courseId,
                    StudentId = studentId
                };
                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    if (ResultMessage.Convert(messageResult) == CCR.OK)
                        return true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("EditStudentAssistant error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Asks to join a class as the account and returns the ApplyState the server reports. If
        /// the reply does not convert, reading ApplyState throws, and the catch sends the method to
        /// the same fallback as a network failure.
        /// </summary>
        public async Task<ApplyState> ApplyJoinClass(string classId)
        {
            try
            {
                ApplyJoinClassRequest request = new ApplyJoinClassRequest()
                {
                    AccountId = _accountId,
                    ClassId = classId
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var result = ApplyJoinClassResult.Convert(messageResult);
                    return result.ApplyState;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("ApplyJoinClass error：{0}", ex));
            }

            // The fallback is ApplyState.AlreadyHaveTheClass, so callers receive that value both
            // when it is true and when the request failed.
            return ApplyState.AlreadyHaveTheClass;
        }

        /// <summary>
        /// Returns the students who applied to the account's classes. Paging here uses StartIndex
        /// rather than PageIndex, and the reply is read with FindStudentInfosByClassIdResult, the
        /// same result type as GetStudentInfosByClassId. Mapping and the empty-list fallback match
        /// that method.
        /// </summary>
        public async Task<List<TeachingStudentInfo>> GetAppliedStudentInfos(int startIndex, int pageSize, string keyWord)
        {
            List<TeachingStudentInfo> resultList = new List<TeachingStudentInfo>();
            try
            {
                FindAppliedStudentInfosRequest request = new FindAppliedStudentInfosRequest()
                {
                    TeacherId = _accountId,
                    StartIndex = startIndex,
                    PageSize = pageSize,
                    Keyword = keyWord
                };

                var result = FindStudentInfosByClassIdResult.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    foreach (var message in result.StudentInfos)
                    {
                        resultList.Add(new TeachingStudentInfo()
                        {
                            ClassId = message.ClassId,
                            CourseId = message.CourseId,
                            AssistantId = message.AssistantId,
                            StudentId = message.StudentInfo.Id,
                            StudentAccount = message.StudentInfo.Name,
                            StudentName = new TeachingUserInfo(message.StudentInfo.Id, message.StudentInfo.Name, message.StudentInfo.NickName, message.StudentInfo.FullName).DisplayName,
                            ClassName = message.ClassName,
                            CreateTime = message.StudentInfo.CreateTime.ToLocalTime()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select AnswerSheetsByTeacherId error：{0}", ex));
            }

            return resultList;
        }

        /// <summary>
        /// Accepts or rejects one student's application to a class, depending on isAgree. True only
        /// when the reply is CCR.OK.
        /// </summary>
        public async Task<bool> ApprovalStudentApplication(string classId, string studentId, bool isAgree)
        {
            try
            {
                ApprovalStudentApplicationRequest request = new ApprovalStudentApplicationRequest
                {
                    ClassId = classId,
                    StudentId = studentId,
                    IsAgree = isAgree
                };
                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    if (ResultMessage.Convert(messageResult) == CCR.OK)
                        return true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("EditStudentAssistant error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Returns the peer-evaluation assignments of the account as student, filtered by submitted
        /// state. Paging uses StartIndex, and the keyword defaults to null. The teacher's and the
        /// student's evaluations are copied into two separate EvaluationItem lists. Start and end
        /// times are passed on as received.
        /// </summary>
        public async Task<List<EvaluationAssignment>> GetMutualEvaluationAssignments(bool isSubmitted, int startIndex, int pageSize, string keyWord = null)
        {
            List<EvaluationAssignment> resultList = new List<EvaluationAssignment>();
            try
            {
                FindEvaluationAssignmentsRequest request = new FindEvaluationAssignmentsRequest()
                {
                    StudentId = _accountId,
                    IsSubmitted = isSubmitted,
                    StartIndex = startIndex,
                    PageSize = pageSize,
                    Keyword = keyWord
                };

                var result = FindEvaluationAssignmentsResult.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    foreach (var message in result.Assignments)
                    {
                        EvaluationAssignment item = new EvaluationAssignment()
                        {
                            AnswerSheetId = message.AnswerSheetId,
                            ExamName = message.ExamName,
                            ImageToken = message.ImageToken,
                            AnswerDetails = message.AnswerDetails.Select(ad=> { return new AnswerDetail(ad); }).ToList(),
                            StartTime = message.StartTime,
                            EndTime = message.EndTime,
                            TeacherComment = message.TeacherComment,
                            StudentComment = message.StudentComment,
                            TeacherEvaluations = message.TeacherEvaluations.Select(x => { return new EvaluationItem() { SubjectId = x.SubjectId, ItemId = x.ItemId, IsQualified = x.IsQualified }; }).ToList(),
                            StudentEvaluations = message.StudentEvaluations.Select(x => { return new EvaluationItem() { SubjectId = x.SubjectId, ItemId = x.ItemId, IsQualified = x.IsQualified }; }).ToList(),
                        };
                        // Every assignment message is expected to carry terminal data; its image
                        // and file list are rebuilt the same way as in GetTerminalImageDatas. A
                        // missing entry throws, which ends the whole call with the list built so
                        // far discarded.
                        item.TeachingTerminalDataInfo = new TeachingTerminalImageData(message.TeachingTerminalDataInfo.Id, message.TeachingTerminalDataInfo.DataType, message.TeachingTerminalDataInfo.Application, message.TeachingTerminalDataInfo.PreviewFileToken, message.TeachingTerminalDataInfo.CreateTime, message.TeachingTerminalDataInfo.HasSubmited);
                        foreach (var file in message.TeachingTerminalDataInfo.Files)
                        {
                            ExamDataFileInfo fileInfo = new ExamDataFileInfo()
                            {
                                Id = file.Id,
                                FileTokenString = file.FileName,
                                ImageQuality = file.ImageQuality
                            };
                            item.TeachingTerminalDataInfo.Files.Add(fileInfo);
                        }
                        resultList.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Select AnswerSheetsByTeacherId error：{0}", ex));
            }

            // Assignments mapped before an exception are still returned, since the loop adds each
            // item to the list as soon as it is built.
            return resultList;
        }

        /// <summary>
        /// Returns one page of videos for the given user, not the stored account, with the
        /// requested sort type and class ids. The filter message is filled before the try block.
        /// Each video is copied field by field, with the finished-watching flag taken from the
        /// server. An empty list covers failure.
        /// </summary>
        public async Task<List<VideoInfo>> FindVideos(int pageIndex, int pageSize, string keyword, string userId, StandardizedVideoSortType sortType, List<string> classIds)
        {
            FindVideoFilterMessage videoFilterMessage = new FindVideoFilterMessage();
            videoFilterMessage.PageIndex = pageIndex;
            videoFilterMessage.PageSize = pageSize;
            videoFilterMessage.Keyword = keyword;
            List<VideoInfo> resultList = new List<VideoInfo>();

            try
            {
                FindStudentVideoRequest1 request = new FindStudentVideoRequest1()
                {
                    VideoFilter = videoFilterMessage,
                    UserId = userId,
                    SortType = sortType,
                    ClassIds = classIds
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var result = FindStudentVideoResult1.Convert(messageResult);
                    if (result != null)
                    {
                        foreach (var video in result.Videos)
                        {
                            // IfFinishedWatching comes from the server's IsFinished, and
                            // IfShowFinishedLogo is always true. This is the only video query in
                            // this class that shows the finished logo.
                            VideoInfo videoInfo = new VideoInfo()
                            {
                                VideoId = video.VideoId,
                                VideoName = video.VideoName,
                                Description = video.Description,
                                CoverToken = video.CoverToken,
                                Duration = video.Duration,
                                Classes = video.Classes,
                                Categories = video.Categories,
                                TeacherId = video.TeacherId,
                                TeacherName = video.TeacherName,
                                PaidCount = video.PaidCount,
                                IsPaid = video.IsPaid,
                                VideoPrice = video.VideoPrice,
                                PaidAllAmount = video.PaidAllAmount,
                                CurrencyType = video.CurrencyType,
                                BrowsedCount = video.BrowsedCount,
                                IsNew = video.IsNew,
                                CreateTime = video.CreateTime,
                                CanUploadDocument = video.CanUploadDocument,
                                FileName = video.FileName,
                                TeachingDocument = video.TeachingDocument,
                                Labels = video.Labels,
                                VideoUrl = video.VideoUrl,
                                IfFinishedWatching = video.IsFinished,
                                IfShowFinishedLogo = true
                            };
                            resultList.Add(videoInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Find Courses error：{0}", ex));
            }

            return resultList;
        }

        /// <summary>
        /// Returns one page of the videos posted by the given teacher id, filtered by keyword and
        /// class ids. The field copy matches FindVideos, except for the two finished-watching
        /// flags.
        /// </summary>
        public async Task<List<VideoInfo>> FindIPostedVideos(int pageIndex, int pageSize, string keyword, string techerId, List<string> classIds)
        {
            FindVideoFilterMessage videoFilterMessage = new FindVideoFilterMessage();
            videoFilterMessage.PageIndex = pageIndex;
            videoFilterMessage.PageSize = pageSize;
            videoFilterMessage.Keyword = keyword;
            List<VideoInfo> resultList = new List<VideoInfo>();

            try
            {
                FindTeacherVideoRequest request = new FindTeacherVideoRequest()
                {
                    VideoFilter = videoFilterMessage,
                    TeacherId = techerId,
                    ClassIds = classIds
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var result = FindTeacherVideoResult.Convert(messageResult);
                    if (result != null)
                    {
                        foreach (var video in result.Videos)
                        {
                            // The flags are fixed here: IfFinishedWatching is always true and the
                            // logo is always hidden, regardless of what the server sends.
                            VideoInfo videoInfo = new VideoInfo()
                            {
                                VideoId = video.VideoId,
                                VideoName = video.VideoName,
                                Description = video.Description,
                                CoverToken = video.CoverToken,
                                Duration = video.Duration,
                                Classes = video.Classes,
                                Categories = video.Categories,
                                TeacherId = video.TeacherId,
                                TeacherName = video.TeacherName,
                                PaidCount = video.PaidCount,
                                IsPaid = video.IsPaid,
                                VideoPrice = video.VideoPrice,
                                PaidAllAmount = video.PaidAllAmount,
                                CurrencyType = video.CurrencyType,
                                BrowsedCount = video.BrowsedCount,
                                IsNew = video.IsNew,
                                CreateTime = video.CreateTime,
                                CanUploadDocument = video.CanUploadDocument,
                                FileName = video.FileName,
                                TeachingDocument = video.TeachingDocument,
                                Labels = video.Labels,
                                VideoUrl = video.VideoUrl,
                                IfFinishedWatching = true,
                                IfShowFinishedLogo = false
                            };
                            resultList.Add(videoInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Find  videos I posted  error：{0}", ex));
            }

            return resultList;
        }

        /// <summary>
        /// Returns the total income the server reports for the given teacher id.
        /// </summary>
        public async Task<float> FindTeacherAllIncome(string userId)
        {
            // The zero start value is also the failure value, so a failed call cannot be told
            // apart from a teacher with no income.
            float Income = 0.00f;
            try
            {
                FindTeacherAllIncomeRequest request = new FindTeacherAllIncomeRequest()
                {
                    TeacherId = userId
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var result = FindTeacherAllIncomeResult.Convert(messageResult);
                    if (result != null)
                    {
                        Income = result.Income;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Find myIncome error：{0}", ex));
            }

            return Income;
        }

        /// <summary>
        /// Returns one page of videos bought by the given user, with no class or sort filter.
        /// Fields are copied as in FindVideos.
        /// </summary>
        public async Task<List<VideoInfo>> FindPaidVideoRequest(int pageIndex, int pageSize, string keyword, string userId)
        {
            FindVideoFilterMessage videoFilterMessage = new FindVideoFilterMessage();
            videoFilterMessage.PageIndex = pageIndex;
            videoFilterMessage.PageSize = pageSize;
            videoFilterMessage.Keyword = keyword;
            List<VideoInfo> resultList = new List<VideoInfo>();

            try
            {
                FindPaidVideoRequest request = new FindPaidVideoRequest()
                {
                    VideoFilter = videoFilterMessage,
                    UserId = userId
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var result = FindPaidVideoResult.Convert(messageResult);
                    if (result != null)
                    {
                        foreach (var video in result.Videos)
                        {
                            // IfFinishedWatching is not assigned, so it keeps the VideoInfo
                            // default, and the finished logo is hidden.
                            VideoInfo videoInfo = new VideoInfo()
                            {
                                VideoId = video.VideoId,
                                VideoName = video.VideoName,
                                Description = video.Description,
                                CoverToken = video.CoverToken,
                                Duration = video.Duration,
                                Classes = video.Classes,
                                Categories = video.Categories,
                                TeacherId = video.TeacherId,
                                TeacherName = video.TeacherName,
                                PaidCount = video.PaidCount,
                                IsPaid = video.IsPaid,
                                VideoPrice = video.VideoPrice,
                                PaidAllAmount = video.PaidAllAmount,
                                CurrencyType = video.CurrencyType,
                                BrowsedCount = video.BrowsedCount,
                                IsNew = video.IsNew,
                                CreateTime = video.CreateTime,
                                CanUploadDocument = video.CanUploadDocument,
                                FileName = video.FileName,
                                TeachingDocument = video.TeachingDocument,
                                Labels = video.Labels,
                                VideoUrl = video.VideoUrl,
                                IfShowFinishedLogo = false
                            };
                            resultList.Add(videoInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Find  videos I purchased  error：{0}", ex));
            }

            return resultList;
        }

        /// <summary>
        /// Shares a case for the account, with a title, creator name, poster, images or video
        /// token, file type and permissions. The request sits in a using block, so it is disposed
        /// once the reply has been checked or an exception leaves the block. True only on CCR.OK.
        /// </summary>
        public async Task<bool> CreateWonderfulCase(string title, string creatorName, string posterToken, List<string> imageTokens, string videoToken,
            TerminalFileType terminalFileType, BestCasePermissions permissions)
        {
            try
            {
                using (AddShareBestCaseRequest1 request = new AddShareBestCaseRequest1())
                {
                    request.Title = title;
                    request.CreatorId = _accountId;
                    request.CreatorName = creatorName;
                    request.PosterToken = posterToken;
                    request.ImageTokens = imageTokens;
                    request.VideoToken = videoToken;
                    request.FileType = terminalFileType;
                    request.Permissions = permissions;

                    var messageResult = await _clientLeaf.SendAsync(request);
                    if (messageResult != null)
                    {
                        var ccr = ResultMessage.Convert(messageResult);
                        if (ccr == CCR.OK)
                            return true;
                    }
                }
            }
            catch (Exception)
            {
                // This catch returns false without writing to the log, so these failures leave no
                // log entry.
                return false;
            }

            return false;
        }

        /// <summary>
        /// Records that the given user viewed the given video. True only when the server answers
        /// CCR.OK; a null reply, other codes or an exception give false.
        /// </summary>
        public async Task<bool> BrowsedVideo(string videoId, string userId)
        {
            try
            {
                BrowsedVideoRequest request = new BrowsedVideoRequest()
                {
                    VideoId = videoId,
                    UserId = userId,
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var ccr = ResultMessage.Convert(messageResult);
                    if (ccr == CCR.OK)
                        return true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Change video browse error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Attaches a teaching document to a video: the file name is sent as FileName and the URL
        /// as TeachingDocument. True only on CCR.OK.
        /// </summary>
        public async Task<bool> UpdateViewoPdfFileInfo(string videoId, string fileName, string fileUrl)
        {
            try
            {
                ChangeVideoTeachingDocumentRequest request = new ChangeVideoTeachingDocumentRequest()
                {
                    VideoId = videoId,
                    FileName = fileName,
                    TeachingDocument = fileUrl
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var ccr = ResultMessage.Convert(messageResult);
                    if (ccr == CCR.OK)
                        return true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Change video browse error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Marks the given video as finished for the given user, which FindVideos later reads back
        /// through the server's IsFinished flag. True only on CCR.OK; any other outcome is logged
        /// and gives false.
        /// </summary>
        public async Task<bool> AddFinishedVideoUserId(string userId, string videoId)
        {
            try
            {

                AddFinishedVideoUserIdRequest request = new AddFinishedVideoUserIdRequest()
                {
                    UserId = userId,
                    VideoId = videoId
                };

                var messageResult = await _clientLeaf.SendAsync(request);
                if (messageResult != null)
                {
                    var ccr = ResultMessage.Convert(messageResult);
                    if (ccr == CCR.OK)
                        return true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Add finishedWatchingVideo's state error：{0}", ex));
            }

            return false;
        }
    }
}
