/*
 * Backs the Live terminals menu entry. Its click command asks the UI manager to show the terminals
 * page with this view model, then triggers a terminal refresh. The image and plugin type describe
 * the entry. Terminal loading comes from TerminalsBaseViewModel, and the override here only
 * records when an update finishes.
 */
using System;
using System.Windows.Input;

using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Page
{
    public class TerminalsPageViewModel : TerminalsBaseViewModel, ITerminalsPageViewModel 
    {
        #region Member

        private byte[] _imageSource;

        /// <summary>
        /// Set to true once the base class finishes an update of terminals, and it stays true for
        /// later updates.
        /// </summary>
        private bool _isInitFinished;
        #endregion

        #region Constructor & Destructor

        public TerminalsPageViewModel()
        {
            ClickCommand = new RelayCommand(OnClickMenuItem);
        }

        #endregion

        #region Property

        public ICommand ClickCommand { get; }

        public byte[] ImageSource
        {
            // Loads the bytes on first read and caches them; if the loader returns null, the next
            // read tries again.
            get => _imageSource ?? (_imageSource = LoadImageHelper.LoadImageBytes("Live", false));
        }

        public PluginType PluginType
        {
            get => PluginType.Live;
        }

        #endregion

        #region Methods


        /// <summary>
        /// Any exception from showing the page or refreshing is logged here rather than rethrown to
        /// the command.
        /// </summary>
        private async void OnClickMenuItem()
        {
            try
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                // The page is shown first, and the refresh runs only after that await completes,
                // so a failed show skips the refresh and goes to the catch.
                await uiManager.ShowPageAsync<ITerminalsPageViewModel>(this, true, true, null);
                OnExecuteRefreshTerminalsCommand(null);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show Terminals page ex:{ex}");
            }
        }



        protected override void FinishUpdateTerminals()
        {
            base.FinishUpdateTerminals();
            _isInitFinished = true;
        } 
        #endregion
    }
}
