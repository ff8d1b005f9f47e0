/*
 * Shares the video of one or more terminals with the recipients ticked in the base share picker.
 * The terminal ids come in through the constructor. The send override checks the client
 * connection, then calls the LiveUS manager once per recipient and terminal before closing the
 * page.
 */
using System.Linq;

using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Page;
using Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public class ShareTerminalsPageViewModel:ShareBasePageViewModel,IShareTerminalsPageViewModel
    {
        #region Member

        private readonly ILiveUSManager _liveUsManager;

        /// <summary>
        /// Ids of the terminals to share; each one is sent to every checked recipient.
        /// </summary>
        private string[] _terminalIds;
        #endregion

        #region Constructor

        public ShareTerminalsPageViewModel(string[] terminalIds) : base()
        {
            _terminalIds = terminalIds;
            IsDeleteStatus = false;
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Replaces the base send without calling it, so IsBusy is not set here.
        /// </summary>
        protected override void OnExecuteSend(object o)
        {
            var client = AppManager.Instance.GetManager<IvCloudClientManager>();
            // While disconnected, only a hint is shown and the page stays open, so the selection
            // remains for another try.
            if(!client.IsConnected)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                uiManager.ShowHintMessage("NetWarn");
            }
            else
            {
                if (CheckedAddresses.Any())
                {
                    foreach (var checkedAddress in CheckedAddresses)
                    {
                        // One call per recipient and terminal pair: two checked addresses and
                        // three ids give six calls.
                        foreach (var id in _terminalIds)
                        {
                            // Address view models of any other type are skipped.
                            switch (checkedAddress)
                            {
                                case UserAddressViewModel user:
                                    _liveUsManager.ShareTerminalVideo(user.Address, LeaveMessage, id);
                                    break;
                                case GroupAddressViewModel group:
                                    _liveUsManager.ShareTerminalVideo(group.Address, LeaveMessage, id);
                                    break;
                            }
                        }
                    }

                }
                // Once connected, this closes the page whether or not anything was checked.
                OnClosedRequest();
            }
        }
        #endregion
    }
}
