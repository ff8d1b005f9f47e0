/*
 * Code-behind for a XAML content view, plus a selector that picks each bound item's display
 * template by its runtime type. Both template properties must be set before items are bound, or
 * the selector returns null.
 */
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientInfoView : ContentView
    {
        public PatientInfoView()
        {
            this.InitializeComponent();
        }
    }

    internal class PatientPageTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PreviewImagesView
        {
            get;
            set;
        }
        public DataTemplate PatientDetailView
        {
            get;
            set;
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Generic type arguments must match exactly, so an ImageTwoColumnsViewModel with
            // another argument is skipped here.
            if (item is ImageTwoColumnsViewModel<ExamDataViewModel>)
            {
                return PreviewImagesView;
            }
            else if (item is PatientInfoViewModel<string>)
            {
                return PatientDetailView;
            }
            // Any item matching neither type gets no template.
            return null;
        }
    }
}
