namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// System Message View.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SystemMessageView : Grid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemMessageView"/> class.
        /// </summary>
        public SystemMessageView()
        {
            // Builds the labels from the XAML; MessageLabel is null until this runs, and shows the
            // BindingContext's Text.
            this.InitializeComponent();
        }
    }
}
