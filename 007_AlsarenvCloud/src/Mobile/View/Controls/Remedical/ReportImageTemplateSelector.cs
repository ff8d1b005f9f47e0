/*
 * Chooses a DataTemplate for each bound item by its runtime type, returning one of the two
 * templates assigned through its properties.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

    using Xamarin.Forms;

    internal class ReportImageTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CheckableImageCell { get; set; }

        public DataTemplate PreviewImagesView { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
#pragma warning disable 618
            if (item is Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section.ExamImageViewModel)
            {
                return this.CheckableImageCell;
            }

            if (item is ImageTwoColumnsViewModel<ExamDataViewModel>)
            {
                return this.PreviewImagesView;
            }
#pragma warning restore 618

            // Any other item, including null, gets no template.
            return null;
        }
    }
}
