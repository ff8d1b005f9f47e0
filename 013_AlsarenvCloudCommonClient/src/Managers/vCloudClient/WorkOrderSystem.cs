/*
 * Client-side work order service that turns each call into a pooled request message, sends it
 * through a ClientLeaf, and converts the reply back into local data objects. Initialize must run
 * before any other method: every operation uses the stored leaf, and creation also stamps the
 * stored account id as the request's source id. Each operation sends with a timeout argument of
 * 10000 and converts the reply to its expected success or result type. A reply that does not match
 * raises InvalidOperationException. Listing rebuilds each work order with its terminal,
 * organization, patient, packages, items and medical histories, preferring descriptions over
 * names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.WorkOrder;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    // Inside the namespace block: the namespace Managers.WorkOrder would hide the type otherwise.
    using WorkOrder = Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder;

    public class WorkOrderSystem : IWorkOrderSystem
    {
        /// <summary>
        /// Null until Initialize runs; every send goes through it.
        /// </summary>
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Used only as the SourceId of created work orders.
        /// </summary>
        private string _accountId;

        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;
            _accountId = accountId;
        }

        /// <summary>
        /// Rejects a null filter with ArgumentNullException, then builds the filter message, works
        /// out a page index and maps each returned work order into a local WorkOrder.
        /// </summary>
        public async Task<WorkOrdersResult> GetWorkOrdersAsync(IWorkOrderFilter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("WorkOrderFilter");
            }
            var workOrderFilterMessage = MessagePool.GetMessage<WorkOrderFilterMessage>();
            workOrderFilterMessage.StartDateTime = filter.StartTime;
            workOrderFilterMessage.EndDateTime = filter.EndTime;
            workOrderFilterMessage.PatientName = filter.PatientName;
            workOrderFilterMessage.PatientId = filter.PatientIdentityCardId;
            workOrderFilterMessage.SourceName = filter.SourceName;
            // The null-conditional ToList keeps an absent collection null in the message, while a
            // present one is copied into a new list.
            workOrderFilterMessage.Sources = filter.WorkOrderSources?.ToList();
            workOrderFilterMessage.States = filter.WorkOrderStates?.ToList();
            workOrderFilterMessage.OrganizationIds = filter.OrganizationIds?.ToList();
            workOrderFilterMessage.TerminalIds = filter.TerminalIds?.ToList();

            var startIndex = filter.StartIndex;
            var count = filter.Count;
            // Converts the start index to a page index, rounding up when the start falls inside a
            // page: start 20 with count 10 gives page 2, and start 25 with count 10 gives 25 % 10
            // = 5, so 2 + 1 = page 3.
            var pagedCollectionRequest = (startIndex % count == 0) ? (startIndex / count) : ((startIndex / count) + 1);

            // The using block disposes the request on every exit path, including the throw from a
            // failed send.
            using (var request = MessagePool.GetMessage<LoadWorkOrdersRequest>())
            {
                request.Filter = workOrderFilterMessage;
                request.PageIndex = pagedCollectionRequest;
                request.PageSize = count;
                // Convert yields null when the reply is not a load success; that case skips the
                // mapping and reaches the exception after the block.
                var response = LoadWorkOrdersSuccess.Convert(await _clientLeaf.SendAsync(request, 10000));
                if (response != null)
                {
                    List<WorkOrder> workOrders = new List<WorkOrder>();
                    foreach (var workOrder in response.WorkOrders)
                    {
                        // Appointment times come back converted with ToLocalTime; a value whose
                        // Kind is Unspecified is treated as UTC by that call.
                        var workOrderdeviceWorklist = new WorkOrder
                        {
                            Id = workOrder.Id,
                            AppointmentTime = workOrder.AppointmentTime.ToLocalTime(),
                            Number = workOrder.Number,
                            Source = workOrder.Source,
                            State = workOrder.State
                        };
                        if (workOrder.Terminal != null)
                        {
                            workOrderdeviceWorklist.TerminalId = workOrder.Terminal.TerminalId;
                            // Prefers the description and falls back to the name when the
                            // description is null or empty; the organization, package and item
                            // mappings below use the same rule.
                            workOrderdeviceWorklist.TerminalDesc = string.IsNullOrEmpty(workOrder.Terminal.Description) ? workOrder.Terminal.Name : workOrder.Terminal.Description;
                        }

                        if (workOrder.Organization != null)
                        {
                            workOrderdeviceWorklist.OrganizationId = workOrder.Organization.OrganizationId;
                            workOrderdeviceWorklist.OrganizationDesc = string.IsNullOrEmpty(workOrder.Organization.Description) ? workOrder.Organization.Name : workOrder.Organization.Description;
                        }

                        if (workOrder.Patient != null)
                        {
                            workOrderdeviceWorklist.IdentityCardId = workOrder.Patient.PatientId;
                            workOrderdeviceWorklist.FirstName = workOrder.Patient.FirstName;
                            workOrderdeviceWorklist.LastName = workOrder.Patient.LastName;
                            // The birthday is set only when the server sends one; otherwise the
                            // local default stays.
                            if (workOrder.Patient.Birthday.HasValue)
                            {
                                workOrderdeviceWorklist.Birthday = workOrder.Patient.Birthday.Value.ToLocalTime();
                            }

                            workOrderdeviceWorklist.GenderType = workOrder.Patient.GenderType;
                        }

                        // Copied outside the patient check, so a work order with no patient still
                        // keeps its doctor.
                        workOrderdeviceWorklist.DoctorId = workOrder.DoctorId;
                        // DiagnosisPackages and MedicalHistories are iterated directly, so the
                        // reply must carry both lists, even if empty, for every work order.
                        foreach (var workOrderDiagPkgMessage in workOrder.DiagnosisPackages)
                        {
                            // Takes its organization and work order ids from the already-mapped
                            // work order, so a work order without an organization yields packages
                            // whose OrganizationId is whatever default the mapped work order
                            // holds.
                            var examPackage = new ExamPackage
                            {
                                Description = string.IsNullOrEmpty(workOrderDiagPkgMessage.Description) ? workOrderDiagPkgMessage.Name : workOrderDiagPkgMessage.Description,
                                Id = workOrderDiagPkgMessage.Id,
                                OrganizationId = workOrderdeviceWorklist.OrganizationId,
                                WorkOrderId = workOrderdeviceWorklist.Id
                            };
                            foreach (var workOrderDiagItmMessage in workOrderDiagPkgMessage.DiagnosisItems)
                            {
                                // Each item links back to its package through PackageId.
                                examPackage.AddExamItem(new ExamItem
                                {
                                    Description = string.IsNullOrEmpty(workOrderDiagItmMessage.Description) ? workOrderDiagItmMessage.Name : workOrderDiagItmMessage.Description,
                                    Id = workOrderDiagItmMessage.Id,
                                    PackageId = examPackage.Id
                                });
                            }
                            workOrderdeviceWorklist.AddPackage(examPackage);
                        }
                        foreach (var workOrderPatientMedicalHistoryMessage in workOrder.MedicalHistories)
                        {
                            // History creation times are copied as received, without the local
                            // time conversion that the appointment and birthday get.
                            workOrderdeviceWorklist.AddMedicalHistory(new MedicalHistory()
                            {
                                Id = workOrderPatientMedicalHistoryMessage.Id,
                                CreateTime = workOrderPatientMedicalHistoryMessage.CreateTime,
                                Description = workOrderPatientMedicalHistoryMessage.MedicalHistory
                            });
                        }
                        workOrders.Add(workOrderdeviceWorklist);
                    }
                    // The server's last update time is also converted to local time before being
                    // returned with the list.
                    return new WorkOrdersResult(workOrders, response.LastUpdateDateTime.ToLocalTime());
                }
            }
            // Reached only when the reply did not convert to a load success.
            throw new InvalidOperationException("get work orders fail.");
        }

        /// <summary>
        /// Builds a patient message and history messages, then sends a create request marked with
        /// the WorkList source and the initialized account id. On success it returns a WorkOrder
        /// that carries only the id, number, appointment time and creation time.
        /// </summary>
        public async Task<WorkOrder> CreateWorkOrderAsync(string organizationId, string terminalId, string docterId, IEnumerable<string> packageIds, DateTime appointmentTime, string identityCardId, string firstName, string lastName, GenderType genderType, DateTime birthday, IEnumerable<MedicalHistory> medicalHistories)
        {
            var workOrderPatientMessage = MessagePool.GetMessage<WorkOrderPatientMessage>();
            workOrderPatientMessage.PatientId = identityCardId;
            workOrderPatientMessage.FirstName = firstName;
            workOrderPatientMessage.LastName = lastName;
            workOrderPatientMessage.GenderType = genderType;
            workOrderPatientMessage.Birthday = birthday;
            var medicalHistoryMessages = new List<WorkOrderPatientMedicalHistoryMessage>();
            // A null history sequence is sent as an empty list, whereas null packageIds stays null
            // in the request.
            if (medicalHistories != null)
            {
                foreach (var medicalHistory in medicalHistories)
                {
                    var workOrderPatientMedicalHistoryMessage = MessagePool.GetMessage<WorkOrderPatientMedicalHistoryMessage>();
                    workOrderPatientMedicalHistoryMessage.Id = medicalHistory.Id;
                    // Every history is tied to the patient by the identity card id passed in, not
                    // by anything on the history object itself.
                    workOrderPatientMedicalHistoryMessage.PatientId = identityCardId;
                    workOrderPatientMedicalHistoryMessage.MedicalHistory = medicalHistory.Description;
                    workOrderPatientMedicalHistoryMessage.CreateTime = medicalHistory.CreateTime;
                    medicalHistoryMessages.Add(workOrderPatientMedicalHistoryMessage);
                }
            }
            using (var request = MessagePool.GetMessage<CreateWorkOrderRequest>())
            {
                request.OrganizationId = organizationId;
                request.TerminalId = terminalId;
                request.DoctorId = docterId;
                request.AppointmentTime = appointmentTime;
                request.DiagnosisPackageIds = packageIds?.ToList();
                request.Patient = workOrderPatientMessage;
                request.Source = WorkOrderSource.WorkList;
                request.SourceId = _accountId;
                request.MedicalHistories = medicalHistoryMessages;
                var response = CreateWorkOrderSuccess.Convert(await _clientLeaf.SendAsync(request, 10000));
                if (response != null)
                {
                    // The returned times are used exactly as the reply gives them, with no
                    // ToLocalTime conversion.
                    return new WorkOrder()
                    {
                        Id = response.WorkOrderId,
                        Number = response.Number,
                        AppointmentTime = response.AppointmentTime,
                        CreateTime = response.CreateTime
                    };
                }
            }
            throw new InvalidOperationException("CreateWorkOrder fail.");
        }

        /// <summary>
        /// Any result code other than CCR.OK throws, so callers cannot tell which failure occurred.
        /// </summary>
        public async Task DeleteWorkOrderAsync(string workOrderId)
        {
            using (var request = MessagePool.GetMessage<RemoveWorkOrderRequest>())
            {
                request.WorkOrderId = workOrderId;
                var response = ResultMessage.Convert(await _clientLeaf.SendAsync(request, 10000));
                if (CCR.OK != response)
                {
                    throw new InvalidOperationException("DeleteWorkOrder");
                }
            }
        }

        /// <summary>
        /// Sends the same patient and history data as creation, but keyed by work order id and
        /// without organization or source fields.
        /// </summary>
        public async Task UpdateWorkOrderAsync(string workOrderId, string terminalId, string docterId, IEnumerable<string> packageIds, DateTime appointmentTime, string identityCardId, string firstName, string lastName, GenderType genderType, DateTime birthday, IEnumerable<MedicalHistory> medicalHistories)
        {
            var workOrderPatientMessage = MessagePool.GetMessage<WorkOrderPatientMessage>();
            workOrderPatientMessage.PatientId = identityCardId;
            workOrderPatientMessage.FirstName = firstName;
            workOrderPatientMessage.LastName = lastName;
            workOrderPatientMessage.GenderType = genderType;
            workOrderPatientMessage.Birthday = birthday;
            var medicalHistoryMessages = new List<WorkOrderPatientMedicalHistoryMessage>();
            if (medicalHistories != null)
            {
                foreach (var medicalHistory in medicalHistories)
                {
                    var workOrderPatientMedicalHistoryMessage = MessagePool.GetMessage<WorkOrderPatientMedicalHistoryMessage>();
                    workOrderPatientMedicalHistoryMessage.Id = medicalHistory.Id;
                    workOrderPatientMedicalHistoryMessage.PatientId = identityCardId;
                    workOrderPatientMedicalHistoryMessage.MedicalHistory = medicalHistory.Description;
                    workOrderPatientMedicalHistoryMessage.CreateTime = medicalHistory.CreateTime;
                    medicalHistoryMessages.Add(workOrderPatientMedicalHistoryMessage);
                }
            }
            using (var request = MessagePool.GetMessage<ModifyWorkOrderRequest>())
            {
                request.Id = workOrderId;
                request.TerminalId = terminalId;
                request.DoctorId = docterId;
                request.AppointmentTime = appointmentTime;
                request.DiagnosisPackageIds = packageIds?.ToList();
                request.Patient = workOrderPatientMessage;
                request.MedicalHistories = medicalHistoryMessages;
                // The raw reply is kept so it can be converted twice: first as a result code, then
                // as a success message.
                var message = await _clientLeaf.SendAsync(request, 10000);
                var resultMessage = ResultMessage.Convert(message);
                // Each of three known refusal codes throws with the code's own name as the
                // message, so callers can tell these cases apart from a generic failure.
                if (resultMessage == CCR.WorkOrderIsNotInReadyState)
                {
                    throw new InvalidOperationException("WorkOrderIsNotInReadyState");
                }
                if (resultMessage == CCR.OutOfWorkOrderNumber)
                {
                    throw new InvalidOperationException("OutOfWorkOrderNumber");
                }
                if (resultMessage == CCR.TerminalAlreadyDeleted)
                {
                    throw new InvalidOperationException("TerminalAlreadyDeleted");
                }
                // Any other reply that is not a modify success, including other result codes, ends
                // in the generic UpdateWorkOrderFail exception.
                var response = ModifyWorkOrderSuccess.Convert(message);
                if (response == null)
                {
                    throw new InvalidOperationException("UpdateWorkOrderFail");
                }
            }
        }

        /// <summary>
        /// Loads the diagnosis packages of one organization, sending page index 0 and page size 0,
        /// and maps them into ExamPackage objects with their items.
        /// </summary>
        public async Task<IEnumerable<ExamPackage>> GetAvailableExamPackagesAsync(string organizationId)
        {
            using (var request = MessagePool.GetMessage<LoadDiagnosisPackagesRequest>())
            {
                request.OrganizationId = organizationId;
                request.PageIndex = 0;
                request.PageSize = 0;
                var response = LoadDiagnosisPackagesSuccess.Convert(await _clientLeaf.SendAsync(request, 10000));

                if (response != null)
                {
                    var examPackages = new List<ExamPackage>();
                    foreach (var diagnosisPackage in response.DiagnosisPackages)
                    {
                        var examPackage = new ExamPackage
                        {
                            Id = diagnosisPackage.Id,
                            Description = string.IsNullOrEmpty(diagnosisPackage.Description) ? diagnosisPackage.Name : diagnosisPackage.Description,
                            OrganizationId = diagnosisPackage.OrganizationId
                        };

                        // Unlike in the work order listing, items built here get no PackageId.
                        foreach (var diagnosisItem in diagnosisPackage.DiagnosisItems)
                        {
                            var examItem = new ExamItem
                            {
                                Id = diagnosisItem.Id,
                                Description = string.IsNullOrEmpty(diagnosisItem.Description) ? diagnosisItem.Name : diagnosisItem.Description,
                            };
                            examPackage.AddExamItem(examItem);
                        }

                        examPackages.Add(examPackage);
                    }

                    return examPackages;
                }
            }
            throw new InvalidOperationException("Get Diagnosis Package By Organization Id fail.");
        }

        /// <summary>
        /// Maps the organization's diagnosis doctors to LocalUserAddress, keeping the id, short
        /// name and full name.
        /// </summary>
        public async Task<IEnumerable<LocalUserAddress>> GetAvailableDoctors(string organizationId)
        {
            using (var request = MessagePool.GetMessage<GetUsersByOrganizationRequest>())
            {
                request.OrganizationId = organizationId;
                var response = GetUsersByOrganizationSuccess.Convert(await _clientLeaf.SendAsync(request, 10000));
                if (response != null)
                {
                    var doctors = new List<LocalUserAddress>();
                    foreach (var diagnosisDoctorMessage in response.DiagnosisDoctors)
                    {
                        var doctor = new LocalUserAddress
                        {
                            Id = diagnosisDoctorMessage.Id,
                            Name = diagnosisDoctorMessage.Name,
                            FullName = diagnosisDoctorMessage.FullName
                        };
                        doctors.Add(doctor);
                    }

                    return doctors;
                }
            }
            throw new InvalidOperationException("Get doctors by organization id fail.");
        }

        /// <summary>
        /// Releases nothing, and the leaf passed to Initialize is not disposed here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
