/*
 * Base for account detail rows; it fixes each row's item type from its detail item at
 * construction, and rows of every kind expose it as Name.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels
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
