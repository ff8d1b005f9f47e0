/*
 * Text row for an account detail: the value is read as a string at construction, and each real
 * change raises notification, then calls the overridable OnValueChanged hook.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class TextItemViewModel : DetailItemViewModel
    {
        private string _value;

        public string Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged(() => Value);
                    OnValueChanged();
                }
            }
        }

        protected virtual void OnValueChanged()
        {
        }

        public TextItemViewModel(AccountDetailItem accountDetailItem)
            : base(accountDetailItem)
        {
            // Going through the setter means a non-null value calls the virtual hook before any
            // derived constructor body runs.
            Value = accountDetailItem.GetValue<string>();
        }
    }
}
