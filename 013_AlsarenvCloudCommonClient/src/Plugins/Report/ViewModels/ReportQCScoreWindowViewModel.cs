/*
 * Drives the window where a reviewer scores a report's quality control in five items and writes an
 * opinion. On construction it subscribes to events on the shared Remedical client and loads the
 * report's first existing QC record through refreshQCList. Each item setter normalizes its text
 * and raises a private event that recomputes the running total shown as ComprehensiveScoreEdit.
 * Submitting validates the items and opinion, then adds or edits the record depending on the
 * Remedical client's LoadOpinionIntoReportTextbox flag, updates the report's quality state and
 * logo, detaches the handlers and closes; closing also detaches them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels
{
    public class ReportQCScoreWindowViewModel: BasePageViewModel
    {
        private double _selectedScore;
        private IPlatformManager _platFormManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        private ILocalDataManager localDataManager;
        /// <summary>
        /// The logged-in account id captured at construction; it is sent with add and edit calls
        /// and compared with the loaded record's author.
        /// </summary>
        private string AccountId;
        private string _qcOpnion;
        private bool _ifShowTextBox;
        private IExamDataManager examDataManager;
        private string _essentialInformation;
        private string _reportDescriptionAndMeasurement;
        private string _ultrasonicPrompt;
        private string _theReportImageIsClear;
        private string _other;
        private string _comprehensiveScore;
        private string _comprehensiveScoreEdit;
        private string ReportId;
        private ReportInfo ReportInfo;
        /// <summary>
        /// The report's loaded QC record, or null when none exists; refreshQCList sets it to null
        /// before each fetch.
        /// </summary>
        private QCRecordOfReport _qCRecordOfReport;
        private readonly IAccountManager _accountManager;
        private IUIManager _uiManager;
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        /// <summary>
        /// Resolved from the same manager type as _newReportManager; quality-state updates go
        /// through this field and logo updates through the other.
        /// </summary>
        private readonly INewReportManager _reportManager;
        private readonly INewReportManager _newReportManager;

        public ButtonCommand CloseQCCommand { get; }
        public ButtonCommand SubmitCommand { get; set; }
        public List<double> QCScoresItems { get; set; }

        public double SelectedScore
		{
			get { return _selectedScore; }
			set
			{
				if (_selectedScore != value)
				{
					_selectedScore = value;
				}
                // Raises the change notification even when the value is unchanged.
                OnPropertyChanged(() => SelectedScore);
			}
		}

        public IUIManager uIManager
        {
            get { return _uiManager; }
        }

        public string QCOpinion
        {
            get
            {
                return _qcOpnion;
            }
            set
            {
                if (_qcOpnion != value)
                {                    
                    _qcOpnion = value;
                }
                OnPropertyChanged(() => QCOpinion);
            }
        }

        public bool IfShowTextBox
        {
            get
            {
                return _ifShowTextBox;
            }
            set
            {
                if (_ifShowTextBox != value)
                {
                    _ifShowTextBox = value;
                }
                OnPropertyChanged(() => IfShowTextBox);
            }
        }


        /// <summary>
        /// Raised by all five score item setters; the constructor attaches the handler that
        /// recomputes ComprehensiveScoreEdit.
        /// </summary>
        private event EventHandler OnScoreCHangedHandler;


        /// <summary>
        /// Text that passes IsNumber is stored as one-decimal text, so "8" becomes "8.0"; any other
        /// text, including null, is stored as "". Nothing happens when the same value is set again.
        /// </summary>
        public string EssentialInformation
        {
            get { return _essentialInformation; }
            set
            {
                if (_essentialInformation != value)
                {
                    if (IsNumber(value))
                    {
                        _essentialInformation = FormatString(value);
                    }
                    else
                    {
                        _essentialInformation = "";
                    }

                    OnScoreCHangedHandler?.Invoke(this, null);
                    OnPropertyChanged(() => EssentialInformation);
                }
            }
        }

        /// <summary>
        /// Same normalize-then-recompute rule as EssentialInformation; this is the second item,
        /// sent with Sort 1.
        /// </summary>
        public string ReportDescriptionAndMeasurement
        {
            get { return _reportDescriptionAndMeasurement; }
            set
            {
                if (_reportDescriptionAndMeasurement != value)
                {
                    if (IsNumber(value))
                    {
                        _reportDescriptionAndMeasurement = FormatString(value);
                    }
                    else
                    {
                        _reportDescriptionAndMeasurement = "";
                    }

                    OnScoreCHangedHandler?.Invoke(this, null);
                    OnPropertyChanged(() => ReportDescriptionAndMeasurement);
                }
            }
        }

        public string UltrasonicPrompt
        {
            get { return _ultrasonicPrompt; }
            set
            {
                if (_ultrasonicPrompt != value)
                {
                    if (IsNumber(value))
                    {
                        _ultrasonicPrompt = FormatString(value);
                    }
                    else
                    {
                        _ultrasonicPrompt = "";
                    }

                    OnScoreCHangedHandler?.Invoke(this, null);
                    OnPropertyChanged(() => UltrasonicPrompt);
                }
            }
        }

        /// <summary>
        /// Fourth item, sent with Sort 3 and read from ScoreItems[3] on load.
        /// </summary>
        public string TheReportImageIsClear
        {
            get { return _theReportImageIsClear; }
            set
            {
                if (_theReportImageIsClear != value)
                {
                    if (IsNumber(value))
                    {
                        _theReportImageIsClear = FormatString(value);
                    }
                    else
                    {
                        _theReportImageIsClear = "";
                    }

                    OnScoreCHangedHandler?.Invoke(this, null);
                    OnPropertyChanged(() => TheReportImageIsClear);
                }
            }
        }

        /// <summary>
        /// Fifth and last item, sent with Sort 4; like the others it accepts only text that
        /// IsNumber approves.
        /// </summary>
        public string Other
        {
            get { return _other; }
            set
            {
                if (_other != value)
                {
                    if (IsNumber(value))
                    {
                        _other = FormatString(value);
                    }
                    else
                    {
                        _other = "";
                    }

                    OnScoreCHangedHandler?.Invoke(this, null);
                    OnPropertyChanged(() => Other);
                }
            }
        }

        /// <summary>
        /// Unlike the item setters, this one checks no equality, stores a valid number without
        /// reformatting and raises no score-changed event.
        /// </summary>
        public string ComprehensiveScore
        {
            get { return _comprehensiveScore; }
            set
            {
                if (IsNumber(value))
                {
                    _comprehensiveScore = value;
                }
                else
                {
                    _comprehensiveScore = "";
                }
                OnPropertyChanged(() => ComprehensiveScore);
            }
        }

        /// <summary>
        /// Running total of the five items, written by the score-changed handler; it accepts any
        /// text unchecked.
        /// </summary>
        public string ComprehensiveScoreEdit
        {
            get { return _comprehensiveScoreEdit; }
            set
            {

                _comprehensiveScoreEdit = value;
                OnPropertyChanged(() => ComprehensiveScoreEdit);
            }
        }

        public QCRecordOfReport QCRecordOfReport
        {
            get
            {
                return _qCRecordOfReport;
            }
            set
            {
                if (_qCRecordOfReport != value)
                {
                    _qCRecordOfReport = value;
                    OnPropertyChanged(() => QCRecordOfReport);
                }
            }
        }

        /// <summary>
        /// Rebuilt from scratch on every submit, holding five entries in Sort order 0 to 4.
        /// </summary>
        public List<ReportQualityControlScoreItemClientMessage> ScoreItems { get; set; }        

        public ReportQCScoreWindowViewModel(ReportInfo reportInfo)
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            examDataManager = AppManager.Instance.GetManager<IExamDataManager>();

            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

            localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            _platFormManager = AppManager.Instance.GetManager<IPlatformManager>();

            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();

            _reportManager = AppManager.Instance.GetManager<INewReportManager>();

            _newReportManager = AppManager.Instance.GetManager<INewReportManager>();

            SubmitCommand = new ButtonCommand(OnClickSubmitQC, "Commit");

            AccountId = localDataManager.AccountId;

            ScoreItems = new List<ReportQualityControlScoreItemClientMessage>();

            // Attached before any item setter runs, so the resets inside refreshQCList already
            // update the total.
            OnScoreCHangedHandler += QCScrorePageViewModel_OnScoreCHangedHandler;

            // These subscribe to the shared Remedical client and are removed when the window is
            // closed, so a closed window stops receiving its events.
            _vCloudClientManager.Remedical.IfShowReportTextBoxHandler += Remedical_IfShowReportTextBoxHandler;

            _vCloudClientManager.Remedical.LoadOpinionIntoReportTextboxHandler += Remedical_LoadOpinionIntoReportTextboxHandler;

            _vCloudClientManager.Remedical.OnDeleteReportQC += Remedical_OnDeleteReportQC;

            // ReportId must be set before refreshQCList, because that method fetches by ReportId.
            ReportId = reportInfo.Id;

            ReportInfo = reportInfo;

            // refreshQCList is async void, so the constructor returns before the fetch finishes
            // and the record appears later.
            refreshQCList();

            CloseQCCommand= new ButtonCommand(OnCloseQCCommand, "Close");
        }
        //取消
        private void OnCloseQCCommand(object obj)
        {
            // Detaches before hiding so the closed window stops reacting to the shared client.
            UnsubscribeRemedicalEvents();
            IsVisible = false;
        }

        private void UnsubscribeRemedicalEvents()
        {
            _vCloudClientManager.Remedical.IfShowReportTextBoxHandler -= Remedical_IfShowReportTextBoxHandler;
            _vCloudClientManager.Remedical.LoadOpinionIntoReportTextboxHandler -= Remedical_LoadOpinionIntoReportTextboxHandler;
            _vCloudClientManager.Remedical.OnDeleteReportQC -= Remedical_OnDeleteReportQC;
        }

        /// <summary>
        /// A deleted record means the window must reload what the server now holds for this report.
        /// </summary>
        private void Remedical_OnDeleteReportQC(object sender, EventArgs e)
        {
            refreshQCList();
        }

        private void Remedical_IfShowReportTextBoxHandler(object sender, EventArgs e)
        {            
           // Visibility arrives as text on the shared client; any value other than "Visible" hides
           // the text box.
           IfShowTextBox = _vCloudClientManager.Remedical.IfShowTextBox == "Visible";            
        }

        private void QCScrorePageViewModel_OnScoreCHangedHandler(object sender, EventArgs e)
        {
            // Empty items count as 0; for example "8.0", "9.5", "10.0", "7.0" and "6.0" give 40.5,
            // shown as "40.5".
            ComprehensiveScoreEdit = string.Format("{0:N1}", StringToDouble(EssentialInformation) + StringToDouble(ReportDescriptionAndMeasurement) + StringToDouble(UltrasonicPrompt) + StringToDouble(TheReportImageIsClear) + StringToDouble(Other));
        }

        private string FormatString(string str)
        {
            // Only called after IsNumber succeeds, so the conversion has digit text; N1 keeps one
            // decimal using the current culture's separators.
            return string.Format("{0:N1}", Convert.ToDouble(str));
        }

        private double StringToDouble(string str)
        {
            // Lets cleared items count as zero in the total instead of failing conversion.
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }
            return Convert.ToDouble(str);
        }

        /// <summary>
        /// Accepts plain non-negative decimals written with a point: "0", "00", ".5", "0.5" and
        /// "12.25" pass, while "007", "5.", "-3" and "1e3" fail.
        /// </summary>
        public bool IsNumber(string number)
        {
            if (string.IsNullOrEmpty(number))
            {
                return false;
            }
            string intMatch = "^[0]*([.]\\d+)?$";
            string decimalsMatch = "^[1-9][0-9]*([.]\\d+)?$";

            Regex reg = new Regex(intMatch); //小数点前0个或多个0，小数点后1个或多个数都符合条件1
            Regex reg2 = new Regex(decimalsMatch);//任意1个非0开头的数，可带小数，都符合条件2

            return reg.IsMatch(number) || reg2.IsMatch(number);
        }

        public void ClearData()
        {
            // The opinion is bound to the UI, so it is cleared on the main dispatcher.
            _platFormManager.MainDispatcher.Invoke(() =>
            {
                QCOpinion = "";
            });
        }

        private void Remedical_LoadOpinionIntoReportTextboxHandler(object sender, EventArgs e)
        {
            // The sender is cast to bool, so this event must be raised with a boolean sender; the
            // form is filled only when it is true and the loaded record belongs to the current
            // account.
            if((bool)sender == true && QCRecordOfReport !=null && QCRecordOfReport.Id == AccountId)
            {
                QCOpinion = QCRecordOfReport.QCOpinions;
                SelectedScore = QCRecordOfReport.QCScore;
                // The overall score is copied from QCScore as plain text, not from the item sum.
                ComprehensiveScore = QCRecordOfReport.QCScore.ToString();
                // Each item goes through its setter, so "8" becomes "8.0" and the total is
                // recomputed once per item.
                EssentialInformation = QCRecordOfReport.EssentialInformation.ToString();
                ReportDescriptionAndMeasurement = QCRecordOfReport.ReportDescriptionAndMeasurement.ToString();
                UltrasonicPrompt = QCRecordOfReport.UltrasonicPrompt.ToString();
                TheReportImageIsClear = QCRecordOfReport.TheReportImageIsClear.ToString();
                Other = QCRecordOfReport.Other.ToString();
                // Opens the editable area so the loaded values can be changed and resubmitted.
                IfShowTextBox = true;
            }
        }
        
        public  async Task<ReportGetQCDataByIdResult> ReportGetQCDataByIReportId(string reportId)
        {
            return await _vCloudClientManager.Remedical.ReportGetQualityControlDatasById(reportId);
        }
        /// <summary>
        /// 获取质控
        /// </summary>
        public async void refreshQCList()
        {
            // Clears the record and all fields on the UI thread before fetching; resetting the
            // items to "" also drops the total to "0.0".
            _platFormManager.MainDispatcher.Invoke(() =>
            {
               QCRecordOfReport = null;
               QCOpinion = "";               
               EssentialInformation = "";
               ReportDescriptionAndMeasurement = "";
               UltrasonicPrompt = "";
               TheReportImageIsClear = "";
               Other = "";   
            });

            var list = await ReportGetQCDataByIReportId(ReportId);
          
            if(list != null)
            {
                // Only the first QC record of the report is shown; later ones are ignored.
                var qcRecord = list.QualityControlDatas?.FirstOrDefault();
                if (qcRecord != null)
                {
                    // The record's author id becomes QCRecordOfReport.Id, which decides whether
                    // its edit and delete buttons appear.
                    var recordOfReportModel = new QCRecordOfReport(qcRecord.ControlPersonId, ReportId);
                    {
                        var recordOfReport = recordOfReportModel;
                        recordOfReport.ReportId = ReportId;
                        recordOfReport.QCOpinions = qcRecord.Opinion;
                        recordOfReport.QCScore = qcRecord.Score;
                        recordOfReport.QCPersonnel = qcRecord.ControlPersonName;
                        // The server time is shown in local time with a fixed 24-hour pattern.
                        recordOfReport.QCTime = qcRecord.ControlTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                        recordOfReport.ComprehensiveScore = qcRecord.Score;
                        // Reads items by position, so the returned ScoreItems must hold at least
                        // five entries ordered like the Sort values 0 to 4 used on submit.
                        recordOfReport.EssentialInformation = qcRecord.ScoreItems[0].Score;        
                        recordOfReport.ReportDescriptionAndMeasurement = qcRecord.ScoreItems[1].Score;       
                        recordOfReport.UltrasonicPrompt = qcRecord.ScoreItems[2].Score;      
                        recordOfReport.TheReportImageIsClear = qcRecord.ScoreItems[3].Score;      
                        recordOfReport.Other = qcRecord.ScoreItems[4].Score;
                    }
                    QCRecordOfReport = recordOfReportModel;
                }

                // The input area opens only when the report has no record and the account has both
                // QC jurisdiction and QC permission; when the fetch returns null the area keeps
                // its state.
                if (QCRecordOfReport == null && _vCloudClientManager.Remedical.IfCurrenntAccountHasQualityControlJurisdiction()
                    && _accountManager.ifHasQCPermission)
                {
                    IfShowTextBox = true;
                }
                else
                {
                    IfShowTextBox = false;
                }
            }           
        }

        public async void OnClickSubmitQC(object obj)
        {
            // Invalid text has already become "" in the setters, so this also rejects non-numeric
            // entries.
            if (string.IsNullOrEmpty(EssentialInformation) || string.IsNullOrEmpty(ReportDescriptionAndMeasurement) || string.IsNullOrEmpty(UltrasonicPrompt)
                || string.IsNullOrEmpty(TheReportImageIsClear) || string.IsNullOrEmpty(Other))
            {
                uIManager.ShowHintMessage(TranslateHelper.Translate("AllScoringItemsCannotBeEmpty"));
                return;
            }

            ScoreItems.Clear();
            ReportQualityControlScoreItemClientMessage item = new ReportQualityControlScoreItemClientMessage();
            ReportQualityControlScoreItemClientMessage item2 = new ReportQualityControlScoreItemClientMessage();
            ReportQualityControlScoreItemClientMessage item3 = new ReportQualityControlScoreItemClientMessage();
            ReportQualityControlScoreItemClientMessage item4 = new ReportQualityControlScoreItemClientMessage();
            ReportQualityControlScoreItemClientMessage item5 = new ReportQualityControlScoreItemClientMessage();
            // Sort 0 to 4 matches the positions refreshQCList reads back from the server.
            item.Sort = 0;
            item.Score = StringToDouble(EssentialInformation);
            item2.Sort = 1;
            item2.Score = StringToDouble(ReportDescriptionAndMeasurement);
            item3.Sort = 2;
            item3.Score = StringToDouble(UltrasonicPrompt);
            item4.Sort = 3;
            item4.Score = StringToDouble(TheReportImageIsClear);
            item5.Sort = 4;
            item5.Score = StringToDouble(Other);
            ScoreItems.Add(item);
            ScoreItems.Add(item2);
            ScoreItems.Add(item3);
            ScoreItems.Add(item4);
            ScoreItems.Add(item5);

            // Each item may be at most 10, so the total can reach at most 50; negatives cannot get
            // past IsNumber.
            if (item.Score > 10 || item2.Score > 10 || item3.Score > 10 || item4.Score > 10 || item5.Score > 10)
            {
                uIManager.ShowHintMessage(TranslateHelper.Translate("OutOfRange"));
                return;
            }    

            // Only an exactly empty opinion is rejected here.
            if(QCOpinion == "")
            {
                uIManager.ShowHintMessage(TranslateHelper.Translate("QCOpinionNull"));
                return;
            }          

            // The flag is true only after the record's edit command; otherwise a new record is
            // added.
            if(_vCloudClientManager.Remedical.LoadOpinionIntoReportTextbox == false)
            {
                if(await _vCloudClientManager.Remedical.ReportAddQC(ReportId, AccountId, QCOpinion, ScoreItems) == false)
                {
                    uIManager.ShowHintMessage(TranslateHelper.Translate("QCFailed"));
                    return;
                }
                else
                {
                    uIManager.ShowHintMessage(TranslateHelper.Translate("QCSuccess"));

                    // Not awaited, so the reload runs alongside the quality-state update and the
                    // window closing.
                    refreshQCList();
                    var status = await _reportManager.SetReportQualtityState(ReportInfo.Id, QualifiedState.Qualified, QualityType.QC);

                    _newReportManager.SetIfShowQCLogoOnReport(ReportInfo.Id, true);

                    // Handlers are detached before the close request, as on the close command.
                    UnsubscribeRemedicalEvents();
                    OnClosedRequest();

                    // Reset so the next window starts in add mode.
                    _vCloudClientManager.Remedical.LoadOpinionIntoReportTextbox = false;
                }
            }
            else
            {
                // Edit mode sends the same payload as add, keyed by report and current account.
                if(await _vCloudClientManager.Remedical.ReportEditQC(ReportId, AccountId, QCOpinion, ScoreItems) == false)
                {
                    uIManager.ShowHintMessage(TranslateHelper.Translate("QCFailed"));
                    return;
                }
                else
                {
                    uIManager.ShowHintMessage(TranslateHelper.Translate("QCSuccess")); 

                    refreshQCList();

                    var status = await _reportManager.SetReportQualtityState(ReportInfo.Id, QualifiedState.Qualified, QualityType.QC);

                    _newReportManager.SetIfShowQCLogoOnReport(ReportInfo.Id, true);

                    UnsubscribeRemedicalEvents();
                    OnClosedRequest();

                    _vCloudClientManager.Remedical.LoadOpinionIntoReportTextbox = false;
                }               
            }
        }
    }
}
