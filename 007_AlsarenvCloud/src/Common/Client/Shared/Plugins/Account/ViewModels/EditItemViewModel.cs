/*
 * Editable text row. It extends the text row with a bindable placeholder and maximum length, and
 * with an optional callback that receives each new Value before the base hook runs.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels
{
    public class EditItemViewModel : TextItemViewModel
    {
        private readonly Action<string> _onValueChanged;
        private string _placeholder;
        private int _maxLength;

        protected override void OnValueChanged()
        {
            // The callback gets the already stored Value.
            _onValueChanged?.Invoke(Value);
            base.OnValueChanged();
        }

        public string Placeholder
        {
            get => _placeholder;
            set
            {
                if (_placeholder == value)
                {
                    return;
                }

                _placeholder = value;
                OnPropertyChanged(() => Placeholder);
            }
        }

        public int MaxLength
        {
            get => _maxLength;
            set
            {
                if (_maxLength == value)
                {
                    return;
                }

                _maxLength = value;
                OnPropertyChanged(() => MaxLength);
            }
        }

        public EditItemViewModel(AccountDetailItem accountDetailItem, Action<string> onValueChanged = null) : base(accountDetailItem)
        {
            // The base constructor sets the initial Value before this line runs, so the callback
            // is never invoked for that initial value, only for later edits.
            _onValueChanged = onValueChanged;
        }
    }
}
