/*
 * Acts as the view model for a display page: it gets its managers from AppManager, copies the
 * display channel's loading and local-save events into IsBusy on the main dispatcher, opens an
 * image-grading page for the current channel, and passes AI description data to the VAidDiagnosis
 * view model. OnExecuteClose raises OnExcuteCloseHandler before the base close runs. The
 * constructor attaches a handler to that event which may run a report quality-control flow: it
 * fetches server reports and either opens previews or shows a hint. The handler is async void, so
 * the base close goes on once the handler reaches its first await. The channel event subscriptions
 * made in the constructor are removed in DoDispose and in the finalizer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Newtonsoft.Json;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class AlsarenDisplayPageViewModel : BasePageViewModel, IAlsarenDisplayPageViewModel
    {
        protected readonly IDisplayChannelManager ChannelManager;
        private readonly IAccountManager _accountManager;
        private readonly IUIManager _uiManager;
        private readonly IPlatformManager _platformManager;//投递线程用
        private IExamRecordManager _examRecordMananer;
        private INewReportManager _reportManager;
        public ButtonCommand ImageGradeCommand { get; }
        public AbstractExamDatasViewModel ExamDatasViewModel { get; protected set; }
        public bool IsAlsarenImage { get; set; }

        public bool HasAIDiagnosis { get; private set; }

        public VAidDiagnosisViewModel VAidDiagnosis { get; }

        public int AIIndex { get; set; } = -1;
        public string ExamDataId { get; set; }

        /// <summary>
        /// 诊断界面
        /// </summary>
        /// <param name="examDatasViewModel"></param>
        /// <param name="isFromCommunity">是否来源与社区，</param>
        public AlsarenDisplayPageViewModel(AbstractExamDatasViewModel examDatasViewModel = null, bool isFromCommunity = false)
        {
            _examRecordMananer = AppManager.Instance.GetManager<IExamRecordManager>();
            // Subscribing to its own event ties the close-time quality-control flow to every
            // instance, so it runs each time OnExecuteClose raises the event.
            this.OnExcuteCloseHandler += AlsarenDisplayPageViewModel_OnExcuteCloseHandler;

            // Obtained through GetInstance rather than constructed; both UpdateVaidDescription
            // methods forward to it.
            VAidDiagnosis = VAidDiagnosisViewModel.GetInstance();

            this.ExamDatasViewModel = examDatasViewModel;

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            this.ImageGradeCommand = new ButtonCommand(OnExecuteGrade, "Grade");
            this.ChannelManager = AppManager.Instance.GetManager<IDisplayChannelManager>();

            // Paired with the unsubscriptions in DoDispose and the finalizer.
            this.ChannelManager.IsLoagingStateChanged += OnIsLoagingStateChanged;

            var sysMgr = AppManager.Instance.GetManager<ISystemManager>();
            var imageProcessingPriorType = sysMgr.GetValue<string>("ImageProcessingPriorType");
            var aiDiagnosis = sysMgr.GetParameter<BoolParameter>("AIDiagnosis");
            // True only when the AIDiagnosis system parameter exists and is true and the account
            // also reports HasAIDiagnosis; a missing parameter counts as false.
            this.HasAIDiagnosis = (aiDiagnosis != null ? aiDiagnosis.Value : false) && _accountManager.HasAIDiagnosis;

            this.ChannelManager.SaveLocalImage += OnSaveLocalImage;

            _reportManager = AppManager.Instance.GetManager<INewReportManager>();          

            _examRecordMananer = AppManager.Instance.GetManager<IExamRecordManager>();
            // Both QC description flags on the exam record manager are always set to the same
            // value, taken from the account's QC permission.
            if (_accountManager.ifHasQCPermission)
            {
                _examRecordMananer.OnChangeQCScoreCommandDiscription = true;
                _examRecordMananer.ThirdDicomOnChangeQCScoreCommandDiscription = true;
            }
            else
            {
                _examRecordMananer.OnChangeQCScoreCommandDiscription = false;
                _examRecordMananer.ThirdDicomOnChangeQCScoreCommandDiscription = false;
            }
        }

        /// <summary>
        /// Picks a creator display name by precedence: last name (trimmed), then nickname, then
        /// user name, then report physician, then the translated "NoValue". Whitespace-only entries
        /// are skipped, so a last name of "  " with nickname "Li" gives "Li". The report-physician
        /// value is returned without a whitespace check. The caller compares the result with "VAid"
        /// to spot automatically generated reports.
        /// </summary>
        private string GetCreateUserName(Dictionary<ElementTag, IElementValue> elementValues)
        {
            string createUserName = string.Empty;
            string createNickName = string.Empty;
            string createLastName = string.Empty;

            if (elementValues.ContainsKey(ElementTag.CreateUserName))
                createUserName = elementValues[ElementTag.CreateUserName].GetValue().ToString();
            if (elementValues.ContainsKey(ElementTag.CreateUserNickName))
                createNickName = elementValues[ElementTag.CreateUserNickName].GetValue().ToString();
            if (elementValues.ContainsKey(ElementTag.CreateUserLastName))
                createLastName = elementValues[ElementTag.CreateUserLastName].GetValue().ToString();
            if (!string.IsNullOrWhiteSpace(createLastName))
                return createLastName.Trim();
            if (!string.IsNullOrWhiteSpace(createNickName))
                return createNickName;
            if (!string.IsNullOrWhiteSpace(createUserName))
                return createUserName;
            if (elementValues.ContainsKey(ElementTag.ReportPhysician))
            {
                return elementValues[ElementTag.ReportPhysician].GetValue().ToString();
            }
            return TranslateHelper.Translate("NoValue");
        }


        /// <summary>
        /// The conditions short-circuit in order, so the Yes/No prompt appears only when the
        /// account has the QualityControl feature, the exam is not from chat and the user has QC
        /// permission.
        /// </summary>
        private async void AlsarenDisplayPageViewModel_OnExcuteCloseHandler(object sender, EventArgs e)
        {
            // 是否需要拍照审核
            if (AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.Features.FirstOrDefault(x => (x.Name == "QualityControl")) != null
                && !(_examRecordMananer.IfFromChat)
                && (_accountManager.ifHasQCPermission)
                && _uiManager.ShowMessageBox(TranslateHelper.Translate("Prompt"), TranslateHelper.Translate("ReportQC"), MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes)
            {
                try
                {
                    // Falls back to an empty id when no chat exam record id is set.
                    string examRecordId = "";
                    if (_examRecordMananer.ExamRecordIdOfChat != null)
                        examRecordId = _examRecordMananer.ExamRecordIdOfChat;
                    var reports = await _reportManager.GetServerReports(examRecordId);
                    // For remote diagnosis, handling depends on the report count: exactly one,
                    // more than one, or none.
                    if (_examRecordMananer.IfFromRemoteDiagnosis)
                    {
                        //如果是TCP跳转，检测报告个数
                        if (reports.ToList().Count == 1)//如果只有系统自动生成的一份VAid的报告，则查询有无非VAid的报告,如果全是VAid的，提示Noreport，如果非VAid的报告已审核,提示患者电话号码
                        {
                            // ReportIndex counts reports that were skipped, either VAid-created or
                            // already qualified; if it reaches the report count, no preview
                            // opened. Example: a single VAid report gives ReportIndex 1 == count
                            // 1, so NoQCReportAvailable is shown.
                            int ReportIndex = 0;
                            foreach (var Report in reports)
                            {
                                // A report without a template stops the whole flow with a hint,
                                // before any later report is looked at.
                                if (Report.Template == null)
                                {
                                    _uiManager.ShowHintMessage("PleaseSelectReportTemplate");
                                    return;
                                }
                                if(GetCreateUserName(Report.ElementValues)!="VAid")
                                {
                                    if(Report.QualifiedState==(int)Protocol.Infrastructures.QualifiedState.UnSet)
                                    {
                                        NewPreviewReportPageViewModel newPreview = new NewPreviewReportPageViewModel(Report, _examRecordMananer.SelectedExamRecord);
                                        await _uiManager.ShowPageAsync<INewPreviewReportPageViewModel>(newPreview, false, false, null, true);

                                    }
                                    else
                                    {
                                        ReportIndex++;
                                    }
                                }
                                else
                                {
                                    ReportIndex++;
                                }
                            }
                            if(ReportIndex== reports.ToList().Count)
                            {
                                _uiManager.ShowHintMessage("NoQCReportAvailable");
                                return;
                            }
                            
                        }

                        else if (reports.ToList().Count > 1)
                        {
                            // Counts leading reports whose qualified state is unset and stops at
                            // the first one that is set. Example: with three reports where the
                            // second is qualified, the loop breaks at 1, which is not 3, so
                            // ReportQualifiedAlready is shown.
                            int ReportIndex = 0;
                            foreach (var Report in reports)
                            {
                                if (Report.QualifiedState != (int)Protocol.Infrastructures.QualifiedState.UnSet)
                                {
                                    break;
                                }
                                ReportIndex++;
                            }
                            if (ReportIndex == reports.ToList().Count)
                            {
                                // When every report is still unset, no preview is opened; the
                                // handler only sets the close flag on the exam record manager.
                                _examRecordMananer.IfCloseMultiDisplayPanelViewModel = true;
                                return;

                            }
                            else
                            {
                                _uiManager.ShowHintMessage("ReportQualifiedAlready");
                                return;
                            }
                        }
                        else
                        {
                            _uiManager.ShowHintMessage("NoReports");
                            return;
                        }

                    }

                    else//如果是体检社区回调进来，就忽略之前的检查结果，直接打开Report界面；
                    {
                        // Uses the same per-report loop as the single-report case, but for any
                        // positive count. Each preview is awaited, so eligible reports open one
                        // after another.
                        if (reports.ToList().Count > 0)
                        {
                            int ReportIndex = 0;
                            foreach (var Report in reports)
                            {
                                if (Report.Template == null)
                                {
                                    _uiManager.ShowHintMessage("PleaseSelectReportTemplate");
                                    return;
                                }
                                if (GetCreateUserName(Report.ElementValues) != "VAid")
                                {
                                    if (Report.QualifiedState == (int)Protocol.Infrastructures.QualifiedState.UnSet)
                                    {
                                        NewPreviewReportPageViewModel newPreview = new NewPreviewReportPageViewModel(Report, _examRecordMananer.SelectedExamRecord);
                                        await _uiManager.ShowPageAsync<INewPreviewReportPageViewModel>(newPreview,false,false,null,false);
                                    }
                                    else
                                    {
                                        ReportIndex++;
                                    }
                                }
                                else
                                {
                                    ReportIndex++;
                                }
                            }
                            if (ReportIndex == reports.ToList().Count)
                            {
                                _uiManager.ShowHintMessage("NoQCReportAvailable");
                                return;
                            }
                        }
                        else
                        {
                            _uiManager.ShowHintMessage("NoReports");
                            return;
                        }



                    }
                }
                catch (Exception ex)
                {
                    // Any exception from fetching or showing reports is logged and not rethrown.
                    Logger.WriteLineError($"Preview Report Error:{ex}");
                }
            }
        }
        private void OnSaveLocalImage(object sender, bool e)
        {
            // Sets IsBusy from the save state through the main dispatcher, as the loading handler
            // does.
            _platformManager.MainDispatcher.Invoke(()=> { IsBusy = e; });
           
        }

        /// <summary>
        /// Repeats the unsubscriptions from DoDispose for instances whose finalizer runs.
        /// </summary>
        ~AlsarenDisplayPageViewModel()
        {
            ChannelManager.IsLoagingStateChanged -= OnIsLoagingStateChanged;
            ChannelManager.SaveLocalImage -= OnSaveLocalImage;
        }

        private void OnIsLoagingStateChanged(object sender, bool isLoading)
        {
            _platformManager.MainDispatcher.Invoke(() => { IsBusy = isLoading; });
        }
       
        /// <summary>
        /// Opens the grading page for the current channel's exam data; it does nothing when no
        /// channel is current and logs any failure.
        /// </summary>
        private async void OnExecuteGrade(object o)
        {
            try
            {
                var currentChannel = this.ChannelManager.CurrentDisplayChannel;
                if (currentChannel != null)
                {
                    var viewModel = new ImageGradePageViewModel(currentChannel.ExamData);
                    await _uiManager.ShowPageAsync<IImageGradePageViewModel>(viewModel, false, true, null, false);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnExecuteGrade ex :{ex}");
            }
        }

        /// <summary>Raised when the page's close command runs, before the page closes.</summary>
        public event EventHandler OnExcuteCloseHandler;

        /// <summary>
        /// The event is raised before the base close, so subscribers run while the page is still
        /// open.
        /// </summary>
        protected override void OnExecuteClose(object o)
        {
            Logger.WriteLineInfo("OnExecuteClose DispalyWindow");
            OnExcuteCloseHandler?.Invoke(this, EventArgs.Empty);
            base.OnExecuteClose(o);
        }

        /// <summary>
        /// Detaches the channel handlers before the base dispose, then disposes the exam data view
        /// model if one was given.
        /// </summary>
        protected override void DoDispose()
        {
            ChannelManager.IsLoagingStateChanged -= OnIsLoagingStateChanged;
            ChannelManager.SaveLocalImage -= OnSaveLocalImage;
            base.DoDispose();
            this.ExamDatasViewModel?.Dispose();
        }

        /// <summary>
        /// A pixel length of 1.0 is used when the caller passes none.
        /// </summary>
        public void UpdateVaidDescription(Dictionary<int, DetectedObjectInfo> dicDescription, double lengthPerPixe = 1.0)
        {
            VAidDiagnosis?.UpdateDescription(dicDescription, lengthPerPixe);
        }

        /// <summary>
        /// Reads a JSON payload shaped like VaidDescriptionData; a null result is ignored, while
        /// malformed JSON makes JsonConvert throw to the caller.
        /// </summary>
        public void UpdateVaidDescriptionThird(string data)
        {
            var vaidDescrition = JsonConvert.DeserializeObject<VaidDescriptionData>(data);
            if (vaidDescrition != null)
                VAidDiagnosis?.UpdateDescription(vaidDescrition.DescriptionData, vaidDescrition.PixelLength);
        }
        
    }

    /// <summary>
    /// Defines the JSON shape read by UpdateVaidDescriptionThird. With Newtonsoft defaults, the
    /// keys match the property names DescriptionData and PixelLength.
    /// </summary>
    public class VaidDescriptionData
    {
        public Dictionary<int, DetectedObjectInfo> DescriptionData { get; set; }
        public double PixelLength { get; set; }
    }
}
