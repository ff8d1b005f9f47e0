/*
 * Builds the account tab of the main tab bar and switches its look between a selected blue state
 * and an unselected black state. The constructor reads the OS type once; on iOS the tab shows
 * image assets, on other platforms it recolours a font icon, and both platforms recolour the
 * title. ClickTabItem() applies the selected look before calling the base, and LeaveTabItem calls
 * the base before restoring the black look.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAccountPage : TabItemView, IMainTabItem
    {
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Set only in the constructor, so every later state change follows the platform detected
        /// at construction.
        /// </summary>
        private bool _isIOS;

        public PluginType PluginType => PluginType.MyAlsaren;
        private bool _isFirstClick = false;


        public MyAccountPage()
        {
            Logger.WriteLineInfo("MyAccountPage construnct begin");
            //组件初始化
            InitializeComponent();

            Logger.WriteLineInfo("MyAccountPage construnct end");

            // The platform manager is fetched after InitializeComponent, so the OS check and any
            // image it sets come after the XAML has loaded.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var osType = _platformManager.OSType;



            _isIOS = osType == OSType.Ios;

            // On iOS the tab starts with the black image, the same look that ClickTabItem(false)
            // sets, so an unselected tab looks the same before and after it is left.
            if (_isIOS)
            {
                ImageSource = ImageResourceHelper.GetImageSource("BlackAccount", true);
            }
            
        }

        public override void ClickTabItem()
        {
            ClickTabItem(true);

            base.ClickTabItem();



        }

        /// <summary>
        /// For true, the icon (image on iOS, font colour elsewhere) and the title turn #7BC3FF; for
        /// false, both go back to black.
        /// </summary>
        public void ClickTabItem(bool isClickSelf)
        {
            if (isClickSelf)
            {
                if (_isIOS)
                {
                    ImageSource = ImageResourceHelper.GetImageSource("BlueAccount", true);
                }
                else
                {
                    FontIconFontColor = Color.FromHex("#7BC3FF");

                }

                TitleFontColor = Color.FromHex("#7BC3FF");

            }
            else
            {
                if (_isIOS)
                {
                    ImageSource = ImageResourceHelper.GetImageSource("BlackAccount", true);
                }
                else
                {
                    FontIconFontColor = Color.Black;
                }

                TitleFontColor = Color.Black;
            }
        }

        public override void LeaveTabItem()
        {
            base.LeaveTabItem();
            ClickTabItem(false);
        }

        private void OnValidQrCodeScand(object sender, ScanTerminalQrCodeArgs e)
        {
        }

        private void OnInvalidQrCodeScand(object sender, string e)
        {
        }
    }
}
