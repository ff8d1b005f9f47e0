/*
 * Client-side wrapper for a remote consultation service. Each public method fills one protocol
 * request, sends it over the ClientLeaf connection given to Initialize, converts the reply and
 * maps it to client data types. Initialize must run first: it stores the account id and connection
 * that every call reads, and it subscribes to incoming messages so pushed consultation images are
 * raised as PushImageReceived events. Dispose unsubscribes and clears both fields. Send and
 * conversion failures inside each request block are caught and logged, and the caller gets a
 * neutral value such as an empty string, an empty list, false, "PushFail" or null. Outgoing
 * timestamps are converted to UTC and reply timestamps to local time.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Alsaren.IUS.Common.Log;
    using Alsaren.IUS.Common.Network.Leaf;
    using Alsaren.IUS.Common.Transfer;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
    using Alsaren.vCloud.Protocol.Messages.Client;
    using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
    using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;
    using Alsaren.vCloud.Protocol.Messages.Common;

    /// <summary>
    /// The remote diagnosis.
    /// </summary>
    public class RemoteDiagnosis : IRemoteDiagnosis
    {
        /// <summary>
        /// 推送消息图片已到达.
        /// </summary>
        public event EventHandler<ConsultationRecordImage> PushImageReceived;

        /// <summary>
        /// Account id written into requests that identify the current user, such as the creator or
        /// user id. Initialize sets it and Dispose resets it to an empty string.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// Connection used for every request and the source of pushed messages. It is null before
        /// Initialize and after Dispose; then each request method hits a NullReferenceException
        /// inside its try block, logs it and returns its failure value.
        /// </summary>
        private ClientLeaf _clientLeaf;

        /// <summary>
        /// 初始化远程会诊模块.
        /// </summary>
        /// <param name="accountId">账户ID.</param>
        /// <param name="clientLeaf">客户端连接.</param>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            // Both fields are assigned before the subscription. A null clientLeaf therefore throws
            // at the next line, outside any try block, with the fields already set.
            this._accountId = accountId;
            this._clientLeaf = clientLeaf;
            // This subscription is what routes pushed images to PushImageReceived. Dispose removes
            // it again.
            this._clientLeaf.MessageArrived += this.OnMessageArrived;
        }

        /// <summary>
        /// Runs for every message the connection raises, on the thread that raises MessageArrived.
        /// PushImageReceived subscribers therefore run synchronously inside the connection's event.
        /// </summary>
        private void OnMessageArrived(object sender, MessageArrivedEventArgs e)
        {
            // Only messages that convert to a push-image notification go further. A null
            // conversion result means the message is ignored here.
            var msg = PushConsultationImageNotification.Convert(e.Message);
            if (msg != null)
            {
                var image = new ConsultationRecordImage(msg.ImageId, msg.ImageData, msg.ConsultationRecordId);
                // FileExtension is overwritten only when the push carries a non-empty type.
                // Otherwise the image keeps whatever the ConsultationRecordImage constructor gave
                // it.
                if (!string.IsNullOrEmpty(msg.ImageType))
                {
                    image.FileExtension = msg.ImageType;
                }

                // The null-conditional call skips raising when nobody subscribes. An exception
                // thrown by a subscriber is not caught here.
                this.PushImageReceived?.Invoke(this, image);
            }
        }

        #region CreateAppointment
        /// <summary>
        /// 创建远程会诊预约.
        /// </summary>
        /// <param name="record">预约记录.</param>
        /// <returns> 会诊记录Id. </returns>
        public async Task<string> CreateAppointmentAsync(ConsultationRecord record)
        {
            // Fills a create request from the record and returns the new record id from the reply.
            // An empty string means a null reply, a reply that did not convert, or a logged
            // exception. CentralHospital and TerminalInfo are dereferenced without null checks, so
            // a record missing either ends in the logged-exception path. ExpertInfo may be null
            // and then sends a null expert id.
            try
            {
                // The pooled request is disposed when the using block ends, including on the early
                // return and on exceptions.
                using (var request = MessagePool.GetMessage<CreateAppointmentRequest>())
                {
                    request.Name = record.PatientName;
                    request.Gender = record.PatientGenderType;
                    request.Age = record.PatientAge;
                    request.Id = record.PatientID;
                    request.ContactInfo = record.PatientContactInfo;
                    request.History = record.PatientPastHistory;
                    request.PrimaryDiagnosis = record.PatientDiagnosis;
                    request.HospitalId = record.CentralHospital.Id;
                    request.ExpertId = record.ExpertInfo?.Id;
                    // Dates go out as UTC. With DateTime.ToUniversalTime, a value of Unspecified
                    // kind is treated as local time. FindAppointments converts the stored times
                    // back with ToLocalTime.
                    request.AppointDate = record.AppointmentTime.ToUniversalTime();
                    request.InspectionItems = record.CheckPoint;
                    request.TerminalId = record.TerminalInfo.Id;
                    request.DeviceModel = record.DeviceModel;
                    request.Birthday = record.PatientBirthday.ToUniversalTime();
                    // The creator is the account from Initialize, not a field of the record.
                    request.CreatorId = this._accountId;

                    // Every request in this class passes the same 10000 argument to Send or
                    // SendAsync.
                    var result = await this._clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = AddConsultationResult.Convert(result);
                        if (resultMessage != null)
                        {
                            // The id is returned as the server gave it, so an empty id looks the
                            // same to the caller as a failure.
                            return resultMessage.Id;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Create Appointment error：{0}", ex));
            }

            return string.Empty;
        }
        #endregion

        #region GetHospitals
        /// <summary>
        /// 获取医院列表.
        /// </summary>
        /// <returns>医院列表.</returns>
        public async Task<IEnumerable<OrganizationInfo>> GetHospitalsAsync()
        {
            // The list is created before the try, so every failure still returns a non-null,
            // possibly empty list.
            var hospitals = new List<OrganizationInfo>();
            try
            {
                using (var request = MessagePool.GetMessage<GetHospitalsRequest>())
                {
                    request.UserId = this._accountId;
                    var result = await this._clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = GetHospitalsResult.Convert(result);

                        // A reply without a hospital list yields an empty result rather than an
                        // exception. Each hospital is copied as id and name only.
                        if (resultMessage != null && resultMessage.Hospitals != null)
                        {
                            foreach (var record in resultMessage.Hospitals)
                            {
                                hospitals.Add(new OrganizationInfo { Id = record.OrganizationId, OrganizationName = record.Name });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetHospitalsAsync error：{0}", ex));
            }

            return hospitals;
        }
        #endregion

        #region WithDrawConsultationRecord
        /// <summary>
        /// 撤销会诊.
        /// </summary>
        /// <param name="id">会诊Id.</param>
        /// <returns>是否成功撤销.</returns>
        public async Task<bool> WithDrawConsultationRecordAsync(string id)
        {
            // Withdrawal is a state update to Withdrawn, using the same request type as
            // UpdateRecordStateAysnc. The result is true only when the reply converts to CCR.OK;
            // any other code, a null reply or a logged exception gives false.
            try
            {
                using (var request = MessagePool.GetMessage<UpdateAppointmentStateRequest>())
                {
                    request.Id = id;
                    request.State = Protocol.Infrastructures.ConsultationState.Withdrawn;

                    var result = await this._clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("WithDraw Appointment error：{0}", ex));
            }

            return false;
        }
        #endregion

        #region FindAppointments
        /// <summary>
        /// 获取所有的会诊记录.
        /// </summary>
        /// <param name="startIndex">起始搜索数.</param>
        /// <param name="pageSize">搜索数.</param>
        /// <param name="filter">过滤器.</param>
        /// <returns> 会诊记录. </returns>
        public async Task<List<ConsultationRecord>> FindAppointments(int startIndex, int pageSize, IClientConsultationRecordFilter filter)
        {
            // Created outside the try so records mapped before a failure are still returned. If
            // one message has a null DoctorInfo or PatientInfo, the exception is logged and the
            // caller gets the records added so far.
            var list = new List<ConsultationRecord>();
            // Converts an item offset to a page index by rounding up. With pageSize 10, startIndex
            // 20 gives 20 % 10 == 0 and so page 2, while 25 gives 25 / 10 + 1 = 3. This line is
            // outside the try, so a pageSize of 0 throws DivideByZeroException to the caller
            // instead of being logged.
            var pageIndex = startIndex % pageSize == 0 ? startIndex / pageSize : (startIndex / pageSize) + 1;
            try
            {
                using (var request = MessagePool.GetMessage<FindAppointmentsRequest>())
                {
                    request.UserId = this._accountId;
                    request.PageIndex = pageIndex;
                    request.PageSize = pageSize;
                    // AppointmentsFilterMessage turns the client filter into its protocol form.
                    // The request carries the account from Initialize as UserId.
                    request.Filter = AppointmentsFilterMessage.ConvertToFilterMessage(filter);

                    var result = await this._clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = FindAppointmentsResult.Convert(result);
                        if (resultMessage != null)
                        {
                            // A null AppointmentsMessages collection throws inside the try and
                            // ends as an empty list.
                            foreach (var appointmentMessage in resultMessage.AppointmentsMessages)
                            {
                                // Doctor and patient info are read without null checks. Expert and
                                // terminal info may be null and then produce objects whose fields
                                // are all null.
                                var doctorInfo = appointmentMessage.DoctorInfo;
                                var expertInfo = appointmentMessage.ExpertInfo;
                                var terminalInfo = appointmentMessage.TerminalInfo;

                                // Appointment and creation times are converted to local with
                                // ToLocalTime. Primary and central hospitals are rebuilt as
                                // OrganizationInfo objects from flat name and id fields of the
                                // message.
                                list.Add(new ConsultationRecord
                                {
                                    Id = appointmentMessage.Id,
                                    PatientName = appointmentMessage.PatientInfo.Name,
                                    PatientGenderType = appointmentMessage.PatientInfo.GenderType,
                                    PatientAge = appointmentMessage.PatientInfo.Age,
                                    PatientID = appointmentMessage.PatientInfo.ID,
                                    PatientContactInfo = appointmentMessage.PatientInfo.ContactInfo,
                                    PatientBirthday = appointmentMessage.PatientInfo.Birthday,
                                    PatientPastHistory = appointmentMessage.PatientInfo.PastHistory,
                                    PatientDiagnosis = appointmentMessage.PatientInfo.Diagnosis,
                                    DoctorInfo = new vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation.DoctorInfo
                                    {
                                        Id = doctorInfo.Id,
                                        Name = doctorInfo.Name,
                                        FullName = doctorInfo.FullName
                                    },
                                    ExpertInfo = new vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation.DoctorInfo
                                    {
                                        Id = expertInfo?.Id,
                                        Name = expertInfo?.Name,
                                        FullName = expertInfo?.FullName
                                    },
                                    PrimaryHosptial = new OrganizationInfo { OrganizationName = appointmentMessage.PrimaryHospitalName, Id = appointmentMessage.PrimaryHospitalId },
                                    CentralHospital = new OrganizationInfo { OrganizationName = appointmentMessage.CentralHospitalName, Id = appointmentMessage.CentralHospitalId },
                                    TerminalInfo = new TerminalInfo { Id = terminalInfo?.Id, Name = terminalInfo?.Name, Model = terminalInfo?.Model },
                                    AppointmentTime = appointmentMessage.AppointmentTime.ToLocalTime(),
                                    CheckPoint = appointmentMessage.CheckPoint,
                                    State = appointmentMessage.State,
                                    QueuingNumber = appointmentMessage.QueuingNumber,
                                    ConsultationNumber = appointmentMessage.ConsultationNumber,
                                    CreateTime = appointmentMessage.CreateTime.ToLocalTime(),
                                    DeviceModel = appointmentMessage.DeviceModel,
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Find Appointments error：{0}", ex));
            }

            return list;
        }
        #endregion

        /// <summary>
        /// 获取所有医生.
        /// </summary>
        /// <returns>医生列表.</returns>
        public async Task<List<Interfaces.Data.RemoteConsultation.DoctorInfo>> FindDoctors()
        {
            // Requests the doctors for the current account and keeps only id, name and full name.
            // On failure it returns the list as filled so far.
            var list = new List<Interfaces.Data.RemoteConsultation.DoctorInfo>();
            try
            {
                using (var request = MessagePool.GetMessage<FindDoctorsByAdminIdRequest>())
                {
                    request.UserId = this._accountId;

                    var result = await this._clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = FindDoctorsByAdminIdResult.Convert(result);
                        if (resultMessage != null)
                        {
                            // A null Doctors collection throws, is logged and leaves an empty
                            // list.
                            foreach (var doctorInfo in resultMessage.Doctors)
                            {
                                list.Add(new Interfaces.Data.RemoteConsultation.DoctorInfo
                                {
                                    Id = doctorInfo.Id,
                                    Name = doctorInfo.Name,
                                    FullName = doctorInfo.FullName,
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Find Appointments error：{0}", ex));
            }

            return list;
        }

        #region FindExportedConsultations
        /// <summary>
        /// 获取所有的会诊记录.
        /// </summary>
        /// <param name="doctorId">医生Id.</param>
        /// <param name="startTime">开始时间.</param>
        /// <param name="endTime">结束时间.</param>
        /// <returns> 会诊记录. </returns>
        public async Task<List<ConsultationRecord>> FindExportedConsultations(string doctorId, DateTime startTime, DateTime endTime)
        {
            // Unlike FindAppointments, the user id sent is the doctorId argument rather than the
            // stored account. The time window is sent as UTC and there is no paging.
            var list = new List<ConsultationRecord>();
            try
            {
                using (var request = MessagePool.GetMessage<FindExportedConsultationsRequest>())
                {
                    request.UserId = doctorId;
                    request.StartTime = startTime.ToUniversalTime();
                    request.EndTime = endTime.ToUniversalTime();

                    var result = await this._clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        // The reply is parsed with FindAppointmentsResult, the same result type
                        // FindAppointments uses.
                        var resultMessage = FindAppointmentsResult.Convert(result);
                        if (resultMessage != null)
                        {
                            foreach (var appointmentMessage in resultMessage.AppointmentsMessages)
                            {
                                var doctorInfo = appointmentMessage.DoctorInfo;
                                var expertInfo = appointmentMessage.ExpertInfo;
                                var terminalInfo = appointmentMessage.TerminalInfo;

                                // Uses the same mapping as FindAppointments, except that
                                // QueuingNumber and ConsultationNumber are not set, so they keep
                                // the ConsultationRecord defaults.
                                list.Add(new ConsultationRecord
                                {
                                    Id = appointmentMessage.Id,
                                    PatientName = appointmentMessage.PatientInfo.Name,
                                    PatientGenderType = appointmentMessage.PatientInfo.GenderType,
                                    PatientAge = appointmentMessage.PatientInfo.Age,
                                    PatientBirthday = appointmentMessage.PatientInfo.Birthday,
                                    PatientID = appointmentMessage.PatientInfo.ID,
                                    PatientContactInfo = appointmentMessage.PatientInfo.ContactInfo,
                                    PatientPastHistory = appointmentMessage.PatientInfo.PastHistory,
                                    PatientDiagnosis = appointmentMessage.PatientInfo.Diagnosis,
                                    DoctorInfo = new vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation.DoctorInfo
                                    {
                                        Id = doctorInfo.Id,
                                        Name = doctorInfo.Name,
                                        FullName = doctorInfo.FullName
                                    },
                                    ExpertInfo = new vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation.DoctorInfo
                                    {
                                        Id = expertInfo?.Id,
                                        Name = expertInfo?.Name,
                                        FullName = expertInfo?.FullName
                                    },
                                    PrimaryHosptial = new OrganizationInfo { OrganizationName = appointmentMessage.PrimaryHospitalName, Id = appointmentMessage.PrimaryHospitalId },
                                    CentralHospital = new OrganizationInfo { OrganizationName = appointmentMessage.CentralHospitalName, Id = appointmentMessage.CentralHospitalId },
                                    AppointmentTime = appointmentMessage.AppointmentTime.ToLocalTime(),
                                    CheckPoint = appointmentMessage.CheckPoint,
                                    State = appointmentMessage.State,
                                    CreateTime = appointmentMessage.CreateTime.ToLocalTime(),
                                    DeviceModel = appointmentMessage.DeviceModel,
                                    TerminalInfo = new TerminalInfo { Id = terminalInfo?.Id, Name = terminalInfo?.Name, Model = terminalInfo?.Model },
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Find Appointments error：{0}", ex));
            }

            return list;
        }
        #endregion

        /// <summary>
        /// Dispose.
        /// 释放代码.
        /// </summary>
        public void Dispose()
        {
            // The null check lets Dispose run before Initialize, or twice, without error. Only the
            // connection currently stored is unsubscribed.
            if (this._clientLeaf != null)
            {
                this._clientLeaf.MessageArrived -= this.OnMessageArrived;
            }

            this._accountId = string.Empty;
            // After this, request methods fail inside their try blocks and return failure values
            // until Initialize runs again.
            this._clientLeaf = null;
        }

        public async Task<IEnumerable<UserProfile>> GetExpertsAsync(string hospitalId)
        {
            // Queries the experts of one hospital and wraps each as a UserProfile built from its
            // name and id, with string.Empty as the middle constructor argument.
            var experts = new List<UserProfile>();
            try
            {
                using (var request = MessagePool.GetMessage<FindExpertsRequest>())
                {
                    request.HospitalId = hospitalId;
                    var result = await this._clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = FindExpertsResult.Convert(result);

                        // resultMessage?.Experts covers both a failed conversion and a missing
                        // list; either gives an empty collection.
                        if (resultMessage?.Experts != null)
                        {
                            foreach (var expert in resultMessage.Experts)
                            {
                                experts.Add(new UserProfile(expert.Name, string.Empty, expert.Id));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Create Appointment error：{0}", ex));
            }

            return experts;
        }

        public async Task<bool> UpdateRecordStateAysnc(string recordId, Protocol.Infrastructures.ConsultationState consultationState)
        {
            // Sets any ConsultationState on a record. The result is true only for CCR.OK; a null
            // reply, another code or a logged exception gives false.
            try
            {
                using (var request = MessagePool.GetMessage<UpdateAppointmentStateRequest>())
                {
                    request.Id = recordId;
                    request.State = consultationState;

                    var result = await this._clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Update consultation state error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Blocking counterpart of UpdateRecordStateAysnc: it calls Send instead of SendAsync, so
        /// the calling thread waits for the reply. It has the same request and the same result
        /// rules.
        /// </summary>
        public bool UpdateRecordState(string recordId, Protocol.Infrastructures.ConsultationState consultationState)
        {
            try
            {
                using (var request = MessagePool.GetMessage<UpdateAppointmentStateRequest>())
                {
                    request.Id = recordId;
                    request.State = consultationState;

                    var result = this._clientLeaf.Send(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Update consultation state error：{0}", ex));
            }

            return false;
        }

        public async Task<bool> ArrangeConsultationAsync(string id, DateTime arrangeDt, string expertId)
        {
            // Sends the record id, the arranged date converted to UTC and the expert id. The
            // result is true only when the reply converts to CCR.OK.
            try
            {
                var request = new ArrangeAppointmentRequest()
                {
                    Id = id,
                    AppointDate = arrangeDt.ToUniversalTime(),
                    ExpertId = expertId
                };

                var result = await this._clientLeaf.SendAsync(request, 10000);
                if (result != null)
                {
                    var resultMessage = ResultMessage.Convert(result);
                    if (resultMessage == CCR.OK)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Finished Appointment error：{0}", ex));
            }

            return false;
        }

        public async Task<bool> DeleteConsultationRecordAsync(string id)
        {
            try
            {
                // Deletes by record id alone. The reply is judged as in the other state-changing
                // calls: only CCR.OK gives true.
                using (var request = MessagePool.GetMessage<DeleteAppointmentRequest>())
                {
                    request.Id = id;

                    var result = await this._clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("WithDraw Appointment error：{0}", ex));
            }

            return false;
        }

        public async Task<bool> UpdateAppointmentAsync(string id, ConsultationRecord record)
        {
            // The record to update is identified by the id argument; record.Id is not read. Other
            // fields mirror CreateAppointmentAsync, except that PatientID goes to PatientId and no
            // creator is sent. CentralHospital and TerminalInfo must be non-null, or the call ends
            // logged and returns false.
            try
            {
                using (var request = MessagePool.GetMessage<UpdateAppointmentRequest>())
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
                    request.HospitalId = record.CentralHospital.Id;
                    request.ExpertId = record.ExpertInfo?.Id;
                    request.AppointDate = record.AppointmentTime.ToUniversalTime();
                    request.InspectionItems = record.CheckPoint;
                    request.DeviceModel = record.DeviceModel;
                    request.TerminalId = record.TerminalInfo.Id;

                    var result = await this._clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("WithDraw Appointment error：{0}", ex));
            }

            return false;
        }

        public async Task<bool> FinishConsultationRecordAsync(string consultationRecordId)
        {
            try
            {
                // Sends the stored account id together with the record id. The result is true only
                // for CCR.OK.
                using (var request = MessagePool.GetMessage<FinishConsultationRequest>())
                {
                    request.UserId = this._accountId;
                    request.ConsultationRecordId = consultationRecordId;

                    var result = await this._clientLeaf.SendAsync(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Finish consultation record error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Synchronous twin of FinishConsultationRecordAsync. It blocks on Send and returns true
        /// only for CCR.OK.
        /// </summary>
        public bool FinishConsultationRecord(string consultationRecordId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<FinishConsultationRequest>())
                {
                    request.UserId = this._accountId;
                    request.ConsultationRecordId = consultationRecordId;

                    var result = this._clientLeaf.Send(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Finish consultatin record error：{0}", ex));
            }

            return false;
        }

        /// <summary>
        /// Returns a status string rather than a bool. CCR.OK maps to "PushSuccess" and
        /// CCR.ReportEditorOffLine to "RecipientOffline". CCR.PushImageFail, any other code, a null
        /// reply or a logged exception all map to "PushFail".
        /// </summary>
        public async Task<string> SendConsultationImageAsync(string consultationRecordId, byte[] imageData, string imageId, string imageType, string reportEditorId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<SendConsultationImageRequest>())
                {
                    request.ConsultationRecordId = consultationRecordId;
                    request.ImageId = imageId;
                    request.ImageType = imageType;
                    request.ImageData = imageData;
                    // The report editor id is the party whose offline state the
                    // ReportEditorOffLine code below reports as "RecipientOffline".
                    request.ReportEditorId = reportEditorId;

                    var result = this._clientLeaf.Send(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = ResultMessage.Convert(result);
                        if (resultMessage == CCR.OK)
                        {
                            return "PushSuccess";
                        }
                        else if (resultMessage == CCR.ReportEditorOffLine)
                        {
                            return "RecipientOffline";
                        }
                        else if (resultMessage == CCR.PushImageFail)
                        {
                            return "PushFail";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Send ConsultationImage async error：{0}", ex));
            }

            return "PushFail";
        }

        /// <summary>
        /// Sends the same request as SendConsultationImageAsync but discards the reply. The caller
        /// cannot tell a success, an offline recipient or a failed push apart; only exceptions are
        /// logged.
        /// </summary>
        public void SendConsultationImage(string consultationRecordId, byte[] imageData, string imageId, string imageType, string reportEditorId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<SendConsultationImageRequest>())
                {
                    request.ConsultationRecordId = consultationRecordId;
                    request.ImageId = imageId;
                    request.ImageType = imageType;
                    request.ImageData = imageData;
                    request.ReportEditorId = reportEditorId;

                    this._clientLeaf.Send(request, 10000);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Send ConsultationImage error：{0}", ex));
            }
        }

        /// <summary>
        /// 检查医生版本.
        /// </summary>
        /// <param name="doctorId">医生Id.</param>
        /// <returns>版本信息.</returns>
        public DoctorVersionInfo CheckDoctorVersion(string doctorId)
        {
            // Returns null, not a DoctorVersionInfo with false flags, when the reply is missing,
            // does not convert or an exception is logged. Callers must check for null before
            // reading IsOnline or IsValidVersion.
            try
            {
                using (var request = MessagePool.GetMessage<CheckDoctorVersionRequest>())
                {
                    request.DoctorId = doctorId;

                    var result = this._clientLeaf.Send(request, 10000);
                    if (result != null)
                    {
                        var resultMessage = CheckDoctorVersionResult.Convert(result);
                        if (resultMessage != null)
                        {
                            return new DoctorVersionInfo
                            {
                                IsOnline = resultMessage.IsOnline,
                                IsValidVersion = resultMessage.IsValidVersion
                            };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Check doctor version error:{0}", ex));
            }

            return null;
        }
    }
}
