/*
 * Text row whose Value starts from the detail item's string and exposes an overridable hook that
 * runs after each real change to Value.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels
{
    public class TextItemViewModel : DetailItemViewModel
    {
        private string _value;

        public string Value
        {
            get => _value;
            set
            {
                if (_value == value)
                {
                    return;
                }

                _value = value;
                OnPropertyChanged(() => Value);
                // Subclasses see Value already stored and notified when the hook runs.
                OnValueChanged();
            }
        }

        protected virtual void OnValueChanged()
        {
        }

        public TextItemViewModel(AccountDetailItem accountDetailItem) : base(accountDetailItem)
        {
            // Goes through the setter, so the hook also fires here unless the stored value is
            // null.
            Value = accountDetailItem.GetValue<string>();
        }
    }
}
