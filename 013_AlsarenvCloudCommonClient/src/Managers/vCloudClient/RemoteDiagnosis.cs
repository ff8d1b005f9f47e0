/*
 * Wraps the remote-consultation traffic of one signed-in account: each public method fills a
 * protocol request, sends it through the shared ClientLeaf and turns the reply into client-side
 * records, lists, flags or status strings. Initialize must run first, because it stores the
 * account id and leaf that every request uses and subscribes OnMessageArrived to incoming
 * messages; Dispose removes that subscription and clears both. Pushed images and
 * start-consultation requests are raised as the PushImageReceived and StartConsultation events,
 * the latter only when no meeting or chat is running. Most methods catch and log exceptions and
 * return a fixed failure value, while a few let exceptions reach the caller. Times are sent in
 * UTC, and most times read back are converted to local time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;
using Alsaren.vCloud.Protocol.Messages.Live;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <inheritdoc />
    public class RemoteDiagnosis : IRemoteDiagnosis
    {
        /// <summary>
        /// Account id of the signed-in user, set by Initialize and sent as UserId, CreatorId or
        /// Uploader in many requests; Dispose resets it to an empty string.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// Connection every request goes through. It is null before Initialize and after Dispose;
        /// methods then throw a NullReferenceException, which is caught and logged only in methods
        /// that have a try block.
        /// </summary>
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Taken from AppManager in Initialize and used only in OnMessageArrived to show a hint
        /// when an incoming start request is refused.
        /// </summary>
        private IUIManager _uiManager;
        /// <summary>
        /// Checked before StartConsultation is raised, so an incoming start request is refused
        /// while a meeting is running.
        /// </summary>
        private IMeetingLiveManager _meetingLiveManager;
        /// <summary>
        /// Checked after the meeting state, so when both a meeting and a chat are active only the
        /// meeting hint is shown.
        /// </summary>
        private IChatLiveManager _chaLiveManager;

        /// <inheritdoc />
        public event EventHandler<ConsultationRecordImage> PushImageReceived;

        /// <inheritdoc />
        public event EventHandler<string> StartConsultation;

        /// <inheritdoc />
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            // Must run before any request method, since every method sends through _clientLeaf.
            // Each call adds one more MessageArrived subscription and Dispose removes only one, so
            // calling Initialize twice without Dispose makes every notification handled twice.
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            _clientLeaf.MessageArrived += OnMessageArrived;
            // The managers are looked up once here, so OnMessageArrived keeps using the instances
            // AppManager returned at this moment.
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _meetingLiveManager = AppManager.Instance.GetManager<IMeetingLiveManager>();
            _chaLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
        }

        /// <summary>
        /// Runs for every message the leaf receives. Each section tries one Convert and treats a
        /// null result as "not this message", so a message that matches neither section is ignored.
        /// </summary>
        private void OnMessageArrived(object sender, Message e)
        {
            #region Push ImageNotification from wx

            // The full namespace is spelled out because inside this class the simple name
            // RemoteDiagnosis resolves to the class itself, not to the protocol namespace.
            var message5 = Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis.PushConsultationImageNotification2
                .Convert(e);
            if (message5 != null)
            {
                // The pushed image is wrapped with its id, bytes, consultation record id and
                // uploader before it is handed to PushImageReceived subscribers.
                var img = new ConsultationRecordImage(message5.ImageId, message5.ImageData,
                    message5.ConsultationRecordId, message5.ImageUploader);

                // A null or empty ImageType keeps whatever FileExtension the
                // ConsultationRecordImage constructor set; only a non-empty type replaces it.
                if (!string.IsNullOrEmpty(message5.ImageType))
                {
                    img.FileExtension = message5.ImageType;
                }

                Logger.WriteLineInfo("PushConsultationImageNotification  handled");
                // The event is raised synchronously on the thread that delivered the message, and
                // the null-conditional call skips it when nobody has subscribed.
                PushImageReceived?.Invoke(this, img);
            }

            #endregion
            #region

            // This check runs even after an image notification matched, because the image section
            // does not return.
            var message6 = StartConsultationNotification.Convert(e);
            if (message6 != null)
            {
                //正在会诊
                if (_meetingLiveManager.IsMeeting)
                {
                    _uiManager.ShowHintMessage("ConsultationInProcess");
                    // Returning drops the request: StartConsultation is not raised and the
                    // consultation id is not kept anywhere, so nothing here retries it later.
                    return;
                }
                //正在聊天
                if (_chaLiveManager.IsChatting)
                {
                    _uiManager.ShowHintMessage("ChatInProcess");
                    return;
                }
                var consultationId = message6.ConsultationId;
                // Subscribers receive only the consultation id; FindConsultation can turn it into
                // a record with id, patient id and patient name.
                StartConsultation?.Invoke(this, consultationId);
            }

            #endregion
        }

        #region 预约会诊相关

        /// <summary>
        ///     申请专家会诊
        /// </summary>
        /// <param name="record">预约会诊</param>
        /// <returns>会诊Id</returns>
        public async Task<string> CreateAppointmentAsync(ConsultationRecord record)
        {
            try
            {
                // The pooled request is disposed when the using block ends, after the reply has
                // been converted, so its fields are only used inside this block.
                using (var request = MessagePool.GetMessage<CreateAppointmentRequest1>())
                {
                    request.Name = record.PatientName;
                    request.Gender = record.PatientGenderType;
                    request.Age = record.PatientAge;
                    request.Id = record.PatientID;
                    request.ContactInfo = record.PatientContactInfo;
                    request.History = record.PatientPastHistory;
                    request.PrimaryDiagnosis = record.PatientDiagnosis;
                    // CentralHospital and TerminalInfo are dereferenced directly and must be set;
                    // a null one throws, the catch logs it and the method returns an empty id. A
                    // null ExpertInfo is allowed and sends a null ExpertId.
                    request.HospitalId = record.CentralHospital.Id;
                    request.ExpertId = record.ExpertInfo?.Id;
                    // Dates are sent in UTC. ToUniversalTime treats a DateTime of kind Unspecified
                    // as local, so a local 09:00 on a machine at UTC+8 is sent as 01:00 UTC.
                    request.AppointDate = record.AppointmentTime.ToUniversalTime();
                    // CheckPoint is converted with GetKeyByValue before sending; FindAppointments
                    // applies Translate to the value it reads back.
                    request.InspectionItems = record.CheckPoint.GetKeyByValue();
                    request.TerminalId = record.TerminalInfo.Id;
                    request.DeviceModel = record.DeviceModel;
                    request.Birthday = record.PatientBirthday.ToUniversalTime();
                    request.CreatorId = _accountId;
                    request.ScanDoctor = record.ScanDoctor;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        // Only a reply that converts to AddConsultationResult yields an id. A null
                        // reply, any other reply or an exception all end in the empty string
                        // below.
                        var result = AddConsultationResult.Convert(msg);
                        if (result != null)
                        {
                            return result.Id;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Create Appointment error：{ex}");
            }

            //会诊Id空表示创建失败
            return string.Empty;
        }

        #endregion

        #region 数据获取

        /// <summary>
        ///     获取医院信息
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<OrganizationInfo>> GetHospitalsAsync()
        {
            // The list is created before the try, so a failure returns an empty list rather than
            // null, and an exception in the loop returns the hospitals already added.
            var hospitals = new List<OrganizationInfo>();
            try
            {
                using (var request = MessagePool.GetMessage<GetHospitalsRequest2>())
                {
                    request.UserId = _accountId;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        var result = GetHospitalsResult.Convert(msg);
                        // A reply that fails to convert and a reply with a null Hospitals
                        // collection both leave the list empty.
                        if (result?.Hospitals != null)
                        {
                            foreach (var organInfo in result.Hospitals)
                            {
                                hospitals.Add(new OrganizationInfo
                                {
                                    Id = organInfo.OrganizationId,
                                    OrganizationName = organInfo.Name
                                });
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetHospitalsAsync error：{ex}");
            }

            return hospitals;
        }

        /// <summary>
        ///     撤回预约
        /// </summary>
        /// <param name="id">会诊Id</param>
        /// <returns></returns>
        public async Task<bool> WithDrawConsultationRecordAsync(string id)
        {
            try
            {
                // Withdrawing is the same state update that UpdateRecordStateAysnc sends, with the
                // state fixed to WithDraw.
                using (var request = MessagePool.GetMessage<UpdateAppointmentStateRequest>())
                {
                    request.Id = id;
                    request.State = ConsultationState.WithDraw;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        // Success means the reply's result code equals CCR.OK. Any other code
                        // gives false with nothing logged, because only exceptions are logged.
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"WithDraw Appointment error：{ex}");
            }

            return false;
        }

        /// <summary>
        ///     查询预约,使用这个
        /// </summary>
        /// <param name="startIndex">页索引</param>
        /// <param name="pageSize">页大小</param>
        /// <param name="filter">筛选条件</param>
        /// <param name="followUpStatus">回访状态</param>
        /// <param name="evaluateGrade">评价</param>
        /// <returns>页数据</returns>
        public async Task<List<ConsultationRecord>> FindAppointments(int startIndex, int pageSize,
            IClientConsultationRecordFilter filter,
            FollowUpVisitStatus followUpStatus, EvaluateGrade evaluateGrade)
        {
            var records = new List<ConsultationRecord>();
            // Turns an item offset into a page number and rounds up when the offset falls inside a
            // page. For pageSize 10, startIndex 20 gives page 2, startIndex 25 gives page 3 and
            // startIndex 0 gives page 0. A pageSize of zero throws DivideByZeroException here,
            // outside the try block, so that exception reaches the caller.
            var pageIndex = startIndex % pageSize == 0 ? startIndex / pageSize : startIndex / pageSize + 1;
            try
            {
                using (var request = MessagePool.GetMessage<FindNewAppointmentsRequest6>())
                {
                    request.UserId = _accountId;
                    request.PageIndex = pageIndex; //起始从0开始，最小值为0
                    request.PageSize = pageSize;
                    // The filter interface is flattened into its protocol message by
                    // ConvertToFilterMessage before it is sent.
                    request.Filter = AppointmentsFilterMessage.ConvertToFilterMessage(filter);
                    request.FollowUpVisitStatus = followUpStatus;
                    request.EvaluateGrade = evaluateGrade;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        // The reply is read as the newer result type, whose entries carry media,
                        // follow-up and evaluation fields that FindExportedConsultations does not
                        // map.
                        var message = FindNewAppointmentsResult6.Convert(msg);
                        if (message != null)
                        {
                            // An exception for one entry, such as a null DoctorInfo or a null
                            // token list, stops the loop. The catch then returns the records added
                            // before that entry, so the caller can receive a partial page with no
                            // error.
                            foreach (var item in message.AppointmentsMessages)
                            {
                                // doctor is dereferenced without a null check, while expert and
                                // terminal use null-conditional access. Only the expert and the
                                // terminal may be missing, and a missing one still yields a
                                // non-null DoctorInfo or TerminalInfo whose fields are null.
                                var doctor = item.DoctorInfo;
                                var expert = item.ExpertInfo;
                                var terminal = item.TerminalInfo;

                                // Dates are converted with ToLocalTime, the counterpart of the
                                // ToUniversalTime calls used when appointments are created or
                                // updated. CheckPoint goes through Translate.
                                records.Add(new ConsultationRecord
                                {
                                    Id = item.Id,
                                    PatientName = item.PatientInfo.Name,
                                    PatientGenderType = item.PatientInfo.GenderType,
                                    PatientAge = item.PatientInfo.Age,
                                    PatientID = item.PatientInfo.ID,
                                    PatientContactInfo = item.PatientInfo.ContactInfo,
                                    PatientBirthday = item.PatientInfo.Birthday.ToLocalTime(),
                                    PatientPastHistory = item.PatientInfo.PastHistory,
                                    PatientDiagnosis = item.PatientInfo.Diagnosis,
                                    DoctorInfo = new DoctorInfo
                                    {
                                        Id = doctor.Id,
                                        Name = doctor.Name,
                                        FullName = doctor.FullName,
                                        ExpertSignatureTonken = doctor?.ElectronSignUrl
                                    },
                                    ExpertInfo = new DoctorInfo
                                    {
                                        Id = expert?.Id,
                                        Name = expert?.Name,
                                        FullName = expert?.FullName,
                                        ExpertSignatureTonken = expert?.ElectronSignUrl
                                    },
                                    PrimaryHosptial = new OrganizationInfo
                                    {
                                        OrganizationName = item.PrimaryHospitalName,
                                        Id = item.PrimaryHospitalId
                                    },
                                    CentralHospital = new OrganizationInfo
                                    {
                                        OrganizationName = item.CentralHospitalName,
                                        Id = item.CentralHospitalId
                                    },
                                    TerminalInfo = new TerminalInfo
                                    {
                                        Id = terminal?.Id,
                                        Name = terminal?.Name,
                                        Model = terminal?.Model
                                    },
                                    AppointmentTime = item.AppointmentTime.ToLocalTime(),
                                    CheckPoint = item.CheckPoint.Translate(),
                                    State = item.State,
                                    QueuingNumber = item.QueuingNumber,
                                    ConsultationNumber = item.ConsultationNumber,
                                    CreateTime = item.CreateTime.ToLocalTime(),
                                    DeviceModel = item.DeviceModel,
                                    ScanDoctor = item.ScanDoctor,
                                    QualityType = item.QualityType ,
                                    ImageTokens = item.ImageTokens.ToList(),
                                    VideoTokens = item.VideoInfos.Select(c => new VideoTokenInfo
                                    {
                                        VideoToken = c.VideoToken,
                                        PreviewToken = c.PreviewImageToken
                                    }).ToList(),
                                   
                                    GraphicInfos = item.GraphicInfos.Select(c => new GraphicInfoClientInfo
                                    {
                                        GraphicType = c.GraphicType,
                                        GraphicToken = c.GraphicToken,
                                        PreviewGraphicToken = c.PreviewGraphicToken,
                                        UserId = c.UserId,
                                        UserName = c.UserName,
                                    }).ToList(),
                                    ReportPreviewPdfs = item.ReportPreviewPdfs.ToList(),
                                    FollowUpVisitStatus = item.FollowUpVisitStatus,
                                    IsNeedFollowUpVisit = item.IsNeedFollowUpVisit,
                                    EvaluateGrade = item.EvaluateGrade,
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Find Appointments error：{ex}");
            }

            return records;
        }

        /// <summary>
        ///     查询医生
        /// </summary>
        /// <returns></returns>
        public async Task<List<DoctorInfo>> FindDoctors()
        {
            // Returns an empty list on any failure. Unlike GetHospitalsAsync, the Doctors
            // collection is not null-checked, so a null collection throws, is caught and leaves
            // the list empty.
            var doctorInfos = new List<DoctorInfo>();

            try
            {
                //this  request is for Doctors
                using (var request = MessagePool.GetMessage<FindDoctorsByAdminIdRequest>())
                {
                    // The doctors are looked up by the signed-in account's id, not by a hospital
                    // id.
                    request.UserId = _accountId;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        var message = FindDoctorsByAdminIdResult.Convert(msg);
                        if (message != null)
                        {
                            foreach (var doctor in message.Doctors)
                            {
                                doctorInfos.Add(new DoctorInfo
                                {
                                    Id = doctor.Id,
                                    Name = doctor.Name,
                                    FullName = doctor.FullName,
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Find Appointments error：{ex}");
            }

            return doctorInfos;
        }

        /// <summary>
        ///     根据医生查询已完成会诊列表
        /// </summary>
        /// <param name="doctorId">医生ID</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">截止时间</param>
        /// <returns></returns>
        public async Task<List<ConsultationRecord>> FindExportedConsultations(string doctorId, DateTime startTime,
            DateTime endTime)
        {
            // Returns an empty list on failure. As in FindAppointments, an exception partway
            // through the loop returns the records already added.
            var records = new List<ConsultationRecord>();

            try
            {
                //this request is for doctor
                using (var request = MessagePool.GetMessage<FindExportedConsultationsRequest>())
                {
                    // UserId carries the doctorId argument here, not the account id set by
                    // Initialize.
                    request.UserId = doctorId;
                    // Both range bounds are sent in UTC, so callers pass local times.
                    request.StartTime = startTime.ToUniversalTime();
                    request.EndTime = endTime.ToUniversalTime();
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        // The reply is read as FindAppointmentsResult, not as the newer result
                        // type used by FindAppointments. Fewer fields are mapped; AppointmentTime
                        // and CreateTime are converted to local time.
                        var message = FindAppointmentsResult.Convert(msg);
                        if (message != null)
                        {
                            foreach (var item in message.AppointmentsMessages)
                            {
                                var doctor = item.DoctorInfo;
                                var expert = item.ExpertInfo;
                                var terminal = item.TerminalInfo;

                                // PatientBirthday and CheckPoint are copied as received, without
                                // the ToLocalTime and Translate calls that FindAppointments
                                // applies to them.
                                records.Add(new ConsultationRecord()
                                {
                                    Id = item.Id,
                                    PatientName = item.PatientInfo.Name,
                                    PatientGenderType = item.PatientInfo.GenderType,
                                    PatientAge = item.PatientInfo.Age,
                                    PatientBirthday = item.PatientInfo.Birthday,
                                    PatientID = item.PatientInfo.ID,
                                    PatientContactInfo = item.PatientInfo.ContactInfo,
                                    PatientPastHistory = item.PatientInfo.PastHistory,
                                    PatientDiagnosis = item.PatientInfo.Diagnosis,
                                    DoctorInfo = new DoctorInfo
                                    {
                                        Id = doctor.Id,
                                        Name = doctor.Name,
                                        FullName = doctor.FullName
                                    },
                                    ExpertInfo = new DoctorInfo
                                    {
                                        Id = expert?.Id,
                                        Name = expert?.Name,
                                        FullName = expert?.FullName
                                    },
                                    PrimaryHosptial = new OrganizationInfo
                                    {
                                        OrganizationName = item.PrimaryHospitalName,
                                        Id = item.PrimaryHospitalId
                                    },
                                    CentralHospital = new OrganizationInfo
                                    {
                                        OrganizationName = item.CentralHospitalName,
                                        Id = item.CentralHospitalId
                                    },
                                    AppointmentTime = item.AppointmentTime.ToLocalTime(),
                                    CheckPoint = item.CheckPoint,
                                    State = item.State,
                                    CreateTime = item.CreateTime.ToLocalTime(),
                                    DeviceModel = item.DeviceModel,
                                    TerminalInfo = new TerminalInfo
                                    {
                                        Id = terminal?.Id,
                                        Name = terminal?.Name,
                                        Model = terminal?.Model
                                    }
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Find Appointments error：{ex}");
            }

            return records;
        }

        #endregion

        /// <summary>
        /// Unsubscribes while _clientLeaf is still set and then clears it; the managers fetched in
        /// Initialize are kept. After this, every request method dereferences a null leaf: methods
        /// with a try block log and return their failure value, and the others throw
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            if (_clientLeaf != null)
            {
                _clientLeaf.MessageArrived -= OnMessageArrived;
            }

            _accountId = string.Empty;
            _clientLeaf = null;
        }

        /// <inheritdoc />
        public async Task<IEnumerable<UserProfile>> GetExpertsAsync(string hospitalId)
        {
            // Each expert becomes a UserProfile built from name and id only, with an empty string
            // as the middle constructor argument. A failure returns an empty list.
            var experts = new List<UserProfile>();
            try
            {
                using (var request = MessagePool.GetMessage<FindExpertsRequest>())
                {
                    request.HospitalId = hospitalId;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        var result = FindExpertsResult.Convert(msg);
                        if (result?.Experts != null)
                        {
                            foreach (var expert in result.Experts)
                            {
                                experts.Add(new UserProfile(expert.Name, string.Empty, expert.Id));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Create Appointment error：{ex}");
            }

            return experts;
        }

        /// <summary>
        /// Only the consultation id, patient id and patient name are filled in. On failure a new
        /// blank ConsultationRecord is returned instead of null, so callers detect failure by its
        /// unset fields, not by a null check.
        /// </summary>
        public async Task<ConsultationRecord> FindConsultation(string id)
        {
            try
            {
                using (var request = MessagePool.GetMessage<FindConsultationRequest>())
                {
                    request.ConsultationId = id;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        var result = ConsultationMessage.Convert(msg);
                        if (result != null)
                        {
                            return new ConsultationRecord
                            {
                                Id = result.ConsultationId,
                                PatientID = result.PatientId,
                                PatientName = result.PatientName
                            };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"FindConsultation exception:{ex}");
            }

            return new ConsultationRecord();
        }

        #region 候诊相关

        /// <inheritdoc />
        public async Task<IEnumerable<UserProfile>> FindAllExpertsWithShiftsAsync(string hospitalId)
        {
            // There is no try block, so send and conversion exceptions reach the caller. A null
            // reply or a null ExpertDetails collection still gives an empty list.
            var experts = new List<UserProfile>();
            using (var request = MessagePool.GetMessage<FindAllExpertsWithShiftsRequest>())
            {
                request.HospitalId = hospitalId;
                var msg = await _clientLeaf.SendAsync(request);
                if (msg != null)
                {
                    var result = FindAllExpertsWithShiftsResult.Convert(msg);
                    if (result?.ExpertDetails != null)
                    {
                        foreach (var expert in result.ExpertDetails)
                        {
                            // Each shift becomes a WeekdayInfo whose WeekNumber is the shift's Day
                            // and whose IsSelect is its NeedToWork flag. A null Shifts collection
                            // throws.
                            experts.Add(new UserProfile(expert.Name, string.Empty, expert.Id)
                            {
                                WeekdayInfos = expert.Shifts.Select(f => new Client.Plugins.Account.ViewModels.WeekdayInfo
                                {
                                    WeekNumber = f.Day,
                                    IsSelect = f.NeedToWork
                                }).ToList()
                            });
                        }
                    }
                }
            }
            return experts;
        }

        #endregion

        /// <summary>
        /// Sends the given state and returns true only for a CCR.OK reply.
        /// WithDrawConsultationRecordAsync sends this same request with the state fixed.
        /// </summary>
        public async Task<bool> UpdateRecordStateAysnc(string recordId, ConsultationState consultationState)
        {
            try
            {
                using (var request = MessagePool.GetMessage<UpdateAppointmentStateRequest>())
                {
                    request.Id = recordId;
                    request.State = consultationState;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Update consultation state error：{ex}");
            }

            return false;
        }

        /// <summary>
        /// Blocking counterpart of UpdateRecordStateAysnc. Send returns only after the reply, so
        /// the calling thread is held until the server answers.
        /// </summary>
        public bool UpdateRecordState(string recordId, ConsultationState consultationState)
        {
            try
            {
                using (var request = MessagePool.GetMessage<UpdateAppointmentStateRequest>())
                {
                    request.Id = recordId;
                    request.State = consultationState;
                    var msg = _clientLeaf.Send(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Update consultation state error：{ex}");
            }

            return false;
        }

        /// <summary>
        /// The request is created with new rather than taken from MessagePool and is not disposed,
        /// unlike the other requests here. The date is sent in UTC, and only a CCR.OK reply gives
        /// true.
        /// </summary>
        public async Task<bool> ArrangeConsultationAsync(string id, DateTime arrangeDt, string expertId)
        {
            try
            {
                var request = new ArrangeAppointmentRequest()
                {
                    Id = id,
                    AppointDate = arrangeDt.ToUniversalTime(),
                    ExpertId = expertId
                };
                var msg = await _clientLeaf.SendAsync(request);
                if (msg != null)
                {
                    if (ResultMessage.Convert(msg) == CCR.OK)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Finished Appointment error：{ex}");
            }

            return false;
        }

        /// <summary>
        /// Sends a DeleteAppointmentRequest for the id, which is a different request from the state
        /// change used by WithDrawConsultationRecordAsync. Only a CCR.OK reply gives true.
        /// </summary>
        public async Task<bool> DeleteConsultationRecordAsync(string id)
        {
            try
            {
                using (var request = MessagePool.GetMessage<DeleteAppointmentRequest>())
                {
                    request.Id = id;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"WithDraw Appointment error：{ex}");
            }

            return false;
        }

        /// <summary>
        /// Sends the same patient, hospital, expert, date, check-point, device, terminal and
        /// scan-doctor fields as CreateAppointmentAsync. The record is keyed by the id argument
        /// rather than record.Id, and no CreatorId is sent.
        /// </summary>
        public async Task<bool> UpdateAppointmentAsync(string id, ConsultationRecord record)
        {
            try
            {
                using (var request = MessagePool.GetMessage<UpdateAppointmentRequest1>())
                {
                    request.Id = id;
                    request.Name = record.PatientName;
                    request.Gender = record.PatientGenderType;
                    request.Age = record.PatientAge;
                    request.Birthday = record.PatientBirthday.ToUniversalTime();
                    request.PatientId = record.PatientID;
                    request.ContactInfo = record.PatientContactInfo;
                    request.History = record.PatientPastHistory;
                    request.PrimaryDiagnosis = record.PatientDiagnosis;
                    // As in CreateAppointmentAsync, a null CentralHospital or TerminalInfo throws
                    // and is caught, which gives false, while a null ExpertInfo sends a null
                    // ExpertId.
                    request.HospitalId = record.CentralHospital.Id;
                    request.ExpertId = record.ExpertInfo?.Id;
                    request.AppointDate = record.AppointmentTime.ToUniversalTime();
                    request.InspectionItems = record.CheckPoint.GetKeyByValue();
                    request.DeviceModel = record.DeviceModel;
                    request.TerminalId = record.TerminalInfo.Id;
                    request.ScanDoctor = record.ScanDoctor;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"WithDraw Appointment error：{ex}");
            }

            return false;
        }

        /// <inheritdoc />
        public async Task<bool> UpdateConsultationFile(string consultationId,
            List<ConsultationFileMaterial> consultationImagingMaterials,
            List<ConsultationFileMaterial> consultationPDFDatas)
        {
            // There is no try block, so exceptions reach the caller, and a null list throws when
            // it is enumerated. Imaging materials are added first with FileType 0 and named by
            // their Id. PDFs follow with FileType 1 and are named by their Name. The signed-in
            // account is the uploader of each item.
            using (var request = MessagePool.GetMessage<SetPreFileItemsRequest>())
            {
                request.Id = consultationId;
                request.PreFileItems = new List<FileItemClientMessage>();

                foreach (var material in consultationImagingMaterials)
                {
                    request.PreFileItems.Add(new FileItemClientMessage
                    {
                        FileType = 0,
                        FileName = material.Id,
                        OriginalFileUrl = material.Url,
                        Uploader = _accountId
                        
                    });
                }

                foreach (var material in consultationPDFDatas)
                {
                    request.PreFileItems.Add(new FileItemClientMessage
                    {
                        FileType = 1,
                        FileName = material.Name,
                        OriginalFileUrl = material.Url,
                        Uploader = _accountId
                    });
                }

                var msg = await _clientLeaf.SendAsync(request);
                if (msg != null)
                {
                    var result = SetPreFileItemsResult.Convert(msg);
                    if (result != null)
                    {
                        // Success comes from the reply's IsSuccess flag, not from a CCR result
                        // code as in the other update methods.
                        return result.IsSuccess;
                    }
                }
            }

            return false;
        }

        /// <inheritdoc />
        public async Task<IEnumerable<FileItemClientMessage>> GetPreFileItems(string consultationId)
        {
            // There is no try block, so exceptions reach the caller. A null reply or a reply that
            // does not convert gives an empty list; otherwise the reply's own PreFileItems
            // collection is returned as is.
            using (var request = MessagePool.GetMessage<GetPreFileItemsRequest>())
            {
                request.Id = consultationId;
                var msg = await _clientLeaf.SendAsync(request);
                if (msg != null)
                {
                    var result = GetPreFileItemsResult.Convert(msg);
                    if (result != null)
                    {
                        return result.PreFileItems;
                    }
                }
            }

            return new List<FileItemClientMessage>();
        }

        public async Task<bool> FinishConsultationRecordAsync(string consultationRecordId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<FinishConsultationRequest>())
                {
                    // The signed-in account id is sent along with the record id, and only a CCR.OK
                    // reply gives true.
                    request.UserId = _accountId;
                    request.ConsultationRecordId = consultationRecordId;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Finish consultation record error：{ex}");
            }

            return false;
        }

        /// <summary>
        /// Blocking counterpart of FinishConsultationRecordAsync. It builds the same request but
        /// waits for the reply with Send.
        /// </summary>
        public bool FinishConsultationRecord(string consultationRecordId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<FinishConsultationRequest>())
                {
                    request.UserId = _accountId;
                    request.ConsultationRecordId = consultationRecordId;
                    var msg = _clientLeaf.Send(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Finish consultatin record error：{ex}");
            }

            return false;
        }

        /// <summary>
        /// Reports the outcome as one of three strings instead of a bool, so callers compare the
        /// result against PushSuccess, RecipientOffline or PushFail.
        /// </summary>
        public async Task<string> SendConsultationImageAsync(string consultationRecordId, byte[] imageData,
            string imageId, string imageType, string reportEditorId, string imageUploader)
        {
            try
            {
                using (var request = MessagePool.GetMessage<SendConsultationImageRequest2>())
                {
                    request.ConsultationRecordId = consultationRecordId;
                    request.ImageId = imageId;
                    request.ImageType = imageType;
                    request.ImageData = imageData;
                    request.ReportEditorId = reportEditorId;
                    request.ImageUploader = imageUploader;

                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        // CCR.OK maps to PushSuccess, ReportEditorOffLine to RecipientOffline and
                        // PushImageFail to PushFail. Any other code, a null reply or an exception
                        // falls through to PushFail at the end, so PushFail alone cannot tell a
                        // rejected push from a missing reply.
                        var response = ResultMessage.Convert(msg);
                        if (response == CCR.OK)
                        {
                            Logger.WriteLineInfo("SendConsultationImageRequest success with an ok status");
                            return "PushSuccess";
                        }
                        else if (response == CCR.ReportEditorOffLine)
                        {
                            Logger.WriteLineInfo(
                                $"{nameof(SendConsultationImageRequest)} failed with {CCR.ReportEditorOffLine}");
                            return "RecipientOffline";
                        }
                        else if (response == CCR.PushImageFail)
                        {
                            Logger.WriteLineInfo(
                                $"{nameof(SendConsultationImageRequest)} failed with {CCR.PushImageFail}");
                            return "PushFail";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Send ConsultationImage async error：{ex}");
            }

            return "PushFail";
        }

        /// <summary>
        /// Sends the same request as SendConsultationImageAsync but still blocks on Send. The reply
        /// in msg is never read, so the caller learns no outcome; only exceptions are logged.
        /// </summary>
        public void SendConsultationImage(string consultationRecordId, byte[] imageData, string imageId,
            string imageType, string reportEditorId, string imageUploader)
        {
            try
            {
                using (var request = MessagePool.GetMessage<SendConsultationImageRequest2>())
                {
                    request.ConsultationRecordId = consultationRecordId;
                    request.ImageId = imageId;
                    request.ImageType = imageType;
                    request.ImageData = imageData;
                    request.ReportEditorId = reportEditorId;
                    request.ImageUploader = imageUploader;
                    var msg = _clientLeaf.Send(request);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Send ConsultationImage error：{ex}");
            }
        }

        /// <summary>
        /// 检查医生是否离线
        /// </summary>
        /// <param name="doctorId"></param>
        /// <returns></returns>
        public DoctorVersionInfo CheckDoctorVersion(string doctorId)
        {
            // Blocks on Send. It returns null for a missing reply, a reply that does not convert,
            // or an exception, so callers must check for null before reading IsOnline or
            // IsValidVersion.
            try
            {
                using (var request = MessagePool.GetMessage<CheckDoctorVersionRequest>())
                {
                    request.DoctorId = doctorId;
                    var msg = _clientLeaf.Send(request);
                    if (msg != null)
                    {
                        var result = CheckDoctorVersionResult.Convert(msg);
                        if (result != null)
                        {
                            return new DoctorVersionInfo
                            {
                                IsOnline = result.IsOnline,
                                IsValidVersion = result.IsValidVersion,
                            };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Check doctor version error:{ex}");
            }

            return null;
        }
        /// <summary>
        /// 更新影像质量
        /// </summary>
        /// <param name="examId"></param>
        /// <param name="consultationStatus"></param>
        /// <param name="qualityType"></param>
        /// <returns></returns>
        public async Task<bool> UpdateReportQualtityState(string examId, ConsultationState consultationStatus, QualityType qualityType)
        {
            try
            {
                // The consultation state and the quality type are sent together in one request,
                // with examId used as the consultation record id.
                using (var request = MessagePool.GetMessage<UpdateConsultationRecordQualityStatusRequest>())
                {
                    request.ConsultationRecordId = examId;
                    request.ConsultationState = consultationStatus;
                    request.QualityType = qualityType;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }

                    // A reply other than CCR.OK, or no reply, returns false here inside the using
                    // block, so the request is still disposed.
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"UpdateReportQualtityState：{ex}");

                return false;
            }
           
        }
        
        /// <summary>
        /// 上传图片token
        /// </summary>
        /// <param name="consulationId"></param>
        /// <param name="imageToken"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public bool UploadConsultationImages(string consulationId, string imageToken,string userName)
        {
            try
            {
                // Blocks on Send. The image is sent as a single GraphicInfo entry attributed to
                // the signed-in account and the given user name, with one token used as both the
                // full token and the preview token.
                using (var request = MessagePool.GetMessage<AddImageAndVideoTokensRequest2>())
                {
                    request.ConsultationRecordId = consulationId;
                    request.GraphicInfos = new List<GraphicInfoClientMessage>
                    {
                        new GraphicInfoClientMessage
                        {
                            // Type 0 marks an image and type 1 a video, as in
                            // UploadConsulationVideos; FindAppointments maps the same GraphicType
                            // back into GraphicInfoClientInfo.
                            GraphicType = 0,
                            GraphicToken = imageToken,
                            PreviewGraphicToken = imageToken,
                            UserId = _accountId,
                            UserName = userName,
                        }
                    };
                    // Despite its name, token holds the reply message, and only a CCR.OK code
                    // counts as success.
                    var token = _clientLeaf.Send(request);
                    if (token != null)
                    {
                        if (ResultMessage.Convert(token) == CCR.OK)
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"UploadConsultationImages Error:{ex}");
            }

            return false;
        }
        /// <summary>
        /// 上传视频token
        /// </summary>
        /// <param name="consulationId"></param>
        /// <param name="info"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public bool UploadConsulationVideos(string consulationId, VideoTokenInfo info,string userName)
        {
            try
            {
                // Same request as UploadConsultationImages, but the entry has type 1 and carries
                // the video token and its separate preview token from info. A null info throws, is
                // caught and gives false.
                using (var request = MessagePool.GetMessage<AddImageAndVideoTokensRequest2>())
                {
                    request.ConsultationRecordId = consulationId;
                    request.GraphicInfos = new List<GraphicInfoClientMessage>
                    {
                        new GraphicInfoClientMessage
                        {
                            GraphicType = 1,
                            GraphicToken = info.VideoToken,
                            PreviewGraphicToken = info.PreviewToken,
                            UserId = _accountId,
                            UserName = userName,
                        }
                    };
                    var token = _clientLeaf.Send(request);
                    if (token != null)
                    {
                        if (ResultMessage.Convert(token) == CCR.OK)
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"UploadConsulationVideos Error:{ex}");
            }

            return false;
        }
        #region 回访

        /// <inheritdoc />
        public async Task<bool> SetNeedFollowUpVisit(string consultationRecordId, bool isNeed)
        {
            try
            {
                // The flag is sent as given. Any code other than CCR.OK, or no reply, returns
                // false without a log entry.
                using (var request = MessagePool.GetMessage<SetNeedFollowUpVisitClientRequest>())
                {
                    request.ConsultationRecordId = consultationRecordId;
                    request.IsNeed = isNeed;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Set need follow up visit error：{ex}");
            }

            return false;
        }

        /// <inheritdoc />
        public async Task<bool> SetFollowUpVisitStatus(string consultationRecordId, FollowUpVisitStatus followUpVisitStatus)
        {
            try
            {
                // The status has the same FollowUpVisitStatus type that FindAppointments takes as
                // a filter and maps back onto each record.
                using (var request = MessagePool.GetMessage<SetFollowUpVisitStatusClientRequest>())
                {
                    request.ConsultationRecordId = consultationRecordId;
                    request.FollowUpVisitStatus = followUpVisitStatus;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Set follow up visit error：{ex}");
            }

            return false;
        }

        /// <summary>
        /// The visit fields are sent without checks, so null or empty strings reach the server
        /// unchanged.
        /// </summary>
        public async Task<bool> AddFollowUpVisitInfo(string consultationRecordId, string patientName, string patientPhone, string generalCase, string clinicalSituation, string doctor, DateTime occurredTime)
        {
            try
            {
                using (var request = MessagePool.GetMessage<AddFollowUpVisitInfoClientRequest>())
                {
                    request.ConsultationRecordId = consultationRecordId;
                    request.PatientName = patientName;
                    request.PatientPhone = patientPhone;
                    request.GeneralCase = generalCase;
                    request.ClinicalSituation = clinicalSituation;
                    request.Doctor = doctor;
                    // The occurred time is sent in UTC. GetFollowUpVisitInfo converts the stored
                    // values back to local time when it reads them.
                    request.OccurredTime = occurredTime.ToUniversalTime();
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Set need follow up visit error：{ex}");
            }

            return false;
        }

        /// <inheritdoc />
        public async Task<bool> DeleteFollowUpVisitInfo(List<string> ids)
        {
            try
            {
                // The whole id list goes out in one request, so a single result code answers for
                // every id. An empty list is still sent.
                using (var request = MessagePool.GetMessage<DeleteFollowUpVisitInfoClientRequest>())
                {
                    request.Ids = ids;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Delete follow up visit info error：{ex}");
            }

            return false;
        }

        /// <inheritdoc />
        public async Task<List<FollowUpVisitClientMessage>> GetFollowUpVisitInfo(string consultationRecordId)
        {
            try
            {
                // Although the method is declared async, it uses the blocking Send with no await.
                // The whole call, including the wait for the reply, runs synchronously on the
                // caller's thread before the returned task completes.
                using (var request = MessagePool.GetMessage<GetFollowUpVisitInfoClientRequest>())
                {
                    request.ConsultationRecordId = consultationRecordId;
                    var msg = _clientLeaf.Send(request);
                    if (msg != null)
                    {
                        var datas = GetFollowUpVisitInfoClientResult.Convert(msg);
                        if (datas != null)
                        {
                            var result = new List<FollowUpVisitClientMessage>();
                            result = datas.FollowUpVisitClientMessageList;
                            // OccurredTime is converted to local time in place on the reply's own
                            // objects. The returned list is new but holds those same objects, and
                            // a null list throws and is caught.
                            foreach (var item in result)
                            {
                                item.OccurredTime = item.OccurredTime.ToLocalTime();
                            }
                            // Results are sorted newest first: visits at local 10:00 and 14:00 on
                            // the same day come back as 14:00 then 10:00. A null reply, a failed
                            // conversion or an exception returns null rather than an empty list.
                            return result.OrderByDescending(f => f.OccurredTime).ToList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get follow upvisit info error:{ex}");
            }

            return null;
        }

        /// <inheritdoc />
        public async Task<bool> UpdateFollowUpVisitInfo(string id, string generalCase, string clinicalSituation)
        {
            try
            {
                // Only the general-case and clinical-situation texts are sent, keyed by the visit
                // id; the request carries no patient, doctor or time fields.
                using (var request = MessagePool.GetMessage<UpdateFollowUpVisitInfoClientRequest>())
                {
                    request.Id = id;
                    request.GeneralCase = generalCase;
                    request.ClinicalSituation = clinicalSituation;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Delete follow up visit info error：{ex}");
            }

            return false;
        }

        #endregion 回访

        /// <summary>
        ///     获取远程会诊正在进行的会诊号
        /// </summary>
        /// <returns>会诊号</returns>
        public async Task<string> GetConsulationInfoByRoomIdRequest(string roomId)
        {
            // There is no try block, so exceptions reach the caller. A null or unconverted reply
            // gives an empty string, the same value CreateAppointmentAsync returns on failure.
            using (var request = MessagePool.GetMessage<GetConsulationInfoByRoomIdRequest>())
            {
                request.RoomId = roomId;
                var msg = await _clientLeaf.SendAsync(request);
                if (msg != null)
                {
                    var result = GetConsulationInfoByRoomIdResult.Convert(msg);
                    if (result != null)
                    {
                        return result.ConsulationRecordId;
                    }
                }
            }

            return string.Empty;
        }
        #region 评价
        /// <inheritdoc />
        public async Task<bool> AddConsultationEvaluate(string consultationRecordId, EvaluateGrade evaluateGrade, string feedback)
        {
            try
            {
                // The grade and feedback text go out in one request for the record, and only a
                // CCR.OK reply gives true.
                using (var request = MessagePool.GetMessage<AddConsultationEvaluateClientRequest>())
                {
                    request.ConsultationRecordId = consultationRecordId;
                    request.EvaluateGrade = evaluateGrade;
                    request.Feedback = feedback;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Add evaluation error：{ex}");
            }

            return false;
        }

        /// <inheritdoc />
        public async Task<bool> DeleteConsultationEvaluate(List<string> ids)
        {
            try
            {
                // As with DeleteFollowUpVisitInfo, all ids go in one request and a single result
                // code answers for all of them.
                using (var request = MessagePool.GetMessage<DeleteConsultationEvaluateClientRequest>())
                {
                    request.Ids = ids;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Delete evaluation error：{ex}");
            }

            return false;
        }

        /// <inheritdoc />
        public async Task<bool> UpdateConsultationEvaluate(string id, EvaluateGrade evaluateGrade, string feedback)
        {
            try
            {
                // The request is keyed by request.Id, the evaluation's own id, whereas
                // AddConsultationEvaluate is keyed by ConsultationRecordId.
                using (var request = MessagePool.GetMessage<UpdateConsultationEvaluateClientRequest>())
                {
                    request.Id = id;
                    request.EvaluateGrade = evaluateGrade;
                    request.Feedback = feedback;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        if (ResultMessage.Convert(msg) == CCR.OK)
                        {
                            return true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Update evaluation error：{ex}");
            }

            return false;
        }

        /// <inheritdoc />
        public async Task<List<ConsultationEvaluateClientMessage>> GetConsultationEvaluate(string id)
        {
            try
            {
                // Returns the reply's list directly. Null means no reply, a reply that does not
                // convert, or an exception, so callers must handle null as well as an empty list.
                using (var request = MessagePool.GetMessage<GetConsultationEvaluateClientRequest>())
                {
                    request.ConsultationRecordId = id;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        var datas = GetConsultationEvaluateClientResult.Convert(msg);
                        if (datas != null)
                        {
                            return datas.ConsultationEvaluateMessageList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get evaluation error：{ex}");
            }

            return null;
        }

        /// <inheritdoc />
        public async Task<List<ConsultationEvaluateClientMessage>> GetConsultationEvaluateByIds(List<string> ids)
        {
            try
            {
                // Batch form of GetConsultationEvaluate: one request carries all record ids, and
                // the single reply list is returned as is, with the same null-on-failure rule.
                using (var request = MessagePool.GetMessage<GetConsultationEvaluateByIdsClientRequest>())
                {
                    request.ConsultationRecordIds = ids;
                    var msg = await _clientLeaf.SendAsync(request);
                    if (msg != null)
                    {
                        var datas = GetConsultationEvaluateByIdsClientResult.Convert(msg);
                        if (datas != null)
                        {
                            return datas.ConsultationEvaluateMessageList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get evaluation by ids error：{ex}");
            }

            return null;
        }

        #endregion
    }
}
