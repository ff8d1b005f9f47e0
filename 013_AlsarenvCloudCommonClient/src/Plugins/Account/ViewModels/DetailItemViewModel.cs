/*
 * Abstract base for one account detail row; it keeps only the item's type, copied from the given
 * AccountDetailItem, as a read-only Name.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public abstract class DetailItemViewModel : NotificationObject
    {
        public AccountItemType Name { get; }

        protected DetailItemViewModel(AccountDetailItem accountDetailItem)
        {
            Name = accountDetailItem.AccountItemType;
        }
    }
}
