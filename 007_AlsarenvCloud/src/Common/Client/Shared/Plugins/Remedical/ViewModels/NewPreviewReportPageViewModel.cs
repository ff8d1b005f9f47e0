/*
 * Builds the state for a modal page that previews a report. Everything happens in the constructor:
 * it rewrites the stored patient gender into the matching option of the template's single-choice
 * gender element, reads the description and summary text, prepares the images and starts a remote
 * image refresh, and creates a share command. The constructor reads Template and ElementValues
 * directly, so the report must already carry both.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class NewPreviewReportPageViewModel : ModalPageViewModel, INewPreviewReportPageViewModel
    {
        private readonly INewReportManager _reportManager;

        /// <summary>
        /// Raised from the callback passed to UpdateRemoteImagesAsync. Because the refresh starts
        /// in the constructor, a handler attached later only hears it if the callback fires after
        /// it subscribes.
        /// </summary>
        public event EventHandler RemoteImagesCompleted;
        /// <summary>
        /// Only these two exact, case-sensitive stored values are translated; any other value is
        /// left alone.
        /// </summary>
        private const string Female = "Female";
        private const string Male = "Male";

        public ReportInfo ReportInfo { get; }

        public string IllnessDescription { get; }
        public string Summary { get; }

        public Command ShareCommand { get; }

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
                    // Raised only when a different instance is assigned, so reassigning the same
                    // object notifies nothing.
                    OnPropertyChanged(() => ShareRemedicalViewModel);
                }
            }
        }

        /// <summary>
        /// Candidate option texts for each gender, matched against template options by exact string
        /// equality.
        /// </summary>
        readonly IEnumerable<string> _maleList = new List<string> { "男", "雄", "公", "雄性" };
        readonly IEnumerable<string> _femaleList = new List<string> { "女", "雌", "母", "雌性" };

        /// <summary>The exam or consultation record the previewed report belongs to (null when none).</summary>
        public object Record { get; }

        /// <summary>
        /// Chains to the single-argument constructor, so translation and image work have already
        /// started before Record is assigned.
        /// </summary>
        public NewPreviewReportPageViewModel(ReportInfo reportInfo, object record)
            : this(reportInfo)
        {
            Record = record;
        }

        public NewPreviewReportPageViewModel(ReportInfo reportInfo)
        {
            _reportManager = AppManager.Instance.GetManager<INewReportManager>();
            ReportInfo = reportInfo;
            // Runs first so that every later read of ElementValues sees the translated gender
            // text.
            TranslateGender(reportInfo);

            // Both texts stay null when their tag is absent.
            if (reportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
            {
                IllnessDescription = reportInfo.ElementValues[ElementTag.ReportDescription].GetValue().ToString();
            }

            if (reportInfo.ElementValues.ContainsKey(ElementTag.ReportSummary))
            {
                Summary = reportInfo.ElementValues[ElementTag.ReportSummary].GetValue().ToString();
            }

            _reportManager.InitializeReportInfoImages(ReportInfo);
            // Async void: the constructor resumes at the first await, and IsBusy stays true until
            // the refresh finishes.
            UpdateRemoteImages();

            ShareCommand = new ButtonCommand(ShowSharePopup, "分享报告");

            ShareRemedicalViewModel = new ShareRemedicalPageViewModel(ShareType.ExamReport, ReportInfo.Id);
        }

        private async void ShowSharePopup(object o)
        {
            IsBusy = true;
            await ShareRemedicalViewModel.ShowSharePopupAsync();
            IsBusy = false;
        }

        private async void UpdateRemoteImages()
        {
            IsBusy = true;
            await _reportManager.UpdateRemoteImagesAsync(ReportInfo, () =>
            {
                RemoteImagesCompleted?.Invoke(this, global::System.EventArgs.Empty);
            });
            IsBusy = false;
        }

        private void TranslateGender(ReportInfo reportInfo)
        {
            // Uses the first element in any block tagged PatientGender. Nothing changes unless
            // that element is a SingleSelected and the stored value is a TextElementValue.
            var genderElement = reportInfo.Template.Blocks.SelectMany(b => b.Elements)
                .FirstOrDefault(e => ElementTag.PatientGender.Equals(e.Tag));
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
        /// Example: "Male" with items ["男", "女"] returns "男". With items ["M", "F"] nothing
        /// matches, so "Male" is returned unchanged.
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
