/*
 * Modal view model that previews a consultation report and lets the user share it, commit it or
 * grade its quality. The constructor does most of the work. It rewrites the stored gender into the
 * wording of the template's gender options, reads the description and summary text, prepares the
 * report images and starts the remote image update, which raises RemoteImagesCompleted. It then
 * builds the commands, reads the quality type of the remote diagnosis manager's selected
 * consultation and creates the share view model. Commit hands ReportInfo to CommitRequest
 * subscribers and closes. Qualify turns the chosen quality type into a consultation state, sends
 * it and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Report.Shared.Interfaces;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Report;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels
{
    /// <summary>
    /// ViewModel for ConsultationPreview report.
    /// </summary>

    /// <seealso cref="Alsaren.IUS.Common.Client.ViewModels.ModalPageViewModel" />
    /// <seealso cref="Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces.IConsultationPreviewReportPageViewModel" />
    public class ConsultationPreviewReportPageViewModel : ModalPageViewModel, IConsultationPreviewReportPageViewModel
    {
        /// <summary>
        /// Raised from the callback passed to UpdateRemoteImagesAsync once the report manager
        /// invokes it.
        /// </summary>
        public event EventHandler RemoteImagesCompleted;
        /// <summary>
        /// The report is not saved here; subscribers receive ReportInfo and do the committing
        /// themselves.
        /// </summary>
        public event EventHandler<ReportInfo> CommitRequest;
        private readonly INewReportManager _reportManager;

        public ReportInfo ReportInfo { get; }

        public string IllnessDescription { get; }

        public string Summary { get; }

        public Command ShareCommand { get; }

        public Command CommitCommand { get; }

        public ButtonCommand QualifiyCommand { get; }

        /// <summary>
        /// Raw gender values are compared with Equals, so only these exact spellings are
        /// translated.
        /// </summary>
        private const string Female = "Female";

        private const string Male = "Male";

        private ShareRemedicalPageViewModel _shareRemedicalViewModel;

        private QualityType _selectedQualityType;

        /// <summary>
        /// A template option is chosen when it equals one of these labels exactly.
        /// </summary>
        private readonly IEnumerable<string> _maleList = new List<string> { "男", "雄", "公", "雄性" };
        private readonly IEnumerable<string> _femaleList = new List<string> { "女", "雌", "母", "雌性" };

        public QualityType SelectedQualityType
        {
            get => _selectedQualityType;
            set
            {
                // There is no equality check, so every assignment raises a notification.
                _selectedQualityType = value;
                OnPropertyChanged(() => SelectedQualityType);
            }
        }

        public ObservableCollection<QualityType> QualityTypes { get; set; }

        public ShareRemedicalPageViewModel ShareRemedicalViewModel
        {
            get
            {
                return _shareRemedicalViewModel;
            }
            set
            {
                if (_shareRemedicalViewModel == value)
                {
                    return;
                }

                _shareRemedicalViewModel = value;
                OnPropertyChanged(() => ShareRemedicalViewModel);
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ConsultationPreviewReportPageViewModel"/> class.
        /// </summary>
        /// <param name="consultationReportInfo">The consultation report information.</param>
        public ConsultationPreviewReportPageViewModel(ReportInfo consultationReportInfo, bool isReadonly = false, bool isQuality = false)
        {
            _reportManager = AppManager.Instance.GetManager<INewReportManager>();
            this.ReportInfo = consultationReportInfo;
            // TranslateGender reads reportInfo.Template.Blocks, so the passed report must have a
            // template; it runs before any other value is read.
            this.TranslateGender(consultationReportInfo);

            // A missing description or summary tag leaves the matching property null.
            if (consultationReportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
                IllnessDescription = consultationReportInfo.ElementValues[ElementTag.ReportDescription].GetValue().ToString();
            if (consultationReportInfo.ElementValues.ContainsKey(ElementTag.ReportSummary))
                Summary = consultationReportInfo.ElementValues[ElementTag.ReportSummary].GetValue().ToString();

            _reportManager.InitializeReportInfoImages(ReportInfo);

            // This async void call is not awaited, so the constructor goes on while the images
            // load and IsBusy stays true until they finish.
            UpdateRemoteImages();

            ShareCommand = new ButtonCommand(ShowSharePopup);
            // Commit is hidden in read-only mode and Qualify is shown only when isQuality is set;
            // both buttons carry the same "Commit" label.
            CommitCommand = new ButtonCommand(OnCommit, "Commit") { IsVisible = !isReadonly };

            QualifiyCommand = new ButtonCommand(OnQualified, "Commit") { IsVisible = isQuality };

            var remoteManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            // The quality type and the qualify action both rely on SelectedConsultationRecord
            // being set on the remote diagnosis manager.
            SelectedQualityType = remoteManager.SelectedConsultationRecord.QualityType;
            InitQualityTypes();
            ShareRemedicalViewModel =
                new ShareRemedicalPageViewModel(ShareType.Consultation, ReportInfo.Id);
        }

        /// <summary>
        /// Fills QualityTypes with every QualityType value except Uqualified, in the order
        /// Enum.GetValues returns them, replacing any earlier collection.
        /// </summary>
        private void InitQualityTypes()
        {
            QualityTypes = new ObservableCollection<QualityType>();
            var types = Enum.GetValues(typeof(QualityType));
            foreach (var type in types)
            {
                if ((QualityType)type == QualityType.Uqualified)
                {
                    continue;
                }
                QualityTypes.Add((QualityType)type);
            }
        }

        private async void OnQualified(object obj)
        {
            IsBusy = true;
            var remoteManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            var consultationId = remoteManager.SelectedConsultationRecord.Id;
            // Mapping: Uqualified keeps Done, Qualified becomes ConsultationState.Qualified, and
            // any other value becomes Unqualified. Example: a third enum member chosen by the user
            // is sent as Unqualified together with that member.
            var state = ConsultationState.Done;

            if (SelectedQualityType != QualityType.Uqualified)
            {
                if (SelectedQualityType == QualityType.Qualified)
                {
                    state = ConsultationState.Qualified;
                }
                else
                {
                    state = ConsultationState.Unqualified;
                }
            }
            await remoteManager.UpdateReportQualtityState(consultationId, state, SelectedQualityType);
            // The page closes only after the state update has been awaited.
            OnClosedRequest();
            IsBusy = false;
        }

        private async void ShowSharePopup(object o)
        {
            IsBusy = true;
            await ShareRemedicalViewModel.ShowSharePopupAsync();
            IsBusy = false;
        }

        private async void OnCommit(object o)
        {
            IsBusy = true;
            // Subscribers run synchronously before the page closes; nothing is awaited, so IsBusy
            // is set and cleared in a single pass.
            CommitRequest?.Invoke(this, ReportInfo);
            OnClosedRequest();
            IsBusy = false;
        }

        /// <summary>
        /// Updates the remote images.
        /// </summary>
        private async void UpdateRemoteImages()
        {
            IsBusy = true;
            // IsBusy is cleared after the whole update completes, which may be later than the
            // completion callback.
            await _reportManager.UpdateRemoteImagesAsync(ReportInfo, () =>
             {
                 RemoteImagesCompleted?.Invoke(this, EventArgs.Empty);
             });
            IsBusy = false;
        }

        /// <summary>
        /// Takes the first template element tagged PatientGender. If that element is not a
        /// SingleSelected, or the stored value is not text, nothing changes.
        /// </summary>
        private void TranslateGender(ReportInfo reportInfo)
        {
            var options = reportInfo.Template.Blocks
            .SelectMany(b => b.Elements)
            .FirstOrDefault(e => ElementTag.PatientGender.Equals(e.Tag)) as SingleSelected;



            if (options != null && reportInfo.ElementValues.TryGetValue(ElementTag.PatientGender, out var value))
            {
                if (value is TextElementValue textValue)
                    textValue.Value = TranslateGenderValueToSelecteItem(textValue.Value, options.Items);
            }
        }

        /// <summary>
        /// Example: "Male" with items "男" and "女" returns "男". "Male" with no matching item, or any
        /// other value, is returned unchanged.
        /// </summary>
        private string TranslateGenderValueToSelecteItem(string value, List<string> items)
        {
            if (Male.Equals(value))
            {
                var maleValue = items.FirstOrDefault(i => _maleList.Contains(i));
                if (!string.IsNullOrEmpty(maleValue))
                    return maleValue;
            }
            if (Female.Equals(value))
            {
                var femaleValue = items.FirstOrDefault(i => _femaleList.Contains(i));
                if (!string.IsNullOrEmpty(femaleValue))
                    return femaleValue;
            }

            return value;
        }

    }
}
