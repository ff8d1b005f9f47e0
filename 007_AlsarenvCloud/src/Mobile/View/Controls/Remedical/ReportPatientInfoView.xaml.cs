/*
 * Fills a report preview's patient grid with one label per patient field whenever the view's
 * binding context becomes a NewPreviewReportPageViewModel. The binding-context handler passes that
 * view model's report info to AddPatientInfo, which picks the element values whose key names start
 * with "Patient", formats each value and places the labels two to a row in PatientGrid.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    /// <summary>報告預覽的病患資訊。</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportPatientInfoView : ContentView
    {
        /// <summary>建構式。</summary>
        public ReportPatientInfoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 新增病人相關欄位。
        /// </summary>
        private void AddPatientInfo(Report.Shared.Models.ReportInfo reportInfo)
        {
            var column = 0;
            var id = 0;

            // Labels follow the order of ElementValues; keys not starting with "Patient" are
            // skipped.
            foreach (var elementValue in reportInfo.ElementValues.Where(v => v.Key.Name.StartsWith("Patient")))
            {
                // Both ASCII and full-width colons are removed so that the label gets exactly one
                // colon.
                var content = TranslateHelper.Translate(elementValue.Key.Name).Replace(":", string.Empty).Replace("：", string.Empty);

                string value;
                // A date element with no value falls through to the generic branch.
                if (elementValue.Value is Report.Shared.Models.DateTimeElementValue dateTimeElement && dateTimeElement.Value.HasValue)
                {
                    // Month and day are written without leading zeros.
                    value = dateTimeElement.Value.Value.ToString("yyyy/M/d");
                }
                else if (elementValue.Value is Report.Shared.Models.StringListElementValue stringListElement)
                {
                    value = string.Join(";", stringListElement.Value.Select(v => v.Value));
                }
                else
                {
                    value = elementValue.Value.GetValue().ToString();
                }

                var label = new Xamarin.Forms.Label
                {
                    Text = content + ":" + value,
                };

                // Ids 0 and 1 go to row 0, ids 2 and 3 to row 1, and so on.
                var row = id / 2;

                label.SetValue(Xamarin.Forms.Grid.ColumnProperty, column);
                label.SetValue(Xamarin.Forms.Grid.RowProperty, row);
                id++;
                // Alternates between columns 0 and 2, so labels go to columns 0, 2, 0, 2 and
                // column 1 gets none.
                column = column == 2 ? 0 : 2;

                PatientGrid.Children.Add(label);
            }
        }

        private void ReportPatientInfoView_OnBindingContextChanged(object sender, EventArgs e)
        {
            // Any other binding context adds no labels.
            if (BindingContext is NewPreviewReportPageViewModel viewModel)
            {
                AddPatientInfo(viewModel.ReportInfo);
            }
        }
    }
}
