/*
 * Returns the current account's small avatar bytes, or null when no account detail is loaded; the
 * Self message view models use it.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    class UserAvatarHelper
    {
        public static byte[] GetMyAvatar()
        {
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            return accountManager.CurrentAccountDetail?.SmallAvatar;
        }
    }
}
