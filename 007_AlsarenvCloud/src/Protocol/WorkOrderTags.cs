/*
 * Holds the message tags used by work-order messages as static properties, each pairing a
 * WorkOrderTagId with the TransferType its value is sent as. The properties are assigned only
 * inside InitializeTags, so it must run before any message reads or writes one of these tags.
 * Until then each property holds its default value. Message code uses the tags as keys. Dictionary
 * tags name whole messages or nested records, List tags name collections, and the remaining tags
 * name single String, Integer, DateTime, Bool or Binary fields.
 */
using Alsaren.IUS.Common.Transfer;
using IFaceTransfer = Alsaren.IUS.Common.Transfer;


namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Made only of static members, so one set of tag objects is shared by every user of this class
    /// in the assembly.
    /// </summary>
    internal class WorkOrderTags
    {
        /// <summary>
        /// Becomes true only at the end of InitializeTags; once set, later calls assign nothing, so
        /// the tag objects are created once.
        /// </summary>
        private static bool _initialized;

        /// <summary>
        /// Every property here has a public getter and a private setter, so only InitializeTags can
        /// assign it; PageIndex is given the Integer transfer type there.
        /// </summary>
        public static MessageTag PageIndex
        {
            get;
            private set;
        }

        /// <summary>
        /// Integer tag, the same transfer type as PageIndex and TotalCount, so all three carry
        /// plain int values.
        /// </summary>
        public static MessageTag PageSize
        {
            get;
            private set;
        }

        /// <summary>
        /// String tag; its property is spelled Keyword, and that exact name is what message code
        /// must reference.
        /// </summary>
        public static MessageTag Keyword
        {
            get;
            private set;
        }

        /// <summary>
        /// Integer tag; an element written under it must hold an integer value to match the
        /// declared transfer type.
        /// </summary>
        public static MessageTag TotalCount
        {
            get;
            private set;
        }

        /// <summary>
        /// LoadAll is the only tag in this class given the Bool transfer type.
        /// </summary>
        public static MessageTag LoadAll
        {
            get;
            private set;
        }

        /// <summary>
        /// DateTime tag, as are CreateTime, Birthday, ExpireDate, AppointmentTime, StartTime,
        /// EndTime and CurrentServerDateTime.
        /// </summary>
        public static MessageTag LastUpdateDateTime
        {
            get;
            private set;
        }

        public static MessageTag CreateTime
        {
            get;
            private set;
        }


        /// <summary>
        /// String tag; patient identifiers travel as text rather than as numbers.
        /// </summary>
        public static MessageTag PatientId
        {
            get;
            private set;
        }

        public static MessageTag FirstName
        {
            get;
            private set;
        }

        public static MessageTag LastName
        {
            get;
            private set;
        }

        public static MessageTag Birthday
        {
            get;
            private set;
        }

        /// <summary>
        /// GenderType is sent as an Integer, so a gender value goes over the wire as its numeric
        /// form.
        /// </summary>
        public static MessageTag GenderType
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, so its element holds further tagged elements rather than one scalar
        /// value.
        /// </summary>
        public static MessageTag WorkOrderPatient
        {
            get;
            private set;
        }

        public static MessageTag Nationality
        {
            get;
            private set;
        }

        public static MessageTag Address
        {
            get;
            private set;
        }

        public static MessageTag ExpireDate
        {
            get;
            private set;
        }

        /// <summary>
        /// PatientImage is the only Binary tag in this class; PatientImagePath is a separate String
        /// tag.
        /// </summary>
        public static MessageTag PatientImage
        {
            get;
            private set;
        }

        public static MessageTag PatientImagePath
        {
            get;
            private set;
        }

        /// <summary>
        /// String tag, separate from the FirstName and LastName String tags above.
        /// </summary>
        public static MessageTag PatientName
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, as is its GetDiagnosisPackagesSuccess counterpart; both hold nested
        /// elements.
        /// </summary>
        public static MessageTag GetDiagnosisPackages
        {
            get;
            private set;
        }

        /// <summary>
        /// List tag whose entries pair naturally with the single OrganizationId String tag below.
        /// </summary>
        public static MessageTag OrganizationIds
        {
            get;
            private set;
        }

        public static MessageTag OrganizationId
        {
            get;
            private set;
        }

        public static MessageTag GetDiagnosisPackagesSuccess
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, while DiagnosisItemId, DiagnosisItemName and DiagnosisItemDescription
        /// are String tags and DiagnosisItems is a List tag.
        /// </summary>
        public static MessageTag DiagnosisItem
        {
            get;
            private set;
        }

        public static MessageTag DiagnosisItemId
        {
            get;
            private set;
        }

        public static MessageTag DiagnosisItemName
        {
            get;
            private set;
        }

        public static MessageTag DiagnosisItemDescription
        {
            get;
            private set;
        }

        public static MessageTag DiagnosisItems
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, following the same pattern as DiagnosisItem: its Id, Name and
        /// Description tags are String, and DiagnosisPackages is List.
        /// </summary>
        public static MessageTag DiagnosisPackage
        {
            get;
            private set;
        }

        public static MessageTag DiagnosisPackageId
        {
            get;
            private set;
        }

        public static MessageTag DiagnosisPackageName
        {
            get;
            private set;
        }

        public static MessageTag DiagnosisPackageDescription
        {
            get;
            private set;
        }

        public static MessageTag DiagnosisPackages
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, as is GetDiagnosisDoctorsSuccess below.
        /// </summary>
        public static MessageTag GetDiagnosisDoctors
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag; DiagnosisDoctorId and DiagnosisDoctorName are String tags, and
        /// DiagnosisDoctors is a List tag.
        /// </summary>
        public static MessageTag DiagnosisDoctor
        {
            get;
            private set;
        }

        public static MessageTag DiagnosisDoctorId
        {
            get;
            private set;
        }

        public static MessageTag DiagnosisDoctorName
        {
            get;
            private set;
        }

        public static MessageTag GetDiagnosisDoctorsSuccess
        {
            get;
            private set;
        }

        public static MessageTag DiagnosisDoctors
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, as is CreateWorkOrderSuccess below.
        /// </summary>
        public static MessageTag CreateWorkOrder
        {
            get;
            private set;
        }

        public static MessageTag CreateWorkOrderSuccess
        {
            get;
            private set;
        }

        /// <summary>
        /// List tag, unlike the single String DiagnosisPackageId tag.
        /// </summary>
        public static MessageTag DiagnosisPackageIds
        {
            get;
            private set;
        }

        public static MessageTag AppointmentTime
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Dictionary tag, paired by name with LoadWorkOrdersSuccess, which is also a Dictionary
        /// tag.
        /// </summary>
        public static MessageTag LoadWorkOrders
        {
            get;
            private set;
        }

        public static MessageTag LoadWorkOrdersSuccess
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, so the filter is sent as a nested set of tagged elements rather than as
        /// a single value.
        /// </summary>
        public static MessageTag WorkOrderFilter
        {
            get;
            private set;
        }

        /// <summary>
        /// DateTime tag, as is EndTime below.
        /// </summary>
        public static MessageTag StartTime
        {
            get;
            private set;
        }

        public static MessageTag EndTime
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, while WorkOrders, its plural, is a List tag.
        /// </summary>
        public static MessageTag WorkOrder
        {
            get;
            private set;
        }

        /// <summary>
        /// String tag; the work-order id is text, while WorkOrderNumber is a separate Integer tag.
        /// </summary>
        public static MessageTag WorkOrderId
        {
            get;
            private set;
        }

        public static MessageTag WorkOrderDesc
        {
            get;
            private set;
        }

        /// <summary>
        /// Integer tag, the same transfer type as MaxWorkOrderNumber.
        /// </summary>
        public static MessageTag WorkOrderNumber
        {
            get;
            private set;
        }

        public static MessageTag WorkOrderSourceName
        {
            get;
            private set;
        }

        /// <summary>
        /// Integer tag; WorkOrderStates, its plural, is a List tag.
        /// </summary>
        public static MessageTag WorkOrderState
        {
            get;
            private set;
        }

        public static MessageTag WorkOrders
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag; no tag named RefreshWorkOrderStateSuccess is declared in this class.
        /// </summary>
        public static MessageTag RefreshWorkOrderState
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, as is LoadWorkOrderSuccess below.
        /// </summary>
        public static MessageTag LoadWorkOrder
        {
            get;
            private set;
        }

        public static MessageTag LoadWorkOrderSuccess
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag; its name has no Success counterpart here, while GetWorkOrderIdSuccess
        /// below is also a Dictionary tag.
        /// </summary>
        public static MessageTag AddOrGetWorkOrderByPatientId
        {
            get;
            private set;
        }

        public static MessageTag GetWorkOrderIdSuccess
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, while the PatientMedicalHistory tag below is a String tag.
        /// </summary>
        public static MessageTag CreateMedicalHistoryRecord
        {
            get;
            private set;
        }

        public static MessageTag PatientMedicalHistory
        {
            get;
            private set;
        }

        public static MessageTag CreateMedicalHistoryRecordSuccess
        {
            get;
            private set;
        }

        /// <summary>
        /// String tag, the same transfer type as WorkOrderId and PatientId.
        /// </summary>
        public static MessageTag MedicalRecordId
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, as is GetPatientMedicalRecordsSuccess below.
        /// </summary>
        public static MessageTag GetPatientMedicalRecords
        {
            get;
            private set;
        }

        public static MessageTag GetPatientMedicalRecordsSuccess
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag; MedicalRecords, its plural, is a List tag.
        /// </summary>
        public static MessageTag MedicalRecord
        {
            get;
            private set;
        }

        public static MessageTag MedicalRecords
        {
            get;
            private set;
        }

        /// <summary>
        /// Integer tag; WorkOrderSources, its plural, is a List tag.
        /// </summary>
        public static MessageTag WorkOrderSource
        {
            get;
            private set;
        }

        public static MessageTag WorkOrderStates
        {
            get;
            private set;
        }

        public static MessageTag WorkOrderSources
        {
            get;
            private set;
        }

        /// <summary>
        /// List tag, while the single TerminalId below is a String tag.
        /// </summary>
        public static MessageTag TerminalIds
        {
            get;
            private set;
        }


        public static MessageTag TerminalId
        {
            get;
            private set;
        }

        /// <summary>
        /// String tag, as is SourceName below; both are distinct from the WorkOrderSourceName
        /// String tag.
        /// </summary>
        public static MessageTag SourceId
        {
            get;
            private set;
        }

        public static MessageTag SourceName
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, as is GetUsersByOrganizationSuccess below.
        /// </summary>
        public static MessageTag GetUsersByOrganization
        {
            get;
            private set;
        }

        public static MessageTag GetUsersByOrganizationSuccess
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, paired by name with RemoveWorkOrderResult, which uses Result rather than
        /// Success.
        /// </summary>
        public static MessageTag RemoveWorkOrder
        {
            get;
            private set;
        }

        public static MessageTag RemoveWorkOrderResult
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag; GetAppointmentTimesSuccess is Dictionary too, while AppointmentTimes is
        /// a List tag.
        /// </summary>
        public static MessageTag GetAppointmentTimes
        {
            get;
            private set;
        }

        public static MessageTag GetAppointmentTimesSuccess
        {
            get;
            private set;
        }

        public static MessageTag AppointmentTimes
        {
            get;
            private set;
        }

        /// <summary>
        /// DateTime tag, so the value is sent as a date and time rather than as text.
        /// </summary>
        public static MessageTag CurrentServerDateTime
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, as is GetOrganizationExtendedInfoSuccess below.
        /// </summary>
        public static MessageTag GetOrganizationExtendedInfo
        {
            get;
            private set;
        }

        public static MessageTag GetOrganizationExtendedInfoSuccess
        {
            get;
            private set;
        }

        /// <summary>
        /// Integer tag, the same transfer type as WorkOrderNumber.
        /// </summary>
        public static MessageTag MaxWorkOrderNumber
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, as is UpdateWorkOrderSuccess below.
        /// </summary>
        public static MessageTag UpdateWorkOrder
        {
            get;
            private set;
        }

        public static MessageTag UpdateWorkOrderSuccess
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag; no tag with this name plus Success is declared in this class.
        /// </summary>
        public static MessageTag LoadDiagnosisResultsByWorkOrderId
        {
            get;
            private set;
        }

        /// <summary>
        /// String tag, so user ids are sent as text.
        /// </summary>
        public static MessageTag UserId
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, as is LoadDiagnosisPackagesWithTerminalIdSuccess below.
        /// </summary>
        public static MessageTag LoadDiagnosisPackagesWithTerminalId
        {
            get;
            private set;
        }

        public static MessageTag LoadDiagnosisPackagesWithTerminalIdSuccess
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, so package information is sent as nested tagged elements.
        /// </summary>
        public static MessageTag DiagnosisPackageInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictionary tag, paired by name with FindPatientNameResult, which also uses Result rather
        /// than Success.
        /// </summary>
        public static MessageTag FindPatientName
        {
            get;
            private set;
        }

        public static MessageTag FindPatientNameResult
        {
            get;
            private set;
        }




        /// <summary>
        /// Creates each tag object with its WorkOrderTagId and the TransferType that elements under
        /// it must use. A tag read before this call is still at its default value, so work-order
        /// messages depend on this running first.
        /// </summary>
        internal static void InitializeTags()
        {
            // The flag check makes every call after a completed first one a no-op, keeping the tag
            // objects created on that first call.
            if (!_initialized)
            {
                // Each assignment stands alone, so their order carries no meaning; a new tag needs
                // both a property above and a line here, or it keeps its default value.
                CreateTime = new WorkOrderTag(WorkOrderTagId.CreateTime, IFaceTransfer.TransferType.DateTime);
                LastUpdateDateTime = new WorkOrderTag(WorkOrderTagId.LastUpdateDateTime, IFaceTransfer.TransferType.DateTime);
                PageIndex = new WorkOrderTag(WorkOrderTagId.PageIndex, IFaceTransfer.TransferType.Integer);
                PageSize = new WorkOrderTag(WorkOrderTagId.PageSize, IFaceTransfer.TransferType.Integer);
                TotalCount = new WorkOrderTag(WorkOrderTagId.TotalCount, IFaceTransfer.TransferType.Integer);
                Keyword = new WorkOrderTag(WorkOrderTagId.Keyword, IFaceTransfer.TransferType.String);
                LoadAll = new WorkOrderTag(WorkOrderTagId.LoadAll, IFaceTransfer.TransferType.Bool);
                // A Dictionary transfer type means the element under this tag holds nested tagged
                // elements, not a scalar.
                WorkOrderPatient = new WorkOrderTag(WorkOrderTagId.WorkOrderPatient, IFaceTransfer.TransferType.Dictionary);
                PatientId = new WorkOrderTag(WorkOrderTagId.PatientId, IFaceTransfer.TransferType.String);
                FirstName = new WorkOrderTag(WorkOrderTagId.FirstName, IFaceTransfer.TransferType.String);
                LastName = new WorkOrderTag(WorkOrderTagId.LastName, IFaceTransfer.TransferType.String);
                GenderType = new WorkOrderTag(WorkOrderTagId.GenderType, IFaceTransfer.TransferType.Integer);
                Birthday = new WorkOrderTag(WorkOrderTagId.Birthday, IFaceTransfer.TransferType.DateTime);
                ExpireDate = new WorkOrderTag(WorkOrderTagId.ExpireDate, IFaceTransfer.TransferType.DateTime);
                Nationality = new WorkOrderTag(WorkOrderTagId.Nationality, IFaceTransfer.TransferType.String);
                Address = new WorkOrderTag(WorkOrderTagId.Address, IFaceTransfer.TransferType.String);
                PatientImagePath = new WorkOrderTag(WorkOrderTagId.PatientImagePath, IFaceTransfer.TransferType.String);
                // Binary transfer type means raw bytes travel under this tag, unlike the String
                // path on the line before.
                PatientImage = new WorkOrderTag(WorkOrderTagId.PatientImage, IFaceTransfer.TransferType.Binary);
                PatientName = new WorkOrderTag(WorkOrderTagId.PatientName, IFaceTransfer.TransferType.String);
                WorkOrderId = new WorkOrderTag(WorkOrderTagId.WorkOrderId, IFaceTransfer.TransferType.String);
                WorkOrderDesc = new WorkOrderTag(WorkOrderTagId.WorkOrderDesc, IFaceTransfer.TransferType.String);
                WorkOrderNumber = new WorkOrderTag(WorkOrderTagId.WorkOrderNumber, IFaceTransfer.TransferType.Integer);
                WorkOrderSourceName = new WorkOrderTag(WorkOrderTagId.WorkOrderSourceName, IFaceTransfer.TransferType.String);
                GetDiagnosisPackages = new WorkOrderTag(WorkOrderTagId.GetDiagnosisPackages, IFaceTransfer.TransferType.Dictionary);
                // List transfer type means the element holds a sequence of entries; the next line
                // declares the single-value String form.
                OrganizationIds = new WorkOrderTag(WorkOrderTagId.OrganizationIds, IFaceTransfer.TransferType.List);
                OrganizationId = new WorkOrderTag(WorkOrderTagId.OrganizationId, IFaceTransfer.TransferType.String);
                GetDiagnosisPackagesSuccess = new WorkOrderTag(WorkOrderTagId.GetDiagnosisPackagesSuccess, IFaceTransfer.TransferType.Dictionary);
                DiagnosisItem = new WorkOrderTag(WorkOrderTagId.DiagnosisItem, IFaceTransfer.TransferType.Dictionary);
                DiagnosisItemId = new WorkOrderTag(WorkOrderTagId.DiagnosisItemId, IFaceTransfer.TransferType.String);
                DiagnosisItemName = new WorkOrderTag(WorkOrderTagId.DiagnosisItemName, IFaceTransfer.TransferType.String);
                DiagnosisItemDescription = new WorkOrderTag(WorkOrderTagId.DiagnosisItemDescription, IFaceTransfer.TransferType.String);
                DiagnosisItems = new WorkOrderTag(WorkOrderTagId.DiagnosisItems, IFaceTransfer.TransferType.List);
                DiagnosisPackage = new WorkOrderTag(WorkOrderTagId.DiagnosisPackage, IFaceTransfer.TransferType.Dictionary);
                DiagnosisPackageId = new WorkOrderTag(WorkOrderTagId.DiagnosisPackageId, IFaceTransfer.TransferType.String);
                DiagnosisPackageName = new WorkOrderTag(WorkOrderTagId.DiagnosisPackageName, IFaceTransfer.TransferType.String);
                DiagnosisPackageDescription = new WorkOrderTag(WorkOrderTagId.DiagnosisPackageDescription, IFaceTransfer.TransferType.String);
                DiagnosisPackages = new WorkOrderTag(WorkOrderTagId.DiagnosisPackages, IFaceTransfer.TransferType.List);
                GetDiagnosisDoctors = new WorkOrderTag(WorkOrderTagId.GetDiagnosisDoctors, IFaceTransfer.TransferType.Dictionary);
                DiagnosisDoctor = new WorkOrderTag(WorkOrderTagId.DiagnosisDoctor, IFaceTransfer.TransferType.Dictionary);
                DiagnosisDoctorId = new WorkOrderTag(WorkOrderTagId.DiagnosisDoctorId, IFaceTransfer.TransferType.String);
                DiagnosisDoctorName = new WorkOrderTag(WorkOrderTagId.DiagnosisDoctorName, IFaceTransfer.TransferType.String);
                GetDiagnosisDoctorsSuccess = new WorkOrderTag(WorkOrderTagId.GetDiagnosisDoctorsSuccess, IFaceTransfer.TransferType.Dictionary);
                DiagnosisDoctors = new WorkOrderTag(WorkOrderTagId.DiagnosisDoctors, IFaceTransfer.TransferType.List);
                CreateWorkOrder = new WorkOrderTag(WorkOrderTagId.CreateWorkOrder, IFaceTransfer.TransferType.Dictionary);
                CreateWorkOrderSuccess = new WorkOrderTag(WorkOrderTagId.CreateWorkOrderSuccess, IFaceTransfer.TransferType.Dictionary);
                WorkOrderPatient = new WorkOrderTag(WorkOrderTagId.WorkOrderPatient, IFaceTransfer.TransferType.Dictionary);
                // List form of the String DiagnosisPackageId tag.
                DiagnosisPackageIds = new WorkOrderTag(WorkOrderTagId.DiagnosisPackageIds, IFaceTransfer.TransferType.List);
                AppointmentTime = new WorkOrderTag(WorkOrderTagId.AppointmentTime, IFaceTransfer.TransferType.DateTime);
                LoadWorkOrders = new WorkOrderTag(WorkOrderTagId.LoadWorkOrders, IFaceTransfer.TransferType.Dictionary);
                LoadWorkOrdersSuccess = new WorkOrderTag(WorkOrderTagId.LoadWorkOrdersSuccess, IFaceTransfer.TransferType.Dictionary);
                WorkOrderFilter = new WorkOrderTag(WorkOrderTagId.WorkOrderFilter, IFaceTransfer.TransferType.Dictionary);
                StartTime = new WorkOrderTag(WorkOrderTagId.StartTime, IFaceTransfer.TransferType.DateTime);
                EndTime = new WorkOrderTag(WorkOrderTagId.EndTime, IFaceTransfer.TransferType.DateTime);
                WorkOrder = new WorkOrderTag(WorkOrderTagId.WorkOrder, IFaceTransfer.TransferType.Dictionary);
                WorkOrderState = new WorkOrderTag(WorkOrderTagId.WorkOrderState, IFaceTransfer.TransferType.Integer);
                WorkOrders = new WorkOrderTag(WorkOrderTagId.WorkOrders, IFaceTransfer.TransferType.List);
                RefreshWorkOrderState = new WorkOrderTag(WorkOrderTagId.RefreshWorkOrderState, IFaceTransfer.TransferType.Dictionary);
                LoadWorkOrder = new WorkOrderTag(WorkOrderTagId.LoadWorkOrder, IFaceTransfer.TransferType.Dictionary);
                LoadWorkOrderSuccess = new WorkOrderTag(WorkOrderTagId.LoadWorkOrderSuccess, IFaceTransfer.TransferType.Dictionary);
                AddOrGetWorkOrderByPatientId = new WorkOrderTag(WorkOrderTagId.AddOrGetWorkOrderByPatientId, IFaceTransfer.TransferType.Dictionary);
                GetWorkOrderIdSuccess = new WorkOrderTag(WorkOrderTagId.GetWorkOrderIdSuccess, IFaceTransfer.TransferType.Dictionary);
                CreateMedicalHistoryRecord = new WorkOrderTag(WorkOrderTagId.CreateMedicalHistoryRecord, IFaceTransfer.TransferType.Dictionary);
                PatientMedicalHistory = new WorkOrderTag(WorkOrderTagId.PatientMedicalHistory, IFaceTransfer.TransferType.String);
                CreateMedicalHistoryRecordSuccess = new WorkOrderTag(WorkOrderTagId.CreateMedicalHistoryRecordSuccess, IFaceTransfer.TransferType.Dictionary);
                MedicalRecordId = new WorkOrderTag(WorkOrderTagId.MedicalRecordId, IFaceTransfer.TransferType.String);
                GetPatientMedicalRecords = new WorkOrderTag(WorkOrderTagId.GetPatientMedicalRecords, IFaceTransfer.TransferType.Dictionary);
                GetPatientMedicalRecordsSuccess = new WorkOrderTag(WorkOrderTagId.GetPatientMedicalRecordsSuccess, IFaceTransfer.TransferType.Dictionary);
                MedicalRecord = new WorkOrderTag(WorkOrderTagId.MedicalRecord, IFaceTransfer.TransferType.Dictionary);
                MedicalRecords = new WorkOrderTag(WorkOrderTagId.MedicalRecords, IFaceTransfer.TransferType.List);
                WorkOrderSource = new WorkOrderTag(WorkOrderTagId.WorkOrderSource, IFaceTransfer.TransferType.Integer);
                WorkOrderSources = new WorkOrderTag(WorkOrderTagId.WorkOrderSources, IFaceTransfer.TransferType.List);
                // WorkOrderSources and WorkOrderStates are List tags whose singular forms are
                // Integer tags.
                WorkOrderStates = new WorkOrderTag(WorkOrderTagId.WorkOrderStates, IFaceTransfer.TransferType.List);
                TerminalIds = new WorkOrderTag(WorkOrderTagId.TerminalIds, IFaceTransfer.TransferType.List);
                TerminalId = new WorkOrderTag(WorkOrderTagId.TerminalId, IFaceTransfer.TransferType.String);
                SourceId = new WorkOrderTag(WorkOrderTagId.SourceId, IFaceTransfer.TransferType.String);
                SourceName = new WorkOrderTag(WorkOrderTagId.SourceName, IFaceTransfer.TransferType.String);
                GetUsersByOrganization = new WorkOrderTag(WorkOrderTagId.GetUsersByOrganization, IFaceTransfer.TransferType.Dictionary);
                GetUsersByOrganizationSuccess = new WorkOrderTag(WorkOrderTagId.GetUsersByOrganizationSuccess, IFaceTransfer.TransferType.Dictionary);
                RemoveWorkOrder = new WorkOrderTag(WorkOrderTagId.RemoveWorkOrder, IFaceTransfer.TransferType.Dictionary);
                RemoveWorkOrderResult = new WorkOrderTag(WorkOrderTagId.RemoveWorkOrderResult, IFaceTransfer.TransferType.Dictionary);
                GetAppointmentTimes = new WorkOrderTag(WorkOrderTagId.GetAppointmentTimes, IFaceTransfer.TransferType.Dictionary);
                GetAppointmentTimesSuccess = new WorkOrderTag(WorkOrderTagId.GetAppointmentTimesSuccess, IFaceTransfer.TransferType.Dictionary);
                // List form of the DateTime AppointmentTime tag.
                AppointmentTimes = new WorkOrderTag(WorkOrderTagId.AppointmentTimes, IFaceTransfer.TransferType.List);
                CurrentServerDateTime = new WorkOrderTag(WorkOrderTagId.CurrentServerDateTime, IFaceTransfer.TransferType.DateTime);
                GetOrganizationExtendedInfo = new WorkOrderTag(WorkOrderTagId.GetOrganizationExtendedInfo, IFaceTransfer.TransferType.Dictionary);
                GetOrganizationExtendedInfoSuccess = new WorkOrderTag(WorkOrderTagId.GetOrganizationExtendedInfoSuccess, IFaceTransfer.TransferType.Dictionary);
                MaxWorkOrderNumber = new WorkOrderTag(WorkOrderTagId.MaxWorkOrderNumber, IFaceTransfer.TransferType.Integer);
                UpdateWorkOrder = new WorkOrderTag(WorkOrderTagId.UpdateWorkOrder, IFaceTransfer.TransferType.Dictionary);
                UpdateWorkOrderSuccess = new WorkOrderTag(WorkOrderTagId.UpdateWorkOrderSuccess, IFaceTransfer.TransferType.Dictionary);
                LoadDiagnosisResultsByWorkOrderId = new WorkOrderTag(WorkOrderTagId.LoadDiagnosisResultsByWorkOrderId, IFaceTransfer.TransferType.Dictionary);
                UserId = new WorkOrderTag(WorkOrderTagId.UserId, IFaceTransfer.TransferType.String);
                LoadDiagnosisPackagesWithTerminalId = new WorkOrderTag(WorkOrderTagId.LoadDiagnosisPackagesWithTerminalId, IFaceTransfer.TransferType.Dictionary);
                LoadDiagnosisPackagesWithTerminalIdSuccess = new WorkOrderTag(WorkOrderTagId.LoadDiagnosisPackagesWithTerminalIdSuccess, IFaceTransfer.TransferType.Dictionary);
                DiagnosisPackageInfo = new WorkOrderTag(WorkOrderTagId.DiagnosisPackageInfo, IFaceTransfer.TransferType.Dictionary);
                FindPatientName = new WorkOrderTag(WorkOrderTagId.FindPatientName, IFaceTransfer.TransferType.Dictionary);
                FindPatientNameResult = new WorkOrderTag(WorkOrderTagId.FindPatientNameResult, IFaceTransfer.TransferType.Dictionary);


                // Set only after every assignment above, so the flag never reports a partly filled
                // table once this method has returned.
                _initialized = true;
            }
        }
    }
}
