/*
 * Returns the small avatar of the current account, or null when no account detail is loaded.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages
{
    internal class UserAvatarHelper
    {
        public static byte[] GetMyAvatar()
        {
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
             return accountManager.CurrentAccountDetail?.SmallAvatar;
        }
    }
}
