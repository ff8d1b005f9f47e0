/*
 * Chooses the list item template for an exam record: finished records get the finished template
 * and all others get the to-do template.
 */
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical {
    class RecordItemTemplateSelector : DataTemplateSelector {
        public DataTemplate TodoRecordItemTemplate { get; set; }
        public DataTemplate FinishedRecordItemTemplate { get; set; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) {
            var recordViewModel = item as ExamRecordViewModel;
            if (recordViewModel == null) {
                // Items that are not ExamRecordViewModel get no template.
                return null;
            }

            return recordViewModel.IsFinished ? FinishedRecordItemTemplate : TodoRecordItemTemplate;
        }
    }
}
