/*
 * Serves as the training tab of the mobile main tab bar: it styles its own tab icon and title,
 * passes pull-to-refresh and menu taps to a TrainingPageViewModel binding context, and sizes the
 * list header. The constructor records whether the OS is iOS, and every later styling step
 * branches on that flag. Selecting the tab highlights it before the base handler runs. Leaving
 * runs the base handler first and then resets the colors to black.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Pages.Training
{
    public partial class TrainingPage : TabItemView, IMainTabItem
    {
        /// <summary>
        /// Set once in the constructor: iOS swaps tab image resources, while other platforms
        /// recolor a font icon instead.
        /// </summary>
        private bool _isIOS = false;
        /// <summary>
        /// Zero means the header has not been sized yet, so OnSizeChanged computes it only on its
        /// first effective call.
        /// </summary>
        private double _height = 0;
        public PluginType PluginType { get { return PluginType.Training; } }

        public TrainingPage()
        {
            Logger.WriteLineInfo("TrainingPage construct begin");

            InitializeComponent();

            Logger.WriteLineInfo("TrainingPage construct end");

            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _isIOS = platformManager.OSType == OSType.iOS;

            if (_isIOS)
            {
                this.ImageSource = ImageResourceHelper.GetImageSource("BlackTraining", true);
            }
        }

        private void OnRefreshing(object sender, EventArgs e)
        {
            // Does nothing when the binding context is not the training view model.
            if (BindingContext is TrainingPageViewModel theViewModel)
            {
                theViewModel.RefreshCommand.Execute(null);
            }
        }

        private void OnClickMenu(object sender, EventArgs e)
        {
            if (BindingContext is TrainingPageViewModel theViewModel)
            {
                // Selects the first tab item, or null when TabItems is empty.
                theViewModel.SelectedTabItem = theViewModel.TabItems.FirstOrDefault();
            }
        }

        public override void ClickTabItem()
        {
            ClickTabItem(true);

            base.ClickTabItem();
        }

        /// <summary>
        /// True highlights the tab in #7BC3FF and false restores black; the title color changes on
        /// every platform.
        /// </summary>
        public void ClickTabItem(bool isClickSelf)
        {
            if (isClickSelf)
            {
                if (_isIOS)
                {
                    this.ImageSource = ImageResourceHelper.GetImageSource("BlueTraining", true);
                }
                else
                {
                    this.FontIconFontColor = Color.FromHex("#7BC3FF");
                }

                this.TitleFontColor = Color.FromHex("#7BC3FF");
            }
            else
            {
                if (_isIOS)
                {
                    this.ImageSource = ImageResourceHelper.GetImageSource("BlackTraining", true);
                }
                else
                {
                    this.FontIconFontColor = Color.Black;
                }

                this.TitleFontColor = Color.Black;
            }
        }

        public override void LeaveTabItem()
        {
            base.LeaveTabItem();

            ClickTabItem(false);
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            // Later size changes keep the header size computed on the first call.
            if (_height != 0)
            {
                return;
            }
            else
            {
                // Screen width in density-independent units scaled to a 16:9 height; for example,
                // width 1080 at density 3 gives 360, so the height is 202.5 and the header is
                // 322.5.
                _height = (App.ScreenWidth / App.Density) / 16f * 9f;
                TrainingList.HeaderSize = _height + 120;
            }
        }
    }
}
