/*
 * Shares an exam record with every contact checked on the page. Sending requires a connected
 * client: otherwise a network hint is shown and the method returns without closing. When
 * connected, each checked address gets its own ShareContext built from the same parameter.
 * OnForward is raised once after all sends, only if at least one contact was checked, and the page
 * then closes whether or not anything was sent.
 */
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;


namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    class ShareExamRecordToFriendsPageViewModel:ShareBasePageViewModel, IShareExamRecordToFriendsPageViewModel
    {
        private readonly ShareExamRecordMessageParameter _shareExamRecordMessageParameter;

        /// <summary>Raised once the record was shared to the checked contacts.</summary>
        public event global::System.Action OnForward;
        public ShareExamRecordToFriendsPageViewModel(ShareExamRecordMessageParameter shareExamRecordMessageParameter)
        {
            _shareExamRecordMessageParameter = shareExamRecordMessageParameter;
        }

        protected override void OnExecuteSend(object o)
        { 
            var client = AppManager.Instance.GetManager<IvCloudClientManager>();
            if (!client.IsConnected)
            {
                var manager = AppManager.Instance.GetManager<IUIManager>();
                manager.ShowHintMessage("NetWarn");
                return;
            }  
            
            if (CheckedAddresses.Any())
            {
                var messageManager = AppManager.Instance.GetManager<IMessageManager>();
                foreach (var friend in CheckedAddresses)
                {
                    // One share message per contact, all carrying the same parameter object passed
                    // to the constructor.
                    messageManager.ShareMessage(new ShareContext(friend.GetAddress(), _shareExamRecordMessageParameter));
                }
                OnForward?.Invoke();
            }
            // Reached with or without checked contacts, so pressing send with none selected just
            // closes the page.
            OnClosedRequest();
        }
    }
}
