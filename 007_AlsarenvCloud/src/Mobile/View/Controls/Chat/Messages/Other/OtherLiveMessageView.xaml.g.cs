namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class OtherLiveMessageView : OtherMessageView {
        
        public OtherLiveMessageView() {
            this.InitializeComponent();
        }
    }
}
