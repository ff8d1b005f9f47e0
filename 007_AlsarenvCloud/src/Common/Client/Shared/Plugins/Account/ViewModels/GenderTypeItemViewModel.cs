/*
 * Gender row that copies the detail item's boolean value into a bindable IsMale flag, where true
 * means male.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels
{
    public class GenderTypeItemViewModel : DetailItemViewModel
    {
        private bool _isMale;
        public bool IsMale
        {
            get => _isMale;
            set
            {
                if (_isMale == value)
                {
                    return;
                }

                _isMale = value;
                OnPropertyChanged(() => IsMale);
            }
        }

        public GenderTypeItemViewModel(AccountDetailItem accountDetailItem) : base(accountDetailItem)
        {
            // Since the field starts as false, a stored false raises no change notification.
            IsMale = accountDetailItem.GetValue<bool>();
        }
    }
}
