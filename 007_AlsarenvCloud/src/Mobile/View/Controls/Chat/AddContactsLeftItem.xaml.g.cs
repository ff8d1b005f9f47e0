#pragma warning disable 1591

namespace Alsaren.vCloud.Mobile.View.Controls.Chat {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class AddContactsLeftItem : Alsaren.vCloud.Mobile.View.Controls.Common.TabbedView {
        
        public AddContactsLeftItem() {
            this.InitializeComponent();
        }
    }
}
