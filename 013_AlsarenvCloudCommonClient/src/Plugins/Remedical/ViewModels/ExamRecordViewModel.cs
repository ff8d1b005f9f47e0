/*
 * Wraps one ExamRecord for a list row. The constructor copies display values from the record,
 * resolves managers from AppManager, builds the row's button commands and sets their visibility
 * from platform, cart-system version, data source and account features. Row state then changes
 * through the IsFinished setter and the handlers for report-upload and quality events, which
 * recompute report upload state, AI-diagnosis visibility, forwarding and filter visibility.
 * Command handlers finish, recover, delete, share or open reports, and raise paired Started and
 * Ended events around the long operations. Selection is shared through the exam data manager's
 * SelectedIds list, and the event subscriptions made in the constructor are removed in DoDispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Managers.Report;
using Alsaren.vCloud.Common.Client.Managers.Remedical;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// 检查记录视图模型
    /// </summary>
    public class ExamRecordViewModel : ViewModel
    {
        /// <summary>
        /// 获取检测记录对象
        /// </summary>
        public ExamRecord ExamRecord { get; }

        /// <summary>
        /// 筛选项
        /// </summary>
        public List<string> FilterItems { get; }

        /// <summary>
        /// 颈动脉3D
        /// </summary>
        public bool IsCarotid3D { get; private set; }

        /// <summary>
        /// 患者编号
        /// </summary>
        public string PatientId { get; }

        /// <summary>
        /// 患者姓名
        /// </summary>
        public string PatientName { get; }

        /// <summary>
        /// 来源
        /// </summary>
        public string WhereFrom { get; }

        /// <summary>
        /// 质控状态
        /// </summary>
        public string QCState { get; }

        /// <summary>
        /// 检查记录唯一标识
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// 检查记录创建时间
        /// </summary>
        public DateTime CreateTime { get; }

        /// <summary>
        /// 质量评分
        /// </summary>
        public double QualifiedScore { get; }

        /// <summary>
        /// 前景色
        /// </summary>
        public string ForegroundColor { get; }

        /// <summary>
        /// 过滤方式
        /// </summary>
        public string FilterType
        {
            get => _filterType;
            set
            {
                // Only a changed value is stored and announced, so setting the same filter twice
                // raises no notification.
                if (_filterType != value)
                {
                    _filterType = value;
                    OnPropertyChanged(() => FilterType);
                }
            }
        }

        /// <summary>
        /// 报告命令
        /// </summary>
        public ButtonCommand ReportCommand { get; set; }

        /// <summary>
        /// 结束命令
        /// </summary>
        public ButtonCommand FinishCommand { get; set; }

        /// <summary>
        /// 恢复命令
        /// </summary>
        public ButtonCommand RecoverCommand { get; set; }

        /// <summary>
        /// 分享命令
        /// </summary>
        public ButtonCommand ShareCommand { get; }

        /// <summary>
        /// 删除记录命令
        /// </summary>
        public ButtonCommand DeleteCommand { get; }

        /// <summary>
        /// 图像采集命令
        /// </summary>
        public ButtonCommand ImageAcquisitionCommand { get; }

        /// <summary>
        /// 病例信息命令
        /// </summary>
        public ButtonCommand CaseInfoCommand { get; }

        /// <summary>
        /// 检查记录开始完成事件
        /// </summary>
        public event EventHandler ExamRecordFinishStarted;

        /// <summary>
        /// 检查记录完成事件
        /// </summary>
        public event EventHandler ExamRecordFinishEnded;

        /// <summary>
        /// 检查记录开始恢复事件
        /// </summary>
        public event EventHandler ExamRecordRecoverStarted;

        /// <summary>
        /// 检查记录完成恢复事件
        /// </summary>
        public event EventHandler ExamRecordRecoverEnded;

        /// <summary>
        /// 检查记录开始删除事件
        /// </summary>
        public event EventHandler ExamRecordDeleteStarted;

        /// <summary>
        /// 检查记录完成删除事件
        /// </summary>
        public event EventHandler ExamRecordDeleteEnded;

        /// <summary>
        /// 是否选择全部更改事件
        /// </summary>
        public event EventHandler<bool> OnIsCheckedAllChanged;

        /// <summary>
        /// 检查记录是否完成
        /// </summary>
        public bool IsFinished
        {
            get => _isFinished;

            // Reads the commands created in the constructor, so it cannot be assigned before
            // construction finishes. Assigning it switches the visible commands between the open
            // set (finish, report, share, image acquisition) and the finished set (recover).
            set
            {
                _isFinished = value;
                FinishCommand.IsVisible = !_isFinished;
                ReportCommand.IsVisible = !_isFinished;
                // Share is shown only for an open record, outside the all-in-one version, and only
                // when the current account has no feature named ReportAuditor.
                ShareCommand.IsVisible = !_isFinished && !_clientConfigureManager.IsAllInOneVersion &&
                                         _accountManager.CurrentAccountDetail.Features.FirstOrDefault(x =>
                                             x.Name == "ReportAuditor") == null;
                RecoverCommand.IsVisible = _isFinished;
                // Image acquisition needs an open real-time-video record on the cart-system
                // version. Because configurationManager is null off PC, the command stays hidden
                // there.
                ImageAcquisitionCommand.IsVisible = !_isFinished &&
                                                    ExamRecord.ExamDatasource == ExamDatasource.RealTimeVideo &&
                                                    configurationManager != null &&
                                                    configurationManager.IsCartSystemVersion;
                // Upload state is changed only for records whose report was uploaded. A finished
                // record takes the tracked upload info's state when there is one, and an open
                // record goes back to waiting.
                if (ExamRecord.ReportUploaded)
                {
                    if (_isFinished)
                    {
                        if (_uploadInfo != null)
                        {
                            ReportUploadState = _uploadInfo.UploadState;
                        }
                    }
                    else
                    {
                        ReportUploadState = UploadState.ReportWaitForUpload;
                    }
                }



                // Runs after ReportUploadState is settled, because AI visibility, forwarding and
                // HasReport all read it together with IsFinished.
                UpdateAIDiagnosisVisible();

                OnPropertyChanged(() => IsFinished);
                // The filter is shown only for open records that have the AI feature. The extra
                // notification below fires even when the value did not change, since the private
                // setter stays silent in that case.
                IsFilterVisible = HasAIFeature && !IsFinished;
                OnPropertyChanged(() => IsFilterVisible);
            }
        }

        /// <summary>
        /// Set from the tracked upload info or, for uploaded records without one, from IsFinished.
        /// It drives AI visibility, forwarding and HasReport.
        /// </summary>
        public UploadState ReportUploadState { get; private set; }

        /// <summary>
        /// Copied once from the record in the constructor and not updated afterwards.
        /// </summary>
        public EnumAiDiagnosisStatus AiDiagnosisStatus { get; private set; }

        /// <summary>
        /// 重试上传报告命令
        /// </summary>
        public ButtonCommand RetryUploadReportCommand { get; }

        /// <summary>
        /// 质控是否完成
        /// </summary>
        public bool IsQualityDone
        {
            get => _isQualityDone;

            set
            {
                // Raises a change notification on every assignment, even when the value is
                // unchanged.
                _isQualityDone = value;
                OnPropertyChanged(() => IsQualityDone);
            }
        }

        /// <summary>
        /// Takes the chosen filter name as its command parameter and hands it to OnFilterExam.
        /// </summary>
        public ButtonCommand FilterExamCommand { get; }

        /// <summary>
        /// True only when the tracked upload info reports a failed upload. It is updated in
        /// UpdateReportUploadInfo.
        /// </summary>
        public bool IsReportUploadFailed { get; private set; }

        /// <summary>
        /// AI诊断是否显示
        /// </summary>
        public bool IsAIDiagnosisVisible
        {
            get => _isAIDiagnosisVisible;

            private set
            {
                if (_isAIDiagnosisVisible != value)
                {
                    _isAIDiagnosisVisible = value;
                    OnPropertyChanged(() => IsAIDiagnosisVisible);
                }
            }
        }

        /// <summary>
        /// Set by UpdateAIDiagnosisVisible for real-time-video records, and by OnForward after a
        /// share page forwards the record.
        /// </summary>
        public bool IsForward
        {
            get => _isForward;
            set
            {
                if (_isForward != value)
                {
                    _isForward = value;
                    OnPropertyChanged(() => IsForward);
                }
            }
        }

        /// <summary>
        /// Recomputed in UpdateAIDiagnosisVisible. For an open record it is true only while the
        /// upload waits; for a finished record it mirrors the record's flag.
        /// </summary>
        public bool HasReport
        {
            get => _hasReport;
            set
            {
                if (_hasReport != value)
                {
                    _hasReport = value;
                    OnPropertyChanged(() => HasReport);
                }
            }
        }

        /// <summary>
        /// True only when the account has AI diagnosis and the AIDiagnosis system parameter is on.
        /// </summary>
        public bool HasAIFeature
        {
            get => _hasAIFeature;

            private set
            {
                if (_hasAIFeature != value)
                {
                    _hasAIFeature = value;
                    OnPropertyChanged(() => HasAIFeature);
                }
            }
        }

        /// <summary>
        /// Filled from the record in InitialAIDiagnosisInfoList. The setter raises a notification
        /// only when a different collection instance is assigned, not when items inside it change.
        /// </summary>
        public ObservableCollection<AIDiagnosisRecordInfo> AIDiagnosisInfos
        {
            get => _aiDiagnosisInfos;

            set
            {
                if (value != _aiDiagnosisInfos)
                {
                    _aiDiagnosisInfos = value;
                    OnPropertyChanged(() => AIDiagnosisInfos);
                }
            }
        }

        public bool IsFilterVisible
        {
            get => _isFilterVisible;

            private set
            {
                if (_isFilterVisible != value)
                {
                    _isFilterVisible = value;
                    OnPropertyChanged(() => IsFilterVisible);
                }
            }
        }

        /// <summary>
        /// Always raises a change notification, even for an unchanged value. OnFilterExam sets it
        /// to false after a choice is made.
        /// </summary>
        public bool IsFilterOpen
        {
            get => _isFilterOpen;

            set
            {
                _isFilterOpen = value;
                OnPropertyChanged(() => IsFilterOpen);
            }
        }

        /// <summary>
        /// Mirrors the row's check state into the exam data manager's SelectedIds list, which every
        /// row view model adds to and removes from, and then notifies that manager.
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                }

                // Checking adds Id only once. With an empty list, Id is added directly. Otherwise
                // the loop stops at a matching entry, and Id is appended only when the last entry
                // fails to match. Example: with the list [a, b] and Id c, i=0 does not match, i=1
                // is the last index and does not match, so c is added; the next pass meets c and
                // breaks.
                if (value && _examDataManager != null)
                {
                    if (_examDataManager.SelectedIds.Count == 0)
                    {
                        _examDataManager.SelectedIds.Add(Id);
                    }
                    else if (_examDataManager.SelectedIds.Count > 0)
                    {
                        for (var i = 0; i < _examDataManager.SelectedIds.Count; i++)
                        {
                            if (_examDataManager.SelectedIds[i] != Id)
                            {
                                if (i == _examDataManager.SelectedIds.Count - 1)
                                {
                                    _examDataManager.SelectedIds.Add(Id);
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                else if (!value && _examDataManager != null)
                {
                    // Unchecking any single row clears the check-all flag, and then every entry
                    // equal to Id is removed.
                    if (_examDataManager.IfCheckedAll)
                    {
                        _examDataManager.IfCheckedAll = false;
                    }

                    if (_examDataManager.SelectedIds.Count != 0 && _examDataManager.SelectedIds.Count > 0)
                    {
                        for (var i = 0; i < _examDataManager.SelectedIds.Count; i++)
                        {
                            if (_examDataManager.SelectedIds[i] == Id)
                            {
                                _examDataManager.SelectedIds.Remove(Id);
                            }
                        }
                    }
                }

                // Runs for checks and unchecks alike. It is skipped while the manager is null, as
                // happens in the constructor's first line.
                _examDataManager?.OnIsCheckedChanged();
                OnPropertyChanged(() => IsChecked);
            }
        }

        #region private
        /// <summary>
        /// Static, so it is resolved once for the type. The IsFinished setter reads
        /// IsAllInOneVersion from it on every platform, unlike configurationManager below.
        /// </summary>
        private static IClientConfigurationManager _clientConfigureManager =
            AppManager.Instance.GetManager<IClientConfigurationManager>();

        public RealTimeVideoViewModel RealTimeVideoViewModel;
        private readonly IUIManager _uiManager;
        private readonly IPlatformManager _platformManager;
        private readonly IAccountManager _accountManager;
        private readonly ISystemManager _systemManager;
        private readonly IExamRecordManager _examRecordManager;
        private readonly IExamDataManager _examDataManager;
        /// <summary>
        /// Set only on PC, together with configurationManager. Its local patient list is used for
        /// delete visibility, local-record marking and local deletion.
        /// </summary>
        private ICreateNewExamManager _createNewExamManager;
        /// <summary>
        /// Resolved only on PC and null elsewhere, so each cart-system check tests it for null
        /// first.
        /// </summary>
        private readonly IClientConfigurationManager configurationManager;
        /// <summary>
        /// Resolved only for real-time-video records on the cart-system version, which is the only
        /// case where the image acquisition command is shown.
        /// </summary>
        private IRealTimeVideoManager _realTimeVideoManager;
        private INewReportManager _newReportManager;
        /// <summary>
        /// Shared uploader taken from the report manager. Its UploadStateChanged event fires for
        /// all records and is filtered by record Id in ReportUploadStateChanged.
        /// </summary>
        private readonly NewReportUploader _reportUploader;
        /// <summary>
        /// System parameter named AIDiagnosis. When it is null, AI diagnosis counts as off.
        /// </summary>
        private readonly BoolParameter _aiDiagnosis;
        /// <summary>
        /// Enum name of AIFilterType.All. It stands for no filtering and is sent to the data
        /// manager as an empty string.
        /// </summary>
        private readonly string _defaultAiFilter;
        private bool _isFinished;
        private bool _hasAIFeature;
        private bool _isFilterVisible;
        private bool _isFilterOpen;
        private bool _isAIDiagnosisVisible;
        /// <summary>
        /// This record's upload info from the uploader. It is replaced whenever the uploader
        /// reports a change for this record, and it may be null when nothing is tracked.
        /// </summary>
        private UploadInfo _uploadInfo;
        private string _filterType;
        private bool _isQualityDone;
        private bool _isForward;

        private ObservableCollection<AIDiagnosisRecordInfo> _aiDiagnosisInfos;
        private bool _isVisible;
        public bool _isChecked;
        private ShareExamRecordToFriendsPageViewModel shareExamRecordToFriendsPageViewModel;
        private bool _hasReport;
        #endregion

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="examRecord"></param>
        public ExamRecordViewModel(ExamRecord examRecord)
        {
            // Runs before _examDataManager is assigned, so only the field and its notification are
            // affected and SelectedIds is left alone.
            IsChecked = false;
            FilterItems = new List<string>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _newReportManager = AppManager.Instance.GetManager<INewReportManager>();
            var reportManager = AppManager.Instance.GetManager<INewReportManager>();
            _reportUploader = reportManager.ReportUploader;
            // Both subscriptions are removed in DoDispose. Until then, the uploader and record
            // manager hold references to this view model through the handlers.
            _reportUploader.UploadStateChanged += ReportUploadStateChanged;
            _examRecordManager.QualityStatusChanged += OnExamQualityChanged;

            ExamRecord = examRecord;
            _aiDiagnosis = _systemManager.GetParameter<BoolParameter>("AIDiagnosis");
            //只有拥有查看患者敏感信息权限的用户才可以看到患者敏感信息，否则只能看到经过脱敏处理的患者信息
            PatientId = ExamDataViewModel.GetPatientInfoByUserPermission(examRecord.PatientId, 3 /* the ID is desensitized as ExamRecordsPageViewModel does */);
            PatientName = ExamDataViewModel.GetPatientInfoByUserPermission(examRecord.PatientName);
            WhereFrom = examRecord.WhereFrom;
            CreateTime = examRecord.CreateTime;
            Id = examRecord.Id;
            // Carotid 3D is offered only for records that have 3D data and no report yet.
            // ModifyQualitStatus can clear it later.
            IsCarotid3D = examRecord.HasCarotid3D && !ExamRecord.HasReport;
            AiDiagnosisStatus = examRecord.AIDiagnosisStatus;
            QualifiedScore = examRecord.QualifiedScore;
            // The quality text joins the translated prefix, the score and the translated suffix;
            // for example, score 85 gives the prefix, then "85", then the suffix. Any other state
            // leaves the text empty.
            if (examRecord.QCState == true)
            {
                QCState = TranslateHelper.Translate("QualityControlled") + QualifiedScore + TranslateHelper.Translate("Score2");
            }
            else
            {
                QCState = "";
            }

            // The threshold is strictly greater than 60, so a score of 60 shows red and 60.5 shows
            // green.
            if (QualifiedScore > 60)
            {
                ForegroundColor = "Green";
            }
            else
            {
                ForegroundColor = "Red";
            }
            // Every command starts visible except image acquisition and delete. The later branches
            // and the IsFinished setter narrow this.
            ShareCommand = new ButtonCommand(OnExecuteShare, "Forward") { IsVisible = true };
            ReportCommand = new ButtonCommand(OnExecuteReport, "Report") { IsVisible = true };
            FinishCommand = new ButtonCommand(OnExecuteFinish, "Finish") { IsVisible = true };
            RecoverCommand = new ButtonCommand(OnExecuteRecover, "Recover") { IsVisible = true };
            ImageAcquisitionCommand = new ButtonCommand(OnImageAcquisition, "ImageAcquisition") { IsVisible = false };
            CaseInfoCommand = new ButtonCommand(OnPatientInfo, "CaseInfo") { IsVisible = true };
            RetryUploadReportCommand =
                new ButtonCommand(OnRetyUploadReport, "Retry") { IsVisible = true };
            // The configuration and new-exam managers exist only on PC, which makes all
            // cart-system behaviour below PC-only.
            if (_platformManager.OSType == OSType.PC)
            {
                configurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
                _createNewExamManager = AppManager.Instance.GetManager<ICreateNewExamManager>();
            }

            // On the cart system, a real-time-video record offers only image acquisition among the
            // record commands; share, report, finish, recover and retry are hidden.
            if (examRecord.ExamDatasource == ExamDatasource.RealTimeVideo &&
                configurationManager != null &&
                configurationManager.IsCartSystemVersion)
            {
                _realTimeVideoManager = AppManager.Instance.GetManager<IRealTimeVideoManager>();
                ShareCommand.IsVisible = false;
                ReportCommand.IsVisible = false;
                FinishCommand.IsVisible = false;
                RecoverCommand.IsVisible = false;
                RetryUploadReportCommand.IsVisible = false;
                ImageAcquisitionCommand.IsVisible = true;
            }
            // Records from another data source get no case-information command.
            if (examRecord.ExamDatasource == ExamDatasource.OtherDatasource)
            {
                CaseInfoCommand.IsVisible = false;
            }
            else
            {
                CaseInfoCommand.IsVisible = true;
            }
            //新报告上传信息，根据examRecord信息判断显示报告
            _uploadInfo = _reportUploader.GetUploadInfoByRecordId(ExamRecord.Id);
            // A record already marked as uploaded forces its tracked upload info to success, so
            // UpdateReportUploadInfo below copies success rather than an earlier state.
            if (examRecord.ReportUploaded && _uploadInfo != null)
            {
                _uploadInfo.UploadState = UploadState.ReportUploadSuccess;
            }
            // The AI list must be filled before InitFilters, which inspects it.
            InitialAIDiagnosisInfoList();
            FilterExamCommand = new ButtonCommand(OnFilterExam);
            // IsFinished is still false at this point, so an uploaded record with no upload info
            // reads as waiting.
            UpdateReportUploadInfo();

            // Off PC, AI visibility is first computed when IsFinished is assigned or when an
            // upload change arrives for this record.
            if (_platformManager.OSType == OSType.PC)
            {
                UpdateAIDiagnosisVisible();
            }

            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            DeleteCommand = new ButtonCommand(OnExcuteDelete, "Delete") { IsVisible = false };
            // Delete is offered in two cases. The first is when the platform is not the carotid
            // OEM and either the account has the DataManagement feature or the build is
            // all-in-one. The second is a cart-system real-time-video record that is in the local
            // patient list. A non-null configurationManager implies PC, so _createNewExamManager
            // is set whenever that list is read.
            if ((!_platformManager.IsCarotidOem && (accountManager.CurrentAccountDetail.Features.FirstOrDefault(x => x.Name == "DataManagement") != null ||
                 AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion)) ||
                (examRecord.ExamDatasource == ExamDatasource.RealTimeVideo && configurationManager != null &&
                 configurationManager.IsCartSystemVersion && _createNewExamManager.PatientInfoStructs.Select(i => i.Id).Contains(ExamRecord.Id)))
            {
                DeleteCommand.IsVisible = true;
            }

            // A known quality state means quality control is done, which hides AI diagnosis and
            // Carotid 3D.
            if(examRecord.QualifiedState != QualifiedState.Unknown)
            {
                ModifyQualitStatus();
            }

            // Must be set before InitFilters, which assigns it to FilterType.
            _defaultAiFilter = Enum.GetName(typeof(AIFilterType), AIFilterType.All);
            InitFilters();
        }

        /// <summary>
        /// 初始化视频界面
        /// </summary>
        public void InitRealTemeVideoViewModel()
        {
            RealTimeVideoViewModel.m_RealTimeVideoViewModel.Init(ExamRecord);
        }

        /// <summary>
        /// 查看病例信息
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnPatientInfo(object obj)
        {
            // IsLocalRecord is true only on PC, and only when the local patient list contains this
            // record's Id.
            var caseInfo = new CaseInformationViewModel(ExamRecord)
            {
                IsLocalRecord = _createNewExamManager != null && _createNewExamManager.PatientInfoStructs.Select(i => i.Id).Contains(ExamRecord.Id)
            };

            _uiManager.ShowPage<ICaseInformationViewModel>(caseInfo, false, true, null);
        }

        private void OnImageAcquisition(object obj)
        {
            // Pushing starts only when the RTMP app is present. Otherwise a warning box is shown
            // and no page opens.
            if (_realTimeVideoManager.IsExistRtmpApp())
            {
                RealTimeVideoViewModel.m_RealTimeVideoViewModel.StartRtmpPush();
                _uiManager.ShowPageAsync<IRealTimeVideoViewModel>(RealTimeVideoViewModel.m_RealTimeVideoViewModel, true, false, null, false);
            }
            else
            {
                _uiManager.ShowMessageBox("Warning", "ServiceNotStarted");
            }

        }

        private void InitialAIDiagnosisInfoList()
        {
            // Always builds a new collection and copies the record's entries when they exist, so
            // an absent list yields an empty collection.
            _aiDiagnosisInfos = new ObservableCollection<AIDiagnosisRecordInfo>();
            if (ExamRecord.AIDiagnosisRecordInfos != null)
            {
                foreach (var item in ExamRecord.AIDiagnosisRecordInfos)
                {
                    _aiDiagnosisInfos.Add(item);
                }
            }
        }

        private void OnExamQualityChanged(object sender, QualityStatusArgs e)
        {
            // The record manager raises this event for all records. Only a known state for this
            // record marks quality as done; Unknown changes nothing.
            if (e.ExamRecordId == ExamRecord.Id)
            {
                if (e.QualifiedState != QualifiedState.Unknown)
                {
                    ModifyQualitStatus();
                }
            }
        }

        private void InitFilters()
        {
            // Filter items depend on the AI results. All appears when any result has a status,
            // Breast appears for a breast result, and Abdomen appears for liver or carotid
            // results. With no AI results the list stays empty and FilterType stays null.
            if (AIDiagnosisInfos.Any(c => c.Status != EnumAiDiagnosisStatus.Null))
            {
                FilterItems.Add(AIFilterType.All.ToString());
                FilterType = _defaultAiFilter;
            }

            if (AIDiagnosisInfos.Any(c => c.Organ == EnumOrgans.Breast))
            {
                FilterItems.Add(AIFilterType.Breast.ToString());
            }

            if (AIDiagnosisInfos.Any(c =>
                c.Organ == EnumOrgans.Liver || c.Organ == EnumOrgans.Carotids))
            {
                FilterItems.Add(AIFilterType.Abdomen.ToString());
            }
        }

        /// <summary>
        /// 筛选
        /// </summary>
        /// <param name="type"></param>
        private async void OnFilterExam(object type)
        {
            try
            {
                // A null choice is ignored.
                if (type == null)
                {
                    return;
                }

                // Choosing the All entry sends an empty string, meaning no filter, while
                // FilterType keeps the chosen name for display. For example, choosing Breast sends
                // "Breast".
                var filterType = type.ToString().Equals(_defaultAiFilter) ? string.Empty : type.ToString();

                FilterType = type.ToString();
                IsFilterOpen = false;
                // Being async void, this handler catches its own exceptions, so a failed filter is
                // logged rather than thrown out of the handler.
                await _examDataManager.FilterExamDatasAsync(filterType);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Filter exam datas ex {ex}");
            }
        }

        /// <summary>
        /// 重置AI类型
        /// </summary>
        public void Reset()
        {
            // Returns the filter display to All without running the data filter again.
            FilterType = _defaultAiFilter;
        }

        /// <summary>
        /// 是否显示AI诊断结果
        /// </summary>
        private void UpdateAIDiagnosisVisible()
        {
            try
            {
                var aiDiagnosis = false;
                if (_aiDiagnosis != null)
                {
                    aiDiagnosis = _aiDiagnosis.Value;
                }

                // Uses the non-short-circuit &, so both flags are read; the result is true only
                // when both are true.
                HasAIFeature = _accountManager.HasAIDiagnosis & aiDiagnosis;
                if (ExamRecord != null)
                {
                    // Reads HasReport as it stands before the update further down in this method.
                    IsAIDiagnosisVisible = HasAIFeature && ReportUploadState == UploadState.ReportWaitForUpload && HasReport == false;

                    if (ExamRecord.ExamDatasource == ExamDatasource.RealTimeVideo)
                    {
                        // Forwarding applies to real-time-video records shared with more than one
                        // user, with no report and with the upload waiting. A null SharerIds
                        // yields false.
                        IsForward = ExamRecord.SharerIds?.Count > 1 && !ExamRecord.HasReport && ReportUploadState == UploadState.ReportWaitForUpload;
                    }
                    // An open record counts as having a report only while its upload waits; a
                    // finished record mirrors the record's flag.
                    if (!IsFinished)
                    {
                        HasReport = ExamRecord.HasReport && ReportUploadState == UploadState.ReportWaitForUpload;
                    }
                    else
                    {
                        HasReport = ExamRecord.HasReport;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError("Update AI Status fail," + ex);
            }
        }

        /// <summary>
        /// 更新质控状态
        /// </summary>
        private void ModifyQualitStatus()
        {
            // Once quality control is done, the AI diagnosis and Carotid 3D entries are hidden,
            // and this class never shows them again.
            IsAIDiagnosisVisible = false;
            IsCarotid3D = false;
            IsQualityDone = true;
        }

        private async void OnExcuteDelete(object obj)
        {
            // Nothing happens unless the user confirms.
            var result = await _uiManager.ShowMessageBoxAsync("Warning", "DeleteRecord",
                MessageBoxButtonEnum.YesNo, null, "Cancel", "OK");
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            try
            {
                // Started is raised only after confirmation and Ended is raised in finally.
                // Listeners therefore always see a matching pair, including on the early
                // local-list return and on failure.
                ExamRecordDeleteStarted?.Invoke(this, EventArgs.Empty);

                // Cart-system real-time-video records in the local patient list are deleted
                // locally and are never sent to the record manager.
                if (configurationManager != null && configurationManager.IsCartSystemVersion &&
                    ExamRecord.ExamDatasource == ExamDatasource.RealTimeVideo && _createNewExamManager != null)
                {
                    bool isInLocalPatientList = _createNewExamManager.PatientInfoStructs.Select(i => i.Id).Contains(ExamRecord.Id);
                    if (isInLocalPatientList)
                    {
                        _createNewExamManager.DeletePatientInfoData(ExamRecord.Id, true);
                        return;
                    }
                }

                // Otherwise the terminal record is deleted through the record manager, which is
                // told whether the record is finished. A false result shows a hint, while an
                // exception is only logged.
                var isDeleted = await _examRecordManager.DeleteTerminalRecordAsync(ExamRecord.Id,_isFinished);
                if (!isDeleted)
                {
                    _uiManager.ShowHintMessage("DeleteRecordFail");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"delete terminal record error:{ex}");
            }
            finally
            {
                ExamRecordDeleteEnded?.Invoke(this, EventArgs.Empty);
            }

        }

        private async void OnExecuteShare(object obj)
        {
            // Builds the share parameters from the record and from the permission-filtered
            // PatientName, not from the record's raw name.
            var param = new ShareExamRecordMessageParameter(null, ExamRecord.Id, PatientName, ExamRecord.OrgnizationDescription, ExamRecord.TerminalDescription, null)
            { ExamDatasource = ExamRecord.ExamDatasource };
            shareExamRecordToFriendsPageViewModel = new ShareExamRecordToFriendsPageViewModel(param);
            // OnForward unsubscribes itself, so each share page updates this row at most once.
            shareExamRecordToFriendsPageViewModel.OnForward += OnForward;
            await _uiManager.ShowPageAsync<IShareExamRecordToFriendsPageViewModel>(shareExamRecordToFriendsPageViewModel, false, false, null, false);
        }


        private void OnForward()
        {
            // After a forward, the forward marker is shown only for a record with no report, a
            // waiting upload, no AI result carrying a status, and no Carotid 3D.
            IsForward = !ExamRecord.HasReport
                                && ReportUploadState == UploadState.ReportWaitForUpload
                                && ExamRecord.AIDiagnosisRecordInfos?.FirstOrDefault(c => c.Status != EnumAiDiagnosisStatus.Null) == null
                                && !IsCarotid3D;
            shareExamRecordToFriendsPageViewModel.OnForward -= OnForward;
        }

        private void UpdateReportUploadInfo()
        {
            // With no upload info, only uploaded records get a state and no notifications are
            // raised. With upload info, its state and the failed flag are copied and announced.
            if (_uploadInfo == null)
            {
                if (ExamRecord.ReportUploaded)
                {
                    if (IsFinished)
                    {
                        ReportUploadState = UploadState.ReportUploadSuccess;
                    }
                    else
                    {
                        ReportUploadState = UploadState.ReportWaitForUpload;
                    }
                }
            }
            else
            {
                ReportUploadState = _uploadInfo.UploadState;
                IsReportUploadFailed = ReportUploadState == UploadState.ReportUploadFailed;
                OnPropertyChanged(() => ReportUploadState);
                OnPropertyChanged(() => IsReportUploadFailed);
            }
        }

        private void OnRetyUploadReport(object obj)
        {
            // Hands this record's upload info back to the shared uploader for another attempt.
            // Progress comes back through ReportUploadStateChanged.
            _reportUploader.Retry(new List<UploadInfo>() { _uploadInfo });
        }

        private void ReportUploadStateChanged(object sender, UploadStateChangedEventArgs e)
        {
            // Events for other records are ignored. For this record, the new info replaces the old
            // one before both states are recomputed, upload state first because AI visibility
            // reads it.
            if (e.UploadInfo.GetExamRecordId() == ExamRecord.Id)
            {
                _uploadInfo = e.UploadInfo;
                UpdateReportUploadInfo();
                UpdateAIDiagnosisVisible();
            }
        }

        #region 恢复检查记录

        private async void OnExecuteRecover(object obj)
        {
            // Success is tracked separately because the finally block runs whether or not the
            // recovery call threw.
            var recovered = false;
            try
            {

                try
                {
                    RaiseExamRecordRecoverStarted();
                    await _examRecordManager.RecoverFinishedRecordAsync(ExamRecord.Id);
                    recovered = true;

                    // Cached exam data and report info are dropped only after the recover call has
                    // succeeded.
                    _examDataManager.Clear_examDatas();
                    _newReportManager.Clear__reportInfos();
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Recover finished exam record failed, ex: {ex}");
                    // A failure is shown as a hint and swallowed, so RecoverEnded still fires and
                    // the QC cleanup below is skipped.
                    _uiManager.ShowHintMessage("RecoverFinishedExamRecordFailed");
                }

            }
            finally
            {
                // Report QC cleanup runs in finally only after a successful recover, and works on
                // this record's reports.
                RaiseExamRecordRecoverEnded();
                // Each report of this record has its QC entry deleted through the cloud client.
                // Only when that deletion succeeds is the report's quality state reset to Unknown
                // with the normal-case type.
                if (recovered)
                {
                    var reportManager = AppManager.Instance.GetManager<INewReportManager>();
                    var _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
                    var reports = _cloudClientManager.Report.NewGetReports(ExamRecord.Id);
                    foreach (var re in reports)
                    {
                        var res = await _cloudClientManager.Remedical.DeleteReportQCByReportId(re.Id);
                        if (res)
                        {
                            var state = QualifiedState.Unknown;
                            var type = QualityType.NormalCase;
                            await _newReportManager.SetReportQualtityState(re.Id, state, type);
                        }
                    }
                }
            }
        }
        #endregion

        #region 结束检查记录
        private async void OnExecuteFinish(object obj)
        {
            try
            {
                // Started fires before the remote call and Ended fires in finally, so listeners
                // get a pair even when finishing fails.
                RaiseExamRecordFinishStarted();
                await _examRecordManager.FinishRecordAsync(ExamRecord.Id);
                // 清空缓存
                _examDataManager.Clear_examDatas();
                _newReportManager.Clear__reportInfos();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Finish exam record failed, ex: {ex}");
                _uiManager.ShowHintMessage("FinishExamRecordFailed");
            }
            finally
            {
                RaiseExamRecordFinishEnded();
            }
        }
        #endregion 
        #region 报告界面

        private async void OnExecuteReport(object obj)
        {
            try
            {
                // A finished record opens its report list instead of the editor, with a fresh view
                // model for the same record. The record becomes the selected record after the page
                // call returns.
                if (IsFinished)
                {
                    var reportsListViewModel = new ReportsListViewModel(ExamRecord.Id)
                    {
                        ExamViewModel = new ExamRecordViewModel(ExamRecord)
                    };
                    await _uiManager.ShowPageAsync<IReportsListViewModel>(reportsListViewModel, false, true, null, false);
                    _examRecordManager.SelectedExamRecord = ExamRecord;
                    return;
                }
                // For the Ark login source, a second editor is refused while one is already open,
                // and the screen switches to portrait before the editor opens.
                if (_platformManager.LoginSource == LoginSource.Ark)
                {
                    var reportPage = _uiManager.GetPageViewModel<INewReportEditorPageViewModel>();
                    if (reportPage != null && reportPage.IsOpened)
                    {
                        _uiManager.ShowHintMessage("ReportPageNoRepeatOpened");
                        return;
                    }
                    AppManager.Instance.GetManager<IScreenStatusManager>().ChangeScreenStatus(ScreenStatus.Portrait);
                }
                // Records with Carotid 3D refresh the selected exam data first. A refresh failure
                // is logged and the editor still opens.
                if(this.ExamRecord.HasCarotid3D == true)
                {
                    try
                    {
                        await AppManager.Instance.GetManager<IExamDataManager>().GetSelectedExamDatasAsync(true);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"OnExecuteReport terminal datas Refresh ex {ex}");
                    }
                }
                
                // An open record gets a new report editor page built for it.
                var newReportEditorPageViewModel = new NewReportEditorPageViewModel(ExamRecord);
                await _uiManager.ShowPageAsync<INewReportEditorPageViewModel>(newReportEditorPageViewModel, true, false, null, false);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($@"ExamRecordViewmodel-OnExecuteReport:{ex}");
            }
        }
        #endregion
        /// <summary>
        /// 检查记录开始完成事件
        /// </summary>
        private void RaiseExamRecordFinishStarted()
        {
            ExamRecordFinishStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 检查记录完成事件
        /// </summary>
        private void RaiseExamRecordFinishEnded()
        {
            ExamRecordFinishEnded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 检查记录开始恢复事件
        /// </summary>
        private void RaiseExamRecordRecoverStarted()
        {
            ExamRecordRecoverStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 检查记录完成恢复事件
        /// </summary>
        private void RaiseExamRecordRecoverEnded()
        {
            ExamRecordRecoverEnded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 销毁资源
        /// </summary>
        protected override void DoDispose()
        {
            // Removes the two handlers added in the constructor, so later upload and quality
            // events no longer reach this view model.
            _reportUploader.UploadStateChanged -= ReportUploadStateChanged;
            _examRecordManager.QualityStatusChanged -= OnExamQualityChanged;
        }
    }
}
