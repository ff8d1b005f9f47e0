/*
 * The concrete terminals page opened from the Live plugin menu entry. ClickCommand shows this page
 * through the UI manager and then starts a refresh. The image bytes are loaded once on first read
 * and cached. FinishUpdateTerminals is extended to set _isInitFinished, which the shown code only
 * writes.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public class TerminalsPageViewModel : TerminalsBaseViewModel, ITerminalsPageViewModel
    {
        #region fields
        private byte[] _imageSource;

        private bool _isInitFinished;
        #endregion fields

        #region Property
        public ICommand ClickCommand { get; }

        /// <summary>
        /// Image显示的图片
        /// </summary>
        public byte[] ImageSource => _imageSource ?? (_imageSource = LoadImageHelper.LoadImageBytes("Live"));

        public PluginType PluginType => PluginType.Live;
        #endregion Property

        #region Constructor
        public TerminalsPageViewModel()
        {
            ClickCommand = new RelayCommand(OnClickMenuItem);
        }
        #endregion Constructor

        #region Method

        private async void OnClickMenuItem()
        {
            try
            {
                // The refresh starts only after the page has been shown. If showing throws, the
                // refresh is skipped and the error is logged, because an async void method cannot
                // pass it to the caller.
                await AppManager.Instance.GetManager<IUIManager>().ShowPageAsync<ITerminalsPageViewModel>(this);
                OnExecuteRefreshTerminalsCommand(null);
            }
            catch (global::System.Exception ex)
            {
                Logger.WriteLineError($"Show Terminals page ex:{ex}");
            }
        }

        protected override void FinishUpdateTerminals()
        {
            base.FinishUpdateTerminals();
            // Set after the first finished update and never reset in the shown code.
            _isInitFinished = true;
        }
        #endregion Method
    }
}
