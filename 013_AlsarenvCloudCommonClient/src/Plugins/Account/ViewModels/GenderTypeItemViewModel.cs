/*
 * Detail item view model holding a gender flag. It reads the starting value from the account item
 * as a bool and notifies bindings when IsMale changes.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class GenderTypeItemViewModel : DetailItemViewModel
    {
        private bool _isMale;

        public bool IsMale
        {
            get
            {
                return this._isMale;
            }
            set
            {
                if (this._isMale != value)
                {
                    this._isMale = value;
                    this.OnPropertyChanged(() => this.IsMale);
                }
            }
        }

        public GenderTypeItemViewModel(AccountDetailItem accountDetailItem) : base(accountDetailItem)
        {
            // The value is assigned through the property, so a true start value raises a
            // notification here. A false start value matches the field default and raises none.
            this.IsMale = accountDetailItem.GetValue<bool>();
        }
    }
}
