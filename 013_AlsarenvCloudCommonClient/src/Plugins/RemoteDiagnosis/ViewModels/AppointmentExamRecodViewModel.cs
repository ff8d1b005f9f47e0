/*
 * Backs one row of a remote-consultation appointment list. It copies a ConsultationRecord into
 * bindable properties, turns its state into translated text, and decides which buttons the current
 * account sees. Update feeds the State setter, which rebuilds the state texts and the command
 * visibility through InitializeCommands, so every record refresh re-runs the role and jurisdiction
 * rules. Follow-up records and evaluations are fetched asynchronously at construction and later
 * refreshed by events from the remote diagnosis manager. Starting a consultation goes through
 * StartMeeting, which finds or creates the one-to-one chat with the primary doctor and waits for a
 * one-shot meeting-accept notification before switching to the chat page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using static Alsaren.vCloud.Common.Client.Managers.AppManager;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Protocol.Messages.Client;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    /// <summary>
    /// One instance per ConsultationRecord. It subscribes to app-wide managers in its constructor,
    /// so DoDispose has to run when the row goes away.
    /// </summary>
    public class AppointmentExamRecodViewModel : ViewModel
    {
        /// <summary>
        /// Captured once at construction. The role, hospital and feature checks in
        /// InitializeCommands and SetViewCommentsIsVisible read this snapshot rather than asking
        /// the account manager again.
        /// </summary>
        private readonly AccountDetail _accountDetail;
        private readonly ILocalDataManager _localDataManager;
        private readonly IChatLiveManager _chatLiveManager;
        private readonly IMeetingLiveManager _meetingLiveManager;
        private readonly IConsultationReportManager _consultationReportManager;
        private readonly IContactsManager _contactsManager;
        private readonly IUIManager _uiManager;
        private readonly IMessageManager _messageManager;
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly IPlatformManager _platformManager;
        private readonly IClientConfigurationManager _clientConfigurationManager;
        /// <summary>
        /// Chat table with the primary doctor. StartMeeting sets it and ClearChatLiveSubscripitons
        /// clears it; the join and accept handlers compare incoming notifications against its Id
        /// and ignore them while it is null.
        /// </summary>
        private LocalChatTable _localChatTable;
        /// <summary>
        /// Static, so the two-second start throttle in StartMeeting is shared by every instance.
        /// The 1900-01-01 value marks that no meeting has been started yet.
        /// </summary>
        private static DateTime _prveEndTime = new DateTime(1900, 1, 1);
        private string _patientId;
        private string _patientName;
        private GenderType _patientGenderType;
        private string _patientAge;
        private string _expertName;
        private string _centralHospitalName;
        private DateTime _createTime;
        private DateTime _appointmentTime;
        private ConsultationState _state;
        private string _stateDescription;
        private string _stateDescriptionForLiving;
        private string _primaryHospitalName;
        private string _primaryDoctorName;
        private string _scanDoctor;
        private bool _ifNeedFollowUpVisit;
        /// <summary>
        /// Read once in the constructor. When true, InitializeCommands hides the report, arrange,
        /// start and tripartite buttons after all the role rules have run.
        /// </summary>
        private bool IfHasQCJurisdiction;
        /// <summary>
        /// Follow-up records for this consultation. The list starts empty and is replaced when the
        /// GetFollowUpVisitInfo call returns, so until then the star toggle treats the consultation
        /// as having none.
        /// </summary>
        List<FollowUpVisitClientMessage> FollowUpVisitRecords;
        /// <summary>
        /// Evaluations for this consultation. GetEvaluations loads them, and the
        /// evaluations-changed handler replaces them with the manager's list; only element 0 is
        /// consulted for the grade.
        /// </summary>
        List<ConsultationEvaluateClientMessage> ConsultationEvaluations;
        /// <summary>
        /// Friend chooser from the last tripartite attempt, kept so that the next attempt can
        /// dispose it before building a new one.
        /// </summary>
        ChooseFriendsViewModel chooseFriendsViewModel;
        private string _followUpStatusDescription;

        /// <summary>
        /// Set by Update from the record's Id and used as the key for the follow-up, evaluation and
        /// follow-up-status calls, so Update must run before those calls are made.
        /// </summary>
        public string ConsultationRecordId { get; private set; }

        /// <summary>
        /// This and the other display properties through AppointmentTime are filled only by Update
        /// and raise change notification only when the new value differs.
        /// </summary>
        public string PatientID
        {
            get
            {
                return this._patientId;
            }
            private set
            {
                if (this._patientId != value)
                {
                    this._patientId = value;
                    this.OnPropertyChanged(() => this.PatientID);
                }
            }
        }

        public string PatientName
        {
            get
            {
                return this._patientName;
            }
            private set
            {
                if (this._patientName != value)
                {
                    this._patientName = value;
                    this.OnPropertyChanged(() => this.PatientName);
                }
            }
        }

        public GenderType PatientGenderType
        {
            get
            {
                return this._patientGenderType;
            }
            private set
            {
                if (this._patientGenderType != value)
                {
                    this._patientGenderType = value;
                    this.OnPropertyChanged(() => this.PatientGenderType);
                }
            }
        }

        public string PatientAge
        {
            get
            {
                return this._patientAge;
            }
            private set
            {
                if (this._patientAge != value)
                {
                    this._patientAge = value;
                    this.OnPropertyChanged(() => this.PatientAge);
                }
            }
        }

        public string ExpertName
        {
            get
            {
                return this._expertName;
            }
            private set
            {
                if (this._expertName != value)
                {
                    this._expertName = value;
                    this.OnPropertyChanged(() => this.ExpertName);
                }
            }
        }

        public string PrimaryDoctorName
        {
            get
            {
                return this._primaryDoctorName;
            }
            private set
            {
                if (this._primaryDoctorName != value)
                {
                    this._primaryDoctorName = value;
                    this.OnPropertyChanged(() => this.PrimaryDoctorName);
                }
            }
        }

        public string CentralHospitalName
        {
            get
            {
                return this._centralHospitalName;
            }
            private set
            {
                if (this._centralHospitalName != value)
                {
                    this._centralHospitalName = value;
                    this.OnPropertyChanged(() => this.CentralHospitalName);
                }
            }
        }

        public string PrimaryHospitalName
        {
            get
            {
                return this._primaryHospitalName;
            }
            private set
            {
                if (this._primaryHospitalName != value)
                {
                    this._primaryHospitalName = value;
                    this.OnPropertyChanged(() => this.PrimaryHospitalName);
                }
            }
        }

        public DateTime CreateTime
        {
            get
            {
                return this._createTime;
            }
            private set
            {
                if (this._createTime != value)
                {
                    this._createTime = value;
                    this.OnPropertyChanged(() => this.CreateTime);
                }
            }
        }

        public DateTime AppointmentTime
        {
            get
            {
                return this._appointmentTime;
            }
            private set
            {
                if (this._appointmentTime != value)
                {
                    this._appointmentTime = value;
                    this.OnPropertyChanged(() => this.AppointmentTime);
                }
            }
        }

        /// <summary>
        /// Public setter. Assigning State, even with an unchanged value, recomputes both
        /// descriptions and reruns InitializeCommands, so a repeated Update still refreshes the
        /// buttons.
        /// </summary>
        public ConsultationState State
        {
            get
            {
                return this._state;
            }
            set
            {
                if (this._state != value)
                {
                    this._state = value;
                    this.OnPropertyChanged(() => this.State);
                }

                // Reads ConsultationRecord.QueuingNumber, so ConsultationRecord must be assigned
                // before the first State assignment; the constructor does this before calling
                // Update.
                this.StateDescription = GetStateDescription(this._state.ToString(), this.ConsultationRecord.QueuingNumber);
                this.StateDescriptionForLiving = GetStateDescriptionForLive(this._state);
                // The visibility set here depends on AppointmentTime as well as State. Update
                // assigns AppointmentTime first, so the date window sees the new time.
                this.InitializeCommands();
            }
        }

        /// <summary>
        /// Plain auto-property. Each place that assigns it raises OnPropertyChanged by hand.
        /// </summary>
        public string ConsultationEvaluationDescription { get; set; }

        public string ScanDoctor
        {
            get
            {
                return this._scanDoctor;
            }
            set
            {
                if (this._scanDoctor != value)
                {
                    this._scanDoctor = value;
                    this.OnPropertyChanged(() => this.ScanDoctor);
                }
            }
        }
        public string StateDescription
        {
            get
            {
                return this._stateDescription;
            }
            set
            {
                if (this._stateDescription != value)
                {
                    this._stateDescription = value;
                    this.OnPropertyChanged(() => this.StateDescription);
                }
            }
        }

        public string StateDescriptionForLiving
        {
            get
            {
                return this._stateDescriptionForLiving;
            }
            set
            {
                if (this._stateDescriptionForLiving != value)
                {
                    this._stateDescriptionForLiving = value;
                    this.OnPropertyChanged(() => this.StateDescriptionForLiving);
                }
            }
        }

        public bool IfNeedFollowUpVisit
        {
            get
            {
                return this._ifNeedFollowUpVisit;
            }
            set
            {
                if (this._ifNeedFollowUpVisit != value)
                {

                    this._ifNeedFollowUpVisit = value;


                }

                // Raised outside the equality check, so every assignment notifies the view, even
                // when the value is the same.
                this.OnPropertyChanged(() => this.IfNeedFollowUpVisit);
            }
        }
        public string FollowUpStatusDescription
        {
            get
            {
                return this._followUpStatusDescription;
            }
            set
            {
                if (value != this._followUpStatusDescription)
                {
                    this._followUpStatusDescription = value;
                }

                // As with IfNeedFollowUpVisit, the notification fires on every assignment, not
                // only on a change.
                this.OnPropertyChanged(() => this.FollowUpStatusDescription);
            }
        }

        /// <summary>
        /// Derived in InitializeCommands from the account's consultation role and hospital.
        /// OnExecuteReport tells the report page whether this is ReportEditor.
        /// </summary>
        public Role UserRole { get; private set; }
        /// <summary>
        /// When true, OnStartConsultation calls the doctor directly instead of opening the meeting
        /// initiator page.
        /// </summary>
        public bool IsInstantCall { get; set; }
        public ConsultationRecord ConsultationRecord { get; private set; }

        /// <summary>
        /// Each command starts with the IsVisible given in the constructor, which
        /// InitializeCommands and the follow-up and evaluation helpers then adjust. The string
        /// argument is the command's description key.
        /// </summary>
        public ButtonCommand StartConsultationCommand { get; }
        public ButtonCommand ArrangeCommand { get; }
        public ButtonCommand DeleteCommand { get; }
        public ButtonCommand EditCommand { get; }
        public ButtonCommand ReportCommand { get; }
        public ButtonCommand RetryUploadReportCommand { get; }
        public ButtonCommand TripartiteConsultation { get; }
        public ButtonCommand ShowFollowUpVisit { get; }

        public ButtonCommand FollowUpVisit { get; set; }
        public ButtonCommand ViewComments { get; }

        public AppointmentExamRecodViewModel(ConsultationRecord consultationRecord)
            : base()
        {
            // Every dependency is resolved from the AppManager.Instance service locator at
            // construction time.
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
         
            this._localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            this._chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
            this._meetingLiveManager = AppManager.Instance.GetManager<IMeetingLiveManager>();
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountDetail = accountManager.CurrentAccountDetail;
            this._consultationReportManager = AppManager.Instance.GetManager<IConsultationReportManager>();
            this._clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            // Assigned before Update because the State setter reads QueuingNumber and
            // InitializeCommands reads CentralHospital from this record.
            this.ConsultationRecord = consultationRecord; 
            this._contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();
            this._messageManager = AppManager.Instance.GetManager<IMessageManager>();
            this._remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            this._vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

            // Must be set before Update. Update assigns State, whose setter runs
            // InitializeCommands, which reads this flag.
            IfHasQCJurisdiction = _vCloudClientManager.Remedical.IfCurrenntAccountHasQualityControlJurisdiction();
            // All commands are created before Update for the same reason, since InitializeCommands
            // sets their IsVisible.
            this.StartConsultationCommand = new ButtonCommand(this.OnStartConsultation, "StartConsultation") { IsVisible = false };
            this.ArrangeCommand = new ButtonCommand(this.OnArrangeConsultation, "ConsultationApplyment") { IsVisible = true };
            this.ReportCommand = new ButtonCommand(this.OnExecuteReport, "Report") { IsVisible = false };
            this.DeleteCommand = new ButtonCommand(this.OnDeleteAppointment, "Delete") { IsVisible = false };
            this.EditCommand = new ButtonCommand(this.OnEditAppointment, "ConsultationApplyment") { IsVisible = false };
            this.RetryUploadReportCommand = new ButtonCommand(this.OnRetryUploadReport, "Retry") { IsVisible = false };
            this.TripartiteConsultation = new ButtonCommand(this.OnTripartiteConsultation, "TripartiteConsultation") { IsVisible = false };



            this.ShowFollowUpVisit = new ButtonCommand(this.OnExecuteShowFollowUpVisit, "AddStar") { IsVisible = true };
            this.FollowUpVisit = new ButtonCommand(this.OnExecuteFollowUpVisit, "FollowUpVisit") { IsVisible = false };
            this.ViewComments = new ButtonCommand(this.OnExecuteViewComments, "ViewComments") { IsVisible = false };
            // These four subscriptions to the shared remote diagnosis manager are removed in
            // DoDispose. The ConsultationFinished handler also removes itself when it fires.
            _remoteDiagnosisManager.ConsultationFinished += OnConsultationFinished;
            _remoteDiagnosisManager.OnEvaluationSubmited += _remoteDiagnosisManager_OnEvaluationSubmited;
            _remoteDiagnosisManager.OnEvaluationsChangedHandler += _remoteDiagnosisManager_OnEvaluationsChangedHandler;
            _remoteDiagnosisManager.OnFollowUpStatusChangedHandler += _remoteDiagnosisManager_OnFollowUpStatusChangedHandler;

            // Update needs the commands and the jurisdiction flag above, and it sets
            // ConsultationRecordId, which the fetches below use.
            this.Update(consultationRecord);
            // The lists are created after Update. InitializeCommands, which Update runs, does not
            // read them, but the evaluation and follow-up code does.
            this.FollowUpVisitRecords = new List<FollowUpVisitClientMessage>();
            this.ConsultationEvaluations = new List<ConsultationEvaluateClientMessage>();
            this.IfNeedFollowUpVisit = consultationRecord.IsNeedFollowUpVisit;
            // GetFollowUpVisitRecords and GetEvaluations are async void, so the constructor
            // continues before either result arrives; the empty lists above are what other code
            // sees until then.
            this.GetFollowUpVisitRecords();
            // Works from the record's stored FollowUpVisitStatus, not from the fetched follow-up
            // records.
            this.SetUIFollowUpStatus();
            this.GetEvaluations();
            this.SetFollowUpVisitIsVisible();
            // Same rule as SetFollowUpVisitIsVisible. Report editors get neither the star toggle
            // nor the follow-up button; everyone else sees the star labelled by whether the record
            // needs a follow-up.
            if (_accountDetail.ConsultationRoleType != ConsultationRoleType.ReportEditor)
            {
                if (consultationRecord.IsNeedFollowUpVisit)
                {
                    this.ShowFollowUpVisit.Description = "DeleteStar";
                    this.FollowUpVisit.IsVisible = true;
                }
                else
                {
                    this.ShowFollowUpVisit.Description = "AddStar";
                    this.FollowUpVisit.IsVisible = false;
                }
            }
            else
            {
                this.ShowFollowUpVisit.IsVisible = false;
                this.FollowUpVisit.IsVisible = false;
            }


        }

        /// <summary>
        /// Maps the record's follow-up status to a translated label. Any other status, such as
        /// HaveNotFollowedUpYet, gives an empty label.
        /// </summary>
        public void SetUIFollowUpStatus()
        {
            if (ConsultationRecord.FollowUpVisitStatus == FollowUpVisitStatus.HaveBeenFollowedUp)
            {
                FollowUpStatusDescription = TranslateHelper.Translate("HaveBeenFollowedUp");
            }
            else if (ConsultationRecord.FollowUpVisitStatus == FollowUpVisitStatus.WaitingForFollowUp)
            {
                FollowUpStatusDescription = TranslateHelper.Translate("WaitingForFollowUp");
            }
            else
            {
                FollowUpStatusDescription = "";
            }
        }
        /// <summary>
        /// Fire-and-forget fetch: the list is swapped in when the server replies, and callers
        /// cannot wait for it.
        /// </summary>
        async private void GetFollowUpVisitRecords()
        {
            FollowUpVisitRecords =await _remoteDiagnosisManager.GetFollowUpVisitInfo(ConsultationRecordId);
        }

        /// <summary>
        /// Only a true value for this record's Id changes the label. A false value, or any other
        /// Id, leaves the current label as it is.
        /// </summary>
        private void _remoteDiagnosisManager_OnFollowUpStatusChangedHandler(bool value, string consultationRecordId)
        {
            if (value && consultationRecordId == this.ConsultationRecord.Id)
            {
                FollowUpStatusDescription = TranslateHelper.Translate("HaveBeenFollowedUp");
            }
        }
        /// <summary>
        /// Opens the evaluation page with the loaded evaluations when there are any, otherwise
        /// builds it from the consultation record. Failures are logged, not shown.
        /// </summary>
        private void OnExecuteViewComments(object obj)
        {
            try
            {
                if (ConsultationEvaluations.Count > 0)
                {
                    _uiManager.ShowPageAsync<IConsultationEvaluationViewModel>(new ConsultationEvaluationViewModel(ConsultationEvaluations), false, true);
                }
                else
                {
                    _uiManager.ShowPageAsync<IConsultationEvaluationViewModel>(new ConsultationEvaluationViewModel(this.ConsultationRecord), false, true);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Open ConsultationEvaluationWindow failed, ex :{0}", ex));
            }

        }
        /// <summary>
        /// Opens the page for adding a follow-up record for this consultation. Errors from showing
        /// the page are logged.
        /// </summary>
        async private void OnExecuteFollowUpVisit(object obj)
        {
            try
            {
               
                await _uiManager.ShowPageAsync<IAddFollowUpRecordViewModel>(new AddFollowUpRecordViewModel(this.ConsultationRecord), false, true);
            }
            catch (Exception exp)
            {
                Logger.WriteLineError(string.Format("OnExecute FollowUpVisit  ex :{0}", exp));
            }

        }
        /// <summary>
        /// Toggles the need-follow-up flag, sends it to the manager, then picks the status from the
        /// records held locally. Turning it on with no records sends WaitingForFollowUp; turning it
        /// off sends HaveNotFollowedUpYet with no records, or HaveBeenFollowedUp with some.
        /// </summary>
        private void OnExecuteShowFollowUpVisit(object obj)
        {

            this.IfNeedFollowUpVisit = !this.IfNeedFollowUpVisit;
            if (IfNeedFollowUpVisit)
            {
                this.ShowFollowUpVisit.Description = "DeleteStar";
                this.FollowUpVisit.IsVisible = true;
                _remoteDiagnosisManager.SetNeedFollowUpVisit(this.ConsultationRecordId, true);
                // When records already exist, turning the flag on only changes the label and sends
                // no status.
                if (FollowUpVisitRecords == null || FollowUpVisitRecords.Count <= 0)
                {
                    _remoteDiagnosisManager.SetFollowUpVisitStatus(this.ConsultationRecordId, FollowUpVisitStatus.WaitingForFollowUp);
                    FollowUpStatusDescription = TranslateHelper.Translate("WaitingForFollowUp");
                }
                else
                {
                    FollowUpStatusDescription = TranslateHelper.Translate("HaveBeenFollowedUp");
                }

            }
            else
            {
                // This refresh is not awaited, so the record check below uses the list as it was
                // held before the refresh completes.
                this.GetFollowUpVisitRecords();
                this.ShowFollowUpVisit.Description = "AddStar";
                this.FollowUpVisit.IsVisible = false;
                _remoteDiagnosisManager.SetNeedFollowUpVisit(this.ConsultationRecordId, false);
                if (FollowUpVisitRecords == null || FollowUpVisitRecords.Count <= 0)
                {
                    _remoteDiagnosisManager.SetFollowUpVisitStatus(this.ConsultationRecordId, FollowUpVisitStatus.HaveNotFollowedUpYet);
                    FollowUpStatusDescription = "";
                }
                else
                {
                    _remoteDiagnosisManager.SetFollowUpVisitStatus(this.ConsultationRecordId, FollowUpVisitStatus.HaveBeenFollowedUp);
                    FollowUpStatusDescription = TranslateHelper.Translate("HaveBeenFollowedUp");
                }


            }


        }
        /// <summary>
        /// Handles an evaluation submission for any consultation. Only the matching record gets its
        /// grade label, which is taken from the first loaded evaluation.
        /// </summary>
        private void _remoteDiagnosisManager_OnEvaluationSubmited(bool isSubmitted, string consultationRecordId)
        {
            if (isSubmitted)
            {
                // This description change runs for every instance, whichever record the submission
                // belongs to.
                this.ViewComments.Description = "ViewComments";
                if (this.ConsultationRecord.Id == consultationRecordId)
                {
                    // Reads ConsultationEvaluations[0], so this path relies on the list holding at
                    // least one evaluation by now.
                    if (ConsultationEvaluations[0].EvaluateGrade == EvaluateGrade.Satisfied)
                    {
                        ConsultationEvaluationDescription = TranslateHelper.Translate("Satisfied");
                        this.OnPropertyChanged(() => this.ConsultationEvaluationDescription);
                    }
                    else if (ConsultationEvaluations[0].EvaluateGrade == EvaluateGrade.General)
                    {
                        ConsultationEvaluationDescription = TranslateHelper.Translate("General2");
                        this.OnPropertyChanged(() => this.ConsultationEvaluationDescription);
                    }
                    else if (ConsultationEvaluations[0].EvaluateGrade == EvaluateGrade.Poor)
                    {
                        ConsultationEvaluationDescription = TranslateHelper.Translate("Poor");
                        this.OnPropertyChanged(() => this.ConsultationEvaluationDescription);
                    }
                    else
                    {
                        // Any other grade passes the key "--" through the translator.
                        ConsultationEvaluationDescription = TranslateHelper.Translate("--");
                        this.OnPropertyChanged(() => this.ConsultationEvaluationDescription);
                    }

                }

            }

        }
        /// <summary>
        /// The sender carries the consultation id. Its ToString is compared with this record's Id,
        /// and only a match copies the manager's evaluation list and recomputes the comments
        /// button.
        /// </summary>
        private void _remoteDiagnosisManager_OnEvaluationsChangedHandler(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if (sender.ToString() == this.ConsultationRecord.Id)
                {
                    ConsultationEvaluations = _remoteDiagnosisManager.ConsultationEvaluations;
                    SetViewCommentsIsVisible();
                }
            }
        }
        /// <summary>
        /// Same grade-to-label mapping as the submission handler, but read from the record itself.
        /// An unknown grade gives an empty string rather than a translated placeholder.
        /// </summary>
        public void SetUIEvaluationType(ConsultationRecord consultationRecord)
        {
            if (consultationRecord.EvaluateGrade == EvaluateGrade.Satisfied)
            {
                ConsultationEvaluationDescription = TranslateHelper.Translate("Satisfied");
                this.OnPropertyChanged(() => this.ConsultationEvaluationDescription);
            }
            else if (consultationRecord.EvaluateGrade == EvaluateGrade.General)
            {
                ConsultationEvaluationDescription = TranslateHelper.Translate("General2");
                this.OnPropertyChanged(() => this.ConsultationEvaluationDescription);
            }
            else if (consultationRecord.EvaluateGrade == EvaluateGrade.Poor)
            {
                ConsultationEvaluationDescription = TranslateHelper.Translate("Poor");
                this.OnPropertyChanged(() => this.ConsultationEvaluationDescription);
            }
            else
            {
                ConsultationEvaluationDescription = "";
                this.OnPropertyChanged(() => this.ConsultationEvaluationDescription);
            }
        }
        /// <summary>
        /// Fire-and-forget load of the evaluations. Within this class, the comments button is
        /// recomputed only by the evaluations-changed handler, not when this load finishes.
        /// </summary>
        async private void GetEvaluations()
        {
            ConsultationEvaluations = await _remoteDiagnosisManager.GetConsultationEvaluate(ConsultationRecordId);
        }

        /// <summary>
        /// Uses the record's IsNeedFollowUpVisit, not the toggled IfNeedFollowUpVisit property.
        /// </summary>
        private void SetFollowUpVisitIsVisible()
        {
            if (_accountDetail.ConsultationRoleType != ConsultationRoleType.ReportEditor)
            {
                if (ConsultationRecord.IsNeedFollowUpVisit)
                {
                    this.ShowFollowUpVisit.Description = "DeleteStar";
                    this.FollowUpVisit.IsVisible = true;
                }
                else
                {
                    this.ShowFollowUpVisit.Description = "AddStar";
                    this.FollowUpVisit.IsVisible = false;
                }
            }
            else
            {
                this.ShowFollowUpVisit.IsVisible = false;
                this.FollowUpVisit.IsVisible = false; ;
            }
        }
        /// <summary>
        /// Decides whether the comments button shows and whether it reads ViewComments or
        /// Evaluation. In most branches it shows only when the first evaluation is graded Poor.
        /// </summary>
        public void SetViewCommentsIsVisible()
        {
            // Finished, Qualified and Unqualified all count as finished. Only the branch for the
            // record's own doctor uses this flag.
            bool ifConsultionFinished = false;
            if (ConsultationRecord.State == ConsultationState.Finished || ConsultationRecord.State == ConsultationState.Qualified ||
                 ConsultationRecord.State == ConsultationState.Unqualified)
            {
                ifConsultionFinished = true;
            }
            else
            {
                ifConsultionFinished = false;
            }
            if (_accountDetail.ConsultationRoleType == ConsultationRoleType.Expert)
            {
                // An expert-type account at the central hospital always gets the ViewComments
                // label, but sees the button only for a Poor first evaluation.
                if (ConsultationRecord.CentralHospital.Id == _accountDetail.HospitalInfo.Id)
                {
                    this.ViewComments.Description = "ViewComments";
                    if (this.ConsultationEvaluations.Count > 0)
                    {
                        if (this.ConsultationEvaluations[0].EvaluateGrade == EvaluateGrade.Poor)
                        {
                            this.ViewComments.IsVisible = true;
                        }
                        else
                        {
                            this.ViewComments.IsVisible = false;
                        }
                    }
                    else
                    {
                        this.ViewComments.IsVisible = false;

                    }
                }
                else if (ConsultationRecord.PrimaryHosptial.Id == _accountDetail.HospitalInfo.Id && _accountDetail.Id == ConsultationRecord.DoctorInfo.Id && ifConsultionFinished)
                {
                    if (this.ConsultationEvaluations.Count > 0)
                    {
                        if (this.ConsultationEvaluations[0].EvaluateGrade == EvaluateGrade.Poor)
                        {
                            this.ViewComments.IsVisible = true;
                            this.ViewComments.Description = "ViewComments";
                        }
                        else
                        {
                            this.ViewComments.IsVisible = false;
                        }
                    }
                    else
                    {
                        this.ViewComments.IsVisible = true;
                        this.ViewComments.Description = "Evaluation";
                    }




                }
                else
                {
                    // Expert-type accounts that match neither case never see the button.
                    this.ViewComments.IsVisible = false;
                }
            }

            else
            {
                // All other role types follow the same Poor-only rule as the central-hospital
                // expert.
                this.ViewComments.Description = "ViewComments";

                if (this.ConsultationEvaluations.Count > 0)
                {
                    if (this.ConsultationEvaluations[0].EvaluateGrade == EvaluateGrade.Poor)
                    {
                        this.ViewComments.IsVisible = true;
                    }
                    else
                    {
                        this.ViewComments.IsVisible = false;
                    }
                }
                else
                {
                    this.ViewComments.IsVisible = false;

                }


            }

        }
        /// <summary>
        /// Drops the chat subscriptions and unhooks itself, so this handler runs at most once per
        /// instance.
        /// </summary>
        void OnConsultationFinished(object sender, EventArgs e)
        {
            this.ClearChatLiveSubscripitons();

            _remoteDiagnosisManager.ConsultationFinished -= OnConsultationFinished;
        }

        /// <summary>
        /// Forgets the current chat table and detaches the join and accept handlers. StartMeeting
        /// calls this before attaching the accept handler again, so an instance never holds two
        /// accept subscriptions.
        /// </summary>
        public void ClearChatLiveSubscripitons()
        {
            this._localChatTable = null;
            this._chatLiveManager.Initiator.JoinChatNotifyArrived -= this.OnJoinChatNotifyArrived;
            this._meetingLiveManager.MeetingInitiator.AcceptMeetingNotificationArrived -= OnAcceptMeetingNotificationArrived;
        }

        /// <summary>
        /// Copies the record into the display properties. A missing expert, hospital or doctor
        /// object gives a null name through ?. instead of throwing. ConsultationRecord itself is
        /// not replaced, so code reading it still sees the record passed to the constructor.
        /// </summary>
        public void Update(ConsultationRecord consultationRecord)
        {
            this.ConsultationRecordId = consultationRecord.Id;
            this.PatientID = consultationRecord.PatientID;
            this.PatientName = consultationRecord.PatientName;
            this.PatientGenderType = consultationRecord.PatientGenderType;
            this.PatientAge = consultationRecord.PatientAge;
            this.ExpertName = consultationRecord.ExpertInfo?.DisplayName;
            this.CentralHospitalName = consultationRecord.CentralHospital?.DisplayName;
            this.CreateTime = consultationRecord.CreateTime;
            this.AppointmentTime = consultationRecord.AppointmentTime;
            this.PrimaryDoctorName = consultationRecord.DoctorInfo?.DisplayName;
            this.PrimaryHospitalName = consultationRecord.PrimaryHosptial?.DisplayName;
            // Assigned after AppointmentTime and the other fields because its setter runs
            // InitializeCommands, which reads them.
            this.State = consultationRecord.State;
            this.ScanDoctor = consultationRecord.ScanDoctor;
            this.SetUIEvaluationType(consultationRecord);
        }

        /// <summary>
        /// Detaches from the app-wide managers. They are held by AppManager.Instance, so handlers
        /// left attached would keep this instance reachable and still reacting to events.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            this._localChatTable = null;
            this._chatLiveManager.Initiator.JoinChatNotifyArrived -= this.OnJoinChatNotifyArrived;
            _remoteDiagnosisManager.ConsultationFinished -= OnConsultationFinished;
            _remoteDiagnosisManager.OnEvaluationSubmited -= _remoteDiagnosisManager_OnEvaluationSubmited;
            _remoteDiagnosisManager.OnEvaluationsChangedHandler -= _remoteDiagnosisManager_OnEvaluationsChangedHandler;
            _remoteDiagnosisManager.OnFollowUpStatusChangedHandler -= _remoteDiagnosisManager_OnFollowUpStatusChangedHandler;
        }

        private void ShowChatTablePageAsync()
        {

        }

        /// <summary>
        /// 入会通知
        /// </summary>
        private void OnJoinChatNotifyArrived(object sender, CurrentChatInfo e)
        {
            // Ignores join notifications for any chat other than the one StartMeeting stored, and
            // acts only on those coming from the remote diagnosis feature.
            if (this._localChatTable == null || this._localChatTable.Id != e.ChatTable.Id)
            {
                return;
            }

            if (e.Feature == FeatureSource.RemoteDiagnosis)
            {
                this.ShowChatTablePageAsync();
            }
        }

        /// <summary>
        /// Asks the report uploader to retry for this record. The button is visible only while
        /// State is ReportUploadFailed.
        /// </summary>
        private void OnRetryUploadReport(object obj)
        {
            this._consultationReportManager.ReportUploader.Retry(this.ConsultationRecord.Id);
        }

        /// <summary>
        /// Derives UserRole and command visibility from the account's role type, hospital,
        /// SuperUser feature and the consultation state. Branches switch only some flags, so flags
        /// a branch leaves alone keep their constructor or earlier values.
        /// </summary>
        private void InitializeCommands()
        {
            this.RetryUploadReportCommand.IsVisible = this.State == ConsultationState.ReportUploadFailed;

            switch (this._accountDetail.ConsultationRoleType)
            {
                case ConsultationRoleType.Expert:
                    // An account counts as Expert when its hospital is the record's central
                    // hospital or it has a SuperUser feature. Otherwise an expert-type account is
                    // treated as Doctor.
                    if (this._accountDetail.HospitalInfo.Id == this.ConsultationRecord.CentralHospital?.Id
                        || this._accountDetail.Features.FirstOrDefault(x => x.Name == "SuperUser") != null)
                    {
                        this.UserRole = Role.Expert;

                        if (this.State != ConsultationState.Appointmented && this.State != ConsultationState.Handled && this.State != ConsultationState.Withdrawn)
                        {
                            this.ReportCommand.IsVisible = true;
                        }

                        // The start and tripartite buttons share one window: the date of
                        // AppointmentTime must lie between one month before today and today,
                        // inclusive. If today is the 15th, the 15th of last month qualifies but
                        // the 14th and tomorrow do not. The Appointmented, Withdrawn and Finished
                        // states also hide these buttons.
                        this.TripartiteConsultation.IsVisible = this.State != ConsultationState.Appointmented
                            && this.AppointmentTime.Date >= DateTime.Now.Date.AddMonths(-1)
                            && this.AppointmentTime.Date <= DateTime.Now.Date
                            && this.State != ConsultationState.Withdrawn
                            && (this.State != ConsultationState.Finished);
                        this.StartConsultationCommand.IsVisible = this.State != ConsultationState.Appointmented
                            && this.AppointmentTime.Date >= DateTime.Now.Date.AddMonths(-1)
                            && this.AppointmentTime.Date <= DateTime.Now.Date
                            && this.State != ConsultationState.Withdrawn
                            && (this.State != ConsultationState.Finished);

                        // SuperUser accounts can also delete.
                        if (this._accountDetail.Features.FirstOrDefault(x => x.Name == "SuperUser") != null)
                        {
                            this.DeleteCommand.IsVisible = true;
                        }
                        break;
                    }
                    else
                    {
                        this.UserRole = Role.Doctor;

                        // Appointmented allows arranging only; QueuingToStart allows edit and
                        // delete but not arranging; Withdrawn hides edit and delete. Any other
                        // state leaves the flags unchanged.
                        if (this.State == ConsultationState.Appointmented)
                        {
                            this.DeleteCommand.IsVisible = false;
                            this.EditCommand.IsVisible = false;
                            this.ArrangeCommand.IsVisible = true;
                        }
                        else if (this.State == ConsultationState.QueuingToStart)
                        {
                            this.DeleteCommand.IsVisible = true;
                            this.EditCommand.IsVisible = true;
                            this.ArrangeCommand.IsVisible = false;
                        }
                        else if (this.State == ConsultationState.Withdrawn)
                        {
                            this.DeleteCommand.IsVisible = false;
                            this.EditCommand.IsVisible = false;
                        }
                    }
                    break;

                // Admins get a role, but their command visibility is not changed.
                case ConsultationRoleType.Admin:
                    this.UserRole = Role.Admin;
                    break;

                case ConsultationRoleType.ReportEditor:
                    this.UserRole = Role.ReportEditor;
                    // Report editors get the report button in every state except Handled and
                    // Withdrawn.
                    if (this.State != ConsultationState.Handled && this.State != ConsultationState.Withdrawn)
                    {
                        this.ReportCommand.IsVisible = true;
                    }
                    break;
            }
            // Runs after the switch, so quality-control jurisdiction overrides whatever the role
            // branch showed.
            if (IfHasQCJurisdiction)
            {
                this.ReportCommand.IsVisible = false;
                this.ArrangeCommand.IsVisible = false;
                this.StartConsultationCommand.IsVisible = false;
                this.TripartiteConsultation.IsVisible = false;
            }
        }

        /// <summary>
        /// Takes the state as its enum name. Handled with a queuing number gives the translated
        /// state, a comma, then CurrentQueuingNumber formatted with the number; for number 3, that
        /// is the Handled text followed by the queue text containing 3. Handled without a number,
        /// and any unlisted state, is translated by its own name.
        /// </summary>
        private string GetStateDescription(string state, string queuingNumber)
        {
            if (state == ConsultationState.Handled.ToString() && !String.IsNullOrEmpty(queuingNumber))
            {
                return TranslateHelper.Translate(ConsultationState.Handled.ToString()) + "," + String.Format(TranslateHelper.Translate("CurrentQueuingNumber"), queuingNumber);
            }
            else if (state == ConsultationState.Started.ToString())
            {
                return TranslateHelper.Translate("Consultationing");
            }
            else if (state == ConsultationState.ReportUploading.ToString())
            {
                return TranslateHelper.Translate("ConsultationReportUploading");
            }
            else if (state == ConsultationState.ReportUploadFailed.ToString())
            {
                return TranslateHelper.Translate("ConsultationReportUploadFailed");
            }
            else if (state == ConsultationState.Withdrawn.ToString())
            {
                return TranslateHelper.Translate("Withdrawned");
            }
            else if (state.ToLower() == ConsultationState.Qualified.ToString().ToLower()
                || state.ToLower() == ConsultationState.Unqualified.ToString().ToLower())
            {
                return TranslateHelper.Translate("ReportQualifiedAlready");
            }

            return TranslateHelper.Translate(state.ToString());
        }

        /// <summary>
        /// Relies on the numeric order of ConsultationState. Values from Handled up to Started read
        /// Waiting, Started reads Starting, and values strictly between Started and Finished read
        /// Ended. Finished and anything outside these ranges give an empty string.
        /// </summary>
        private string GetStateDescriptionForLive(ConsultationState state)
        {
            if (state == ConsultationState.Started)
            {
                return TranslateHelper.Translate("Starting");
            }
            else if (state > ConsultationState.Started && state < ConsultationState.Finished)
            {
                return TranslateHelper.Translate("Ended");
            }
            else if (state < ConsultationState.Started && state >= ConsultationState.Handled)
            {
                return TranslateHelper.Translate("Waiting");
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Passes the manager's report info only when exactly one is loaded. With none or several,
        /// the editor page gets null.
        /// </summary>
        private async void OnExecuteReport(object obj)
        {
            try
            {
                var reportInfos = this._consultationReportManager.ConsultationReportInfos;
                var reportInfo = reportInfos?.Count == 1 ? reportInfos.FirstOrDefault() : null;

                var reportEditorPageViewModel = new ConsultationReportEditorPageViewModel(this.ConsultationRecord, reportInfo, isReportEditor: this.UserRole == Role.ReportEditor);
                await this._uiManager.ShowPageAsync<IConsultationReportEditorPageViewModel>(reportEditorPageViewModel, true);
            }
            catch (Exception exp)
            {
                Logger.WriteLineError($"{nameof(AppointmentExamRecodViewModel)}-{nameof(AppointmentExamRecodViewModel.OnExecuteReport)}:{exp}");
            }
        }

        /// <summary>
        /// A true bool argument hides the initiator page's commands; any other argument shows them.
        /// </summary>
        async public void OnStartConsultation(object obj)
        {
            try
            {
                Logger.WriteLineInfo($"{nameof(AppointmentExamRecodViewModel)} {nameof(OnStartConsultation)} button");
                // StartMeeting returns null after throttling, disconnection, a missing contact, a
                // running meeting or a failed chat creation. On the page path, the only feedback
                // is then the hint StartMeeting may already have shown.
                var contact = await this.StartMeeting();
                if (!this.IsInstantCall)
                {
                    if (contact != null)
                    {
                        var meetingInitiatorPageViewModel = new MeetingInitiatorPageViewModel(this._localChatTable, LiveTalkingMode.Live, FeatureSource.RemoteDiagnosis, null, this.ConsultationRecord.Id, this.ConsultationRecord.TerminalInfo);
                        if (obj is bool ifNeedSetting && ifNeedSetting)
                        {
                            meetingInitiatorPageViewModel.IsShowCommad = false;
                        }
                        else
                        {
                            meetingInitiatorPageViewModel.IsShowCommad = true;
                        }
                        await this._uiManager.ShowPageAsync<IMeetingInitiatorPageViewModel>(meetingInitiatorPageViewModel, false, true);
                    }
                }
                else
                {
                    // Instant calls skip the page and call the record's doctor, as a doctor
                    // recipient, on the chat table StartMeeting stored.
                    this._meetingLiveManager.MeetingInitiator.StartMeetingCall(this._localChatTable, new List<RecipientInfo>()
                    {
                        new RecipientInfo()
                        {
                            Id=this.ConsultationRecord.DoctorInfo.Id,
                            RoleType=MeetingRoleType.Docotor
                        }
                    }, this.ConsultationRecord.TerminalInfo, this.ConsultationRecord.Id, LiveTalkingMode.Live);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("OnStartConsultation error: {0}", ex));
            }
        }

        /// <summary>
        /// Reuses the chat table already kept for this contact; otherwise it asks for a new
        /// one-to-one chat. Every outcome except Success shows a hint and returns null.
        /// </summary>
        private async Task<LocalChatTable> GetLocalChatTable(LocalUserAddress contact)
        {
            var localChatTable = this._contactsManager.GetChatTablebyfriendId(contact.Id);
            if (localChatTable == null)
            {
                var createChatTableOutcome = await this._messageManager.CreateOneToOneChatAsync(contact);
                switch (createChatTableOutcome.CreateChatTableStatus)
                {
                    case CreateChatTableStatus.Success:
                        localChatTable = createChatTableOutcome.ChatTable;
                        break;
                    case CreateChatTableStatus.NotFriends:
                        this._uiManager.ShowHintMessage("NotExistingInFriendsListOfOther");
                        break;
                    case CreateChatTableStatus.Fail:
                        this._uiManager.ShowHintMessage("CreateChatTableFailed");
                        break;
                    case CreateChatTableStatus.HasInvalidUsers:
                        this._uiManager.ShowHintMessage("HasInvalidUsers");
                        break;
                }
            }
            return localChatTable;
        }

        /// <summary>
        /// Opens the consultation application page for this record.
        /// </summary>
        private async void OnArrangeConsultation(object obj)
        {
            var page = new ConsultationApplymentPageViewModel(ConsultationRecord);
            await this._uiManager.ShowPageAsync<IConsultationApplymentPageViewModel>(page);
        }
        /// <summary>
        /// Opens the appointment editor for this record. needDisposeLastPage is false, so the
        /// current page is kept.
        /// </summary>
        private async void OnEditAppointment(object obj)
        {
            var page = new AddAppointmentPageViewModel(ConsultationRecord, null);
            await this._uiManager.ShowPageAsync<IAddAppointmentPageViewModel>(page, needDisposeLastPage: false);
        }

        /// <summary>
        /// Deletes only after the user confirms with Yes, then reports success or failure with a
        /// hint. Exceptions are logged.
        /// </summary>
        private async void OnDeleteAppointment(object obj)
        {
            try
            {
                if (this._uiManager.ShowMessageBox("Warning", "DeleteConsultationHitMessage", MessageBoxButtonEnum.OKCancel) == MessageBoxResult.Yes)
                {
                    if (await this._remoteDiagnosisManager.DeleteConsultationAsync(this.ConsultationRecord.Id))
                    {
                        this._uiManager.ShowHintMessage("Success");
                    }
                    else
                    {
                        this._uiManager.ShowHintMessage("ConsultationRecordDeleteFail");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Delete consultation record error: {ex}");
            }
        }

        /// <summary>
        /// Disposes any earlier friend chooser, runs the same checks as a normal start, then opens
        /// a chooser bound to the doctor's chat table, terminal and record Id.
        /// </summary>
        public async void OnTripartiteConsultation(object obj)
        {
            if (this.chooseFriendsViewModel != null)
            {
                this.chooseFriendsViewModel.Dispose();
                this.chooseFriendsViewModel = null;
            }
            var contact = await StartMeeting();
            if (contact != null)
            {
                this.chooseFriendsViewModel = new ChooseFriendsViewModel(this._localChatTable, LiveTalkingMode.Live, FeatureSource.RemoteDiagnosis, this.ConsultationRecord.TerminalInfo, this.ConsultationRecord.Id);
                await this._uiManager.ShowPageAsync<IChooseFriendsViewModel>(chooseFriendsViewModel);
            }
        }
        /// <summary>
        /// Prepares a live consultation with the record's doctor and returns the doctor's member
        /// entry in their chat table, or null when any check fails.
        /// </summary>
        private async Task<LocalTableMember> StartMeeting()
        {
            try
            {
                // Throttle: for example, if the last start was stamped at 10:00:00.0, a call at
                // 10:00:01.5 is 1.5 seconds later, under 2, so it returns null.
                if (_prveEndTime > new DateTime(1900, 1, 1))
                {
                    if ((DateTime.Now - _prveEndTime).TotalSeconds < 2)
                    {
                        return null;
                    }
                }
                if (!this._vCloudClientManager.IsConnected)
                {
                    this._uiManager.ShowHintMessage("NetworkDisconnection");
                    return null;
                }
                var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                // The doctor must be in this account's contacts; the lookup is by DoctorInfo Id.
                var contact = this._contactsManager.ContactsAddresses.FirstOrDefault(m => m.Id == this.ConsultationRecord.DoctorInfo.Id);
                if (contact == null)
                {
                    this._uiManager.ShowHintMessage("NotExistingInFriendsListOfOther");
                    return null;
                }
                if (this._meetingLiveManager.IsMeeting)
                {
                    this._uiManager.ShowHintMessage("ConsultationInProcess");
                    return null;
                }
                // Old subscriptions are cleared before the accept handler is attached. The
                // throttle time is stamped only after every check has passed, so refused attempts
                // do not start the two-second window.
                this.ClearChatLiveSubscripitons();
                this._meetingLiveManager.MeetingInitiator.AcceptMeetingNotificationArrived += this.OnAcceptMeetingNotificationArrived;
                _prveEndTime = DateTime.Now;
                var localChatTable = await this.GetLocalChatTable(contact);
                if (localChatTable != null)
                {
                    if (!localChatTable.TableMembers.Any())
                    {
                        // A table with no loaded members is filled from local storage by its table
                        // Id before the doctor's membership is looked up.
                        localChatTable.TableMembers = this._localDataManager.GetMany<LocalTableMember>(m => m.TableId == localChatTable.Id);
                    }
                    this._localChatTable = localChatTable;
                    // Returns the doctor's entry in that table; null here means the doctor is not
                    // among its members.
                    return localChatTable.TableMembers.FirstOrDefault(f => f.MemberId == ConsultationRecord.DoctorInfo.Id);

                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("OnStartConsultation error: {0}", ex));
            }
            return null;
        }

        /// <summary>
        /// Opens the consultation chat page once the doctor accepts the meeting started from this
        /// row.
        /// </summary>
        private void OnAcceptMeetingNotificationArrived(object sender, AcceptMeetingNotification e)
        {
            // One-shot: the handler removes itself first, so a later acceptance needs a new
            // StartMeeting.
            this._meetingLiveManager.MeetingInitiator.AcceptMeetingNotificationArrived -= OnAcceptMeetingNotificationArrived;
            // Proceeds only when the stored chat table is the room of the meeting's expert member.
            if (this._localChatTable == null || this._localChatTable.Id != this._meetingLiveManager.ConsultationInfo.MeetingMemberInfos.FirstOrDefault(f => f.RoleType == MeetingRoleType.Expert).RoomId)
            {
                return;
            }

            this._remoteDiagnosisManager.IsExpert = true;
            var chatTableAppointmentPrageViewModel = new ChatTableAppointmentPageViewModel(this._localChatTable, this.ConsultationRecord.Id, this.ConsultationRecord.TerminalInfo.Id, isExpert: true, this._localChatTable.Id, isCurrentConsultation: true, e.SubscriberId);
            // The work is run on the UI dispatcher. The state update to Started is awaited before
            // the chat page opens, and IsConsultating is set only after the page is shown.
            this._platformManager.MainDispatcher.Invoke(async () =>
            {
                try
                {
                    await this._remoteDiagnosisManager.UpdateConsultationStateAsync(this.ConsultationRecord.Id, ConsultationState.Started);
                    await this._uiManager.ShowPageAsync<IChatTableAppointmentViewModel>(chatTableAppointmentPrageViewModel, needDisposeLastPage: false);
                    this._remoteDiagnosisManager.IsConsultating = true;
                    ChatTablePageViewModel.ChatRoomViewModel.OnLoadEndChanged();
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Show ChatTableAppointmentPage error: {ex}");
                }
            });
        }

    }
}
