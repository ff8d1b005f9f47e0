/*
 * Guide page whose layout is declared in XAML compiled at build time; its constructor only loads
 * that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Guide
{
    /// <summary>
    /// 终端操作引导页面
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalGuidePage : PrimaryContentPage
    {
        /// <summary>
        /// 终端操作引导页面
        /// </summary>
        public TerminalGuidePage()
        {
            // Builds the controls declared in the XAML; fields named there stay null until this
            // call runs.
            InitializeComponent();
        }
    }
}
