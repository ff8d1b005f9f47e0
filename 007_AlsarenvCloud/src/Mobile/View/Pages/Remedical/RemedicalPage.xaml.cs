/*
 * Styles and drives the Remedical tab of the main tab bar. Selecting the tab switches it to a blue
 * highlighted look, and leaving it switches back to black. On iOS the icon is swapped between two
 * images, while other platforms recolor a font icon. The menu tap runs the bound view model's
 * search command, and leaving the tab also resets that view model's menu flags.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Mobile.View.Controls.Remedical;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemedicalPage : TabItemView, IMainTabItem
    {
        /// <summary>
        /// Set once in the constructor, so later style switches know whether to swap the image or
        /// recolor the font icon.
        /// </summary>
        private bool _isIOS;

        public PluginType PluginType => PluginType.Remedical;

        public RemedicalPage()
        {
            Logger.WriteLineDebug("RemedicalPage construct begin");
            InitializeComponent();
            Logger.WriteLineDebug("RemedicalPage construct end");
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var osType = platformManager.OSType;
            _isIOS = osType == OSType.IOS;

            if (_isIOS)
            {
                // The iOS tab starts with the black image, which matches the unselected state that
                // ClickTabItem(false) restores.
                ImageSource = ImageResourceHelper.GetImageSource("BlackStethoscope", true);
            }
        }

        private void OnClickMenu(object sender, EventArgs e)
        {
            var viewModel = BindingContext as RemedicalTabViewModel;
            // Does nothing when the binding context is not a RemedicalTabViewModel, such as before
            // one is assigned.
            viewModel?.SearchCommand.Execute(null);
        }

        public override void ClickTabItem()
        {
            base.ClickTabItem();
            ClickTabItem(true);
        }

        /// <summary>
        /// True applies the selected style, #7BC3FF on the icon and title, and false applies black
        /// to both.
        /// </summary>
        private void ClickTabItem(bool isClickSelf)
        {
            if (isClickSelf)
            {
                if (_isIOS)
                {
                    ImageSource = ImageResourceHelper.GetImageSource("BlueStethoscope", true);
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
                    ImageSource = ImageResourceHelper.GetImageSource("BlackStethoscope", true);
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
            // Calls the content view's filter-dialog tap handler with this page as sender and
            // empty event arguments.
            RemedicalContentView.OnFilterDialogTapped(this, EventArgs.Empty);

            if (BindingContext is RemedicalTabViewModel viewModel)
            {
                // Clears both menu flags, so neither is still set when the tab is next opened.
                viewModel.IsTodoMenu = false;
                viewModel.IsFinishMenu = false;
            }
        }
    }
}
