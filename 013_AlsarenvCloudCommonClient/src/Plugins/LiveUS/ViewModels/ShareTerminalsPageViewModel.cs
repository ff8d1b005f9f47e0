/*
 * Shares the video of one or more terminals with the user and group addresses checked on a share
 * page, building on the community share page base for address selection and the leave message. The
 * constructor keeps the terminal ids and gets the live manager from the app manager. OnExecuteSend
 * first checks the client connection. It then shares every terminal with every checked address and
 * closes the page. When the client is offline it shows a hint and leaves the page open.
 */
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public class ShareTerminalsPageViewModel : Community.ViewModels.ShareBasePageViewModel, IShareTerminalsPageViewModel
    {
        #region Field
        private readonly ILiveUSManager _liveUsManager;

        private string[] _terminalIds;

        #endregion Field
        #region Constructor
        /// <summary>
        /// The array is stored as given. It must be non-null whenever an address is checked,
        /// because OnExecuteSend enumerates it.
        /// </summary>
        public ShareTerminalsPageViewModel(string[] terminalIds)
        {
            InitializeFilterData();
            _terminalIds = terminalIds;
            IsDeleteStatus = false;
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
        }

        #endregion Constructor

        #region Method

        protected override void OnExecuteSend(object o)
        {
            var clientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

            // When offline, the method returns before OnClosedRequest, so the page and the user's
            // selection stay in place for a retry.
            if (!clientManager.IsConnected)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                uiManager.ShowHintMessage("NetWarn");
                return;
            }

            if (CheckedAddresses.Any())
            {
                foreach (var item in CheckedAddresses)
                {
                    // Makes one ShareTerminalVideo call per address and terminal pair, so 2
                    // checked addresses and 3 terminal ids give 6 calls. Checked items that are
                    // neither user nor group addresses are skipped without notice.
                    foreach (var terminalId in _terminalIds)
                    {
                        var userAddress = item as UserAddressViewModel;
                        if (userAddress != null)
                        {
                            _liveUsManager.ShareTerminalVideo(userAddress.Address, LeaveMessage, terminalId);
                            continue;
                        }

                        var groupAddress = item as GroupAddressViewModel;
                        if (groupAddress != null)
                        {
                            _liveUsManager.ShareTerminalVideo(groupAddress.Address, LeaveMessage, terminalId);
                            continue;
                        }
                    }
                }
            }

            // Also reached when nothing is checked, so an empty selection just closes the page.
            OnClosedRequest();
        }

        #endregion Method
    }
}
