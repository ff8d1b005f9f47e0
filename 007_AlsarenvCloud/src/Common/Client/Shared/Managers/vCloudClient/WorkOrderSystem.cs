/*
 * Wraps the work-order protocol for one client account: each public method fills a request message
 * from its arguments, sends it through the ClientLeaf stored by Initialize, and turns the reply
 * into domain objects or throws InvalidOperationException. Initialize has to run before any other
 * call, because every request method sends through _clientLeaf and CreateWorkOrderAsync stamps
 * _accountId onto new orders. GetWorkOrdersAsync turns the filter's start index and count into a
 * page request, then rebuilds each order with its terminal, organization, patient, packages, items
 * and histories. CreateWorkOrderAsync and UpdateWorkOrderAsync build the same patient and medical
 * history messages from their arguments.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.WorkOrder;
using Data = Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    /// <summary>
    /// Keeps no state besides the two fields set by Initialize, so calling Initialize again sends
    /// later requests through the new leaf and stamps the new account id.
    /// </summary>
    public class WorkOrderSystem : IWorkOrderSystem
    {
        /// <summary>
        /// Null until Initialize runs; every request method dereferences it, so calling one first
        /// raises NullReferenceException.
        /// </summary>
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Read only by CreateWorkOrderAsync, which sends it as the request's SourceId.
        /// </summary>
        private string _accountId;

        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;
            _accountId = accountId;
        }

        /// <summary>
        /// Returns one page of orders with appointment, birthday and last-update times converted to
        /// local time; a null filter throws ArgumentNullException, and a reply that Convert cannot
        /// turn into LoadWorkOrdersSuccess ends in InvalidOperationException.
        /// </summary>
        public async Task<WorkOrdersResult> GetWorkOrdersAsync(IWorkOrderFilter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("WorkOrderFilter");
            }
            WorkOrderFilterMessage filterMessage = MessagePool.GetMessage<WorkOrderFilterMessage>();
            filterMessage.StartDateTime = filter.StartTime;
            filterMessage.EndDateTime = filter.EndTime;
            filterMessage.PatientName = filter.PatientName;
            filterMessage.PatientId = filter.PatientIdentityCardId;
            filterMessage.SourceName = filter.SourceName;

            #region
            // A null filter collection stays null in the message instead of becoming an empty
            // list; each non-null one is copied into a new list.
            filterMessage.Sources = filter.WorkOrderSources?.ToList();
            filterMessage.States = filter.WorkOrderStates?.ToList();
            filterMessage.OrganizationIds = filter.OrganizationIds?.ToList();
            filterMessage.TerminalIds = filter.TerminalIds?.ToList();
            #endregion

            // StartIndex is an item offset and Count the page size; the server is asked by page
            // index, not by offset.
            int position = filter.StartIndex;
            int pageSize = filter.Count;
            // Rounds StartIndex / Count up: StartIndex 20 with Count 10 gives page 2, StartIndex
            // 25 gives 25 / 10 + 1 = 3, and StartIndex 0 gives 0. A Count of zero throws
            // DivideByZeroException here, before any request is sent.
            int pageIndex = position % pageSize == 0 ? position / pageSize : (position / pageSize) + 1;
            using (LoadWorkOrdersRequest request = MessagePool.GetMessage<LoadWorkOrdersRequest>())
            {
                request.Filter = filterMessage;
                request.PageIndex = pageIndex;
                request.PageSize = pageSize;
                Message response = await _clientLeaf.SendAsync(request, 10000);
                // Convert yields null for any other reply; control then leaves the using block and
                // reaches the throw at the end of the method.
                LoadWorkOrdersSuccess success = LoadWorkOrdersSuccess.Convert(response);
                if (success != null)
                {
                    List<Data.WorkOrder> workOrders = new List<Data.WorkOrder>();
                    IReadOnlyList<WorkOrderMessage> workOrderMsgs = success.WorkOrders;
                    foreach (WorkOrderMessage workOrderMsg in workOrderMsgs)
                    {
                        Data.WorkOrder workOrder = new Data.WorkOrder
                        {
                            Id = workOrderMsg.Id,
                            AppointmentTime = workOrderMsg.AppointmentTime.ToLocalTime(),
                            Number = workOrderMsg.Number,
                            Source = workOrderMsg.Source,
                            State = workOrderMsg.State
                        };
                        // Terminal, organization and patient are each optional: when one is
                        // missing, the matching properties of the order keep their defaults.
                        if (workOrderMsg.Terminal != null)
                        {
                            workOrder.TerminalId = workOrderMsg.Terminal.TerminalId;
                            // A non-empty Description wins; a null or empty one falls back to the
                            // terminal's Name. The organization, package and item descriptions
                            // below follow the same rule.
                            workOrder.TerminalDesc = string.IsNullOrEmpty(workOrderMsg.Terminal.Description) ?
                                                     workOrderMsg.Terminal.Name : workOrderMsg.Terminal.Description;
                        }
                        if (workOrderMsg.Organization != null)
                        {
                            workOrder.OrganizationId = workOrderMsg.Organization.OrganizationId;
                            workOrder.OrganizationDesc = string.IsNullOrEmpty(workOrderMsg.Organization.Description) ?
                                                         workOrderMsg.Organization.Name : workOrderMsg.Organization.Description;
                        }
                        if (workOrderMsg.Patient != null)
                        {
                            workOrder.IdentityCardId = workOrderMsg.Patient.PatientId;
                            workOrder.FirstName = workOrderMsg.Patient.FirstName;
                            workOrder.LastName = workOrderMsg.Patient.LastName;
                            // Birthday is assigned only when the message carries one, so an order
                            // without it keeps the default DateTime.
                            if (workOrderMsg.Patient.Birthday.HasValue)
                            {
                                workOrder.Birthday = workOrderMsg.Patient.Birthday.Value.ToLocalTime();
                            }
                            workOrder.GenderType = workOrderMsg.Patient.GenderType;
                        }
                        workOrder.DoctorId = workOrderMsg.DoctorId;

                        foreach (WorkOrderDiagPkgMessage packageMessage in workOrderMsg.DiagnosisPackages)
                        {
                            // The package takes its OrganizationId and WorkOrderId from the order
                            // built above, so OrganizationId keeps its default when the order had
                            // no organization message.
                            ExamPackage package = new ExamPackage
                            {
                                Description = string.IsNullOrEmpty(packageMessage.Description) ?
                                              packageMessage.Name : packageMessage.Description,
                                Id = packageMessage.Id,
                                OrganizationId = workOrder.OrganizationId,
                                WorkOrderId = workOrder.Id
                            };
                            // Each item is tagged with its parent package's id.
                            foreach (WorkOrderDiagItmMessage itemMessage in packageMessage.DiagnosisItems)
                            {
                                package.AddExamItem(new ExamItem
                                {
                                    Description = string.IsNullOrEmpty(itemMessage.Description) ?
                                                  itemMessage.Name : itemMessage.Description,
                                    Id = itemMessage.Id,
                                    PackageId = package.Id
                                });
                            }
                            workOrder.AddPackage(package);
                        }

                        // Each history becomes a MedicalHistory whose Description is the message's
                        // MedicalHistory text.
                        foreach (WorkOrderPatientMedicalHistoryMessage historyMessage in workOrderMsg.MedicalHistories)
                        {
                            workOrder.AddMedicalHistory(new MedicalHistory
                            {
                                Id = historyMessage.Id,
                                CreateTime = historyMessage.CreateTime,
                                Description = historyMessage.MedicalHistory
                            });
                        }

                        workOrders.Add(workOrder);
                    }

                    // The server's last-update time is converted to local time and returned with
                    // the list, which keeps the orders in reply order.
                    WorkOrdersResult workOrdersResult = new WorkOrdersResult(workOrders, success.LastUpdateDateTime.ToLocalTime());
                    return workOrdersResult;
                }
            }
            // Reached only when Convert returned null; an exception raised inside SendAsync
            // propagates from the await as itself instead.
            throw new InvalidOperationException("get work orders fail.");
        }

        /// <summary>
        /// Creates an order with source User for the current account and returns a WorkOrder
        /// carrying only the server-assigned Id, Number, AppointmentTime and CreateTime; every
        /// other property keeps its default.
        /// </summary>
        public async Task<Data.WorkOrder> CreateWorkOrderAsync(string organizationId, string terminalId,
                                                        string docterId, IEnumerable<string> packageIds,
                                                        DateTime appointmentTime, string identityCardId,
                                                        string firstName, string lastName,
                                                        GenderType genderType, DateTime birthday,
                                                        IEnumerable<MedicalHistory> medicalHistories)
        {
            WorkOrderPatientMessage patientMessage = MessagePool.GetMessage<WorkOrderPatientMessage>();
            patientMessage.PatientId = identityCardId;
            patientMessage.FirstName = firstName;
            patientMessage.LastName = lastName;
            patientMessage.GenderType = genderType;
            patientMessage.Birthday = birthday;
            List<WorkOrderPatientMedicalHistoryMessage> historyMessages = new List<WorkOrderPatientMedicalHistoryMessage>();
            // A null history list is sent as an empty list, while null package ids below stay
            // null.
            if (medicalHistories != null)
            {
                foreach (MedicalHistory history in medicalHistories)
                {
                    WorkOrderPatientMedicalHistoryMessage message = MessagePool.GetMessage<WorkOrderPatientMedicalHistoryMessage>();
                    message.Id = history.Id;
                    // Each history is tied to the patient by the identity card id passed to this
                    // method, not by any id on the MedicalHistory.
                    message.PatientId = identityCardId;
                    message.MedicalHistory = history.Description;
                    message.CreateTime = history.CreateTime;
                    historyMessages.Add(message);
                }
            }
            using (CreateWorkOrderRequest request = MessagePool.GetMessage<CreateWorkOrderRequest>())
            {
                request.OrganizationId = organizationId;
                request.TerminalId = terminalId;
                request.DoctorId = docterId;
                request.AppointmentTime = appointmentTime;
                request.DiagnosisPackageIds = packageIds?.ToList();
                request.Patient = patientMessage;
                // The order is recorded as user-created, with the account id from Initialize as
                // its source id.
                request.Source = WorkOrderSource.User;
                request.SourceId = _accountId;
                request.MedicalHistories = historyMessages;
                Message response = await _clientLeaf.SendAsync(request, 10000);
                CreateWorkOrderSuccess resultMsg = CreateWorkOrderSuccess.Convert(response);
                if (resultMsg != null)
                {
                    return new Data.WorkOrder
                    {
                        Id = resultMsg.WorkOrderId,
                        Number = resultMsg.Number,
                        AppointmentTime = resultMsg.AppointmentTime,
                        CreateTime = resultMsg.CreateTime
                    };
                }
            }
            // Thrown when Convert yields null; the exception text is fixed and carries no server
            // result code.
            throw new InvalidOperationException("CreateWorkOrder fail.");
        }

        /// <summary>
        /// Deletes by id; it completes normally only when the reply's result compares equal to
        /// CCR.OK and throws InvalidOperationException otherwise.
        /// </summary>
        public async Task DeleteWorkOrderAsync(string workOrderId)
        {
            using (RemoveWorkOrderRequest request = MessagePool.GetMessage<RemoveWorkOrderRequest>())
            {
                request.WorkOrderId = workOrderId;
                Message response = await _clientLeaf.SendAsync(request, 10000);
                ResultMessage resultMessage = ResultMessage.Convert(response);
                if (CCR.OK != resultMessage)
                {
                    throw new InvalidOperationException("DeleteWorkOrder");
                }
            }
        }

        /// <summary>
        /// Replaces an order's terminal, doctor, packages, appointment, patient and histories;
        /// unlike creation it sends no organization or source fields and returns nothing on
        /// success.
        /// </summary>
        public async Task UpdateWorkOrderAsync(string workOrderId, string terminalId, string docterId,
                                               IEnumerable<string> packageIds, DateTime appointmentTime,
                                               string identityCardId, string firstName, string lastName,
                                               GenderType genderType, DateTime birthday,
                                               IEnumerable<MedicalHistory> medicalHistories)
        {
            WorkOrderPatientMessage patientMessage = MessagePool.GetMessage<WorkOrderPatientMessage>();
            patientMessage.PatientId = identityCardId;
            patientMessage.FirstName = firstName;
            patientMessage.LastName = lastName;
            patientMessage.GenderType = genderType;
            patientMessage.Birthday = birthday;
            // Built exactly as in CreateWorkOrderAsync: a null history list becomes an empty one,
            // and each history carries the identity card id as PatientId.
            List<WorkOrderPatientMedicalHistoryMessage> historyMessages = new List<WorkOrderPatientMedicalHistoryMessage>();
            if (medicalHistories != null)
            {
                foreach (MedicalHistory history in medicalHistories)
                {
                    WorkOrderPatientMedicalHistoryMessage message = MessagePool.GetMessage<WorkOrderPatientMedicalHistoryMessage>();
                    message.Id = history.Id;
                    message.PatientId = identityCardId;
                    message.MedicalHistory = history.Description;
                    message.CreateTime = history.CreateTime;
                    historyMessages.Add(message);
                }
            }
            using (ModifyWorkOrderRequest request = MessagePool.GetMessage<ModifyWorkOrderRequest>())
            {
                request.Id = workOrderId;
                request.TerminalId = terminalId;
                request.DoctorId = docterId;
                request.AppointmentTime = appointmentTime;
                request.DiagnosisPackageIds = packageIds?.ToList();
                request.Patient = patientMessage;
                request.MedicalHistories = historyMessages;
                Message response = await _clientLeaf.SendAsync(request, 10000);
                ResultMessage resultMessage = ResultMessage.Convert(response);
                // These three result codes are checked first so each gets its own exception
                // message; any other reply falls through to the success check below.
                if (resultMessage == (ResultMessage)CCR.WorkOrderIsNotInReadyState)
                {
                    throw new InvalidOperationException("WorkOrderIsNotInReadyState");
                }
                else if (resultMessage == (ResultMessage)CCR.OutOfWorkOrderNumber)
                {
                    throw new InvalidOperationException("OutOfWorkOrderNumber");
                }
                else if (resultMessage == (ResultMessage)CCR.TerminalAlreadyDeleted)
                {
                    throw new InvalidOperationException("TerminalAlreadyDeleted");
                }
                // Success is judged by converting the same response again; a null here covers
                // every reply not matched by the three checks above.
                ModifyWorkOrderSuccess resultMsg = ModifyWorkOrderSuccess.Convert(response);
                if (resultMsg == null)
                {
                    throw new InvalidOperationException("UpdateWorkOrderFail");
                }
            }
        }

        /// <summary>
        /// Requests one organization's diagnosis packages with PageIndex and PageSize both zero and
        /// maps each to an ExamPackage holding its items.
        /// </summary>
        public async Task<IEnumerable<ExamPackage>> GetAvailableExamPackagesAsync(string organizationId)
        {
            using (LoadDiagnosisPackagesRequest request = MessagePool.GetMessage<LoadDiagnosisPackagesRequest>())
            {
                request.OrganizationId = organizationId;
                request.PageIndex = 0;
                request.PageSize = 0;
                Message response = await _clientLeaf.SendAsync(request, 10000);
                LoadDiagnosisPackagesSuccess success = LoadDiagnosisPackagesSuccess.Convert(response);
                if (success != null)
                {
                    List<ExamPackage> packages = new List<ExamPackage>();
                    IReadOnlyList<WorkOrderDiagPkgMessage> packageMsgs = success.DiagnosisPackages;
                    foreach (WorkOrderDiagPkgMessage packageMessage in packageMsgs)
                    {
                        // Here OrganizationId comes from each package message and no WorkOrderId
                        // is set.
                        ExamPackage package = new ExamPackage
                        {
                            Id = packageMessage.Id,
                            Description = string.IsNullOrEmpty(packageMessage.Description) ? packageMessage.Name : packageMessage.Description,
                            OrganizationId = packageMessage.OrganizationId
                        };
                        IReadOnlyList<WorkOrderDiagItmMessage> diagnosisItemMsgs = packageMessage.DiagnosisItems;
                        foreach (WorkOrderDiagItmMessage diagnosisItemMsg in diagnosisItemMsgs)
                        {
                            // Items built here get no PackageId, unlike those built in
                            // GetWorkOrdersAsync.
                            ExamItem examItem = new ExamItem
                            {
                                Id = diagnosisItemMsg.Id,
                                Description = string.IsNullOrEmpty(diagnosisItemMsg.Description) ? diagnosisItemMsg.Name : diagnosisItemMsg.Description
                            };
                            package.AddExamItem(examItem);
                        }
                        packages.Add(package);
                    }
                    return packages;
                }
                // Thrown inside the using block when Convert yields null, so the request is
                // disposed as the exception leaves.
                throw new InvalidOperationException("Get Diagnosis Package By Organization Id fail.");
            }
        }

        /// <summary>
        /// Maps the reply's DiagnosisDoctors list to LocalUserAddress values carrying id, name and
        /// full name, in reply order.
        /// </summary>
        public async Task<IEnumerable<LocalUserAddress>> GetAvailableDoctors(string organizationId)
        {
            using (GetUsersByOrganizationRequest request = MessagePool.GetMessage<GetUsersByOrganizationRequest>())
            {
                request.OrganizationId = organizationId;
                Message response = await _clientLeaf.SendAsync(request, 10000);
                GetUsersByOrganizationSuccess success = GetUsersByOrganizationSuccess.Convert(response);
                if (success != null)
                {
                    List<LocalUserAddress> doctors = new List<LocalUserAddress>();
                    IReadOnlyList<DiagnosisDoctorMessage> doctorsMsg = success.DiagnosisDoctors;
                    foreach (DiagnosisDoctorMessage doctorMsg in doctorsMsg)
                    {
                        LocalUserAddress doctor = new LocalUserAddress
                        {
                            Id = doctorMsg.Id,
                            Name = doctorMsg.Name,
                            FullName = doctorMsg.FullName
                        };
                        doctors.Add(doctor);
                    }
                    return doctors;
                }
                // Thrown when Convert yields null; as above, the request is disposed as it leaves
                // the using block.
                throw new InvalidOperationException("Get doctors by organization id fail.");
            }
        }

        /// <summary>
        /// Does nothing: the ClientLeaf passed to Initialize is neither disposed nor cleared here,
        /// so its lifetime stays with the code that supplied it.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Read-only pair returned by GetWorkOrdersAsync: the converted orders and the server's
    /// last-update time in local time.
    /// </summary>
    public class WorkOrdersResult
    {
        public IEnumerable<Data.WorkOrder> WorkOrders { get; }
        public DateTime LastUpdateDateTime { get; }

        public WorkOrdersResult(IEnumerable<Data.WorkOrder> workOrders, DateTime lastUpdateDateTime)
        {
            WorkOrders = workOrders;
            LastUpdateDateTime = lastUpdateDateTime;
        }
    }
}
