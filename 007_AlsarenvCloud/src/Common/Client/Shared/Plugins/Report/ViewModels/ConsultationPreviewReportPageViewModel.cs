/*
 * Backs a modal preview of a consultation report that can also be committed. The constructor
 * rewrites the stored patient gender into the matching option of the template's gender element,
 * reads description and summary, prepares images and starts a remote refresh. It then builds share
 * and commit commands; the commit command hands the report to CommitRequest subscribers and then
 * asks the page to close. Template and ElementValues must be present, since the constructor reads
 * them directly.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.Controls;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Views.Pages;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Report.Shared.Utils;

#endregion

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels
{
    public class ConsultationPreviewReportPageViewModel : ModalPageViewModel, IConsultationPreviewReportPageViewModel
    {
        private readonly INewReportManager _reportManager;
        /// <summary>
        /// Fired via a null-conditional call, so raising it with no subscribers does nothing.
        /// Because the refresh starts during construction, late subscribers can miss it.
        /// </summary>
        public event EventHandler RemoteImagesCompleted;
        /// <summary>
        /// Carries the previewed ReportInfo as its argument so the subscriber can commit it.
        /// </summary>
        public event EventHandler<ReportInfo> CommitRequest;
        private const string Female = "Female";
        private const string Male = "Male";

        public ReportInfo ReportInfo { get; }
        public string IllnessDescription { get; }
        public string Summary { get; }

        public Command ShareCommand { get; }
        public Command CommitCommand { get; }

        private ShareRemedicalPageViewModel _shareRemedicalViewModel;

        public ShareRemedicalPageViewModel ShareRemedicalViewModel
        {
            get
            {
                return _shareRemedicalViewModel;
            }

            set
            {
                if (_shareRemedicalViewModel != value)
                {
                    _shareRemedicalViewModel = value;
                    OnPropertyChanged(() => ShareRemedicalViewModel);
                }
            }
        }

        readonly IEnumerable<string> _maleList = new List<string> { "男", "雄", "公", "雄性" };
        readonly IEnumerable<string> _femaleList = new List<string> { "女", "雌", "母", "雌性" };

        /// <summary>
        /// With isReadonly true the commit button is hidden but still created; the report is still
        /// translated and loaded the same way.
        /// </summary>
        public ConsultationPreviewReportPageViewModel(ReportInfo consultationReportInfo, bool isReadonly = false)
        {
            _reportManager = AppManager.Instance.GetManager<INewReportManager>();
            ReportInfo = consultationReportInfo;
            // Done before any other read so the description, summary and image steps see the
            // translated gender value.
            TranslateGender(consultationReportInfo);

            // IllnessDescription and Summary remain null when their tags are missing.
            if (consultationReportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
            {
                IllnessDescription = consultationReportInfo.ElementValues[ElementTag.ReportDescription].GetValue().ToString();
            }

            if (consultationReportInfo.ElementValues.ContainsKey(ElementTag.ReportSummary))
            {
                Summary = consultationReportInfo.ElementValues[ElementTag.ReportSummary].GetValue().ToString();
            }

            _reportManager.InitializeReportInfoImages(ReportInfo);
            // Image setup is called before the remote refresh starts. The refresh is async void,
            // so the constructor continues at its first await while IsBusy stays true.
            UpdateRemoteImages();

            ShareCommand = new ButtonCommand(ShowSharePopup, "分享报告");
            CommitCommand = new ButtonCommand(OnCommit, "Commit") { IsVisible = !isReadonly };
            ShareRemedicalViewModel = new ShareRemedicalPageViewModel(ShareType.ExamReport, ReportInfo.Id);
        }

        private async void ShowSharePopup(object o)
        {
            IsBusy = true;
            await ShareRemedicalViewModel.ShowSharePopupAsync();
            IsBusy = false;
        }

        /// <summary>
        /// CommitRequest handlers run before OnClosedRequest, so subscribers receive the report
        /// while the page is still open. IsBusy is set and cleared within this same call.
        /// </summary>
        private async void OnCommit(object o)
        {
            IsBusy = true;
            CommitRequest?.Invoke(this, ReportInfo);
            OnClosedRequest();
            IsBusy = false;
        }

        private async void UpdateRemoteImages()
        {
            IsBusy = true;
            await _reportManager.UpdateRemoteImagesAsync(ReportInfo, () =>
            {
                RemoteImagesCompleted?.Invoke(this, System.EventArgs.Empty);
            });
            IsBusy = false;
        }

        private void TranslateGender(ReportInfo reportInfo)
        {
            // Only the first element tagged PatientGender across all blocks is considered.
            // Translation happens only for a SingleSelected element whose stored value is a
            // TextElementValue.
            var genderElement = reportInfo.Template.Blocks.SelectMany(b => b.Elements).FirstOrDefault(e => ElementTag.PatientGender.Equals(e.Tag));
            if (genderElement is SingleSelected element)
            {
                if (reportInfo.ElementValues.TryGetValue(ElementTag.PatientGender, out var v))
                {
                    if (v is TextElementValue textElementValue)
                    {
                        textElementValue.Value = TranslateGenderValueToSelecteItem(textElementValue.Value, element.Items);
                    }
                }
            }
        }

        /// <summary>
        /// Example: "Female" with items ["公", "母"] returns "母", the first item found in
        /// _femaleList. "Male" with items lacking every _maleList entry returns "Male"; an empty
        /// value returns itself.
        /// </summary>
        private string TranslateGenderValueToSelecteItem(string value, List<string> items)
        {
            if (value == Male)
            {
                var maleItem = items.FirstOrDefault(i => _maleList.Contains(i));
                if (!string.IsNullOrEmpty(maleItem))
                {
                    return maleItem;
                }
            }

            if (value == Female)
            {
                var femaleItem = items.FirstOrDefault(i => _femaleList.Contains(i));
                if (!string.IsNullOrEmpty(femaleItem))
                {
                    return femaleItem;
                }
            }

            return value;
        }
    }
}
