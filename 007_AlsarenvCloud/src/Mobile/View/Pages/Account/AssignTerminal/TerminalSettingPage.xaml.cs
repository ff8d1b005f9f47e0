using Alsaren.vCloud.Apple.ViewModel;
using Alsaren.vCloud.Common.Constant;
using Alsaren.vCloud.Common.Entity;
using Alsaren.vCloud.Common.Enumeration;
using Alsaren.vCloud.Common.I18N;
using Alsaren.vCloud.Protocol.Function;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalSettingPage : PrimaryContentPage
    {
        /// <summary>
        /// Layout comes from markup compiled at build time, so markup errors surface when building
        /// rather than when the page opens.
        /// </summary>
        public TerminalSettingPage()
        {
            // Named elements from the markup stay null until this call, so any code using them
            // must come after it.
            InitializeComponent();
        }
    }
}
