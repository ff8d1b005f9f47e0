/*
 * Extends a text item view model with a placeholder and a maximum length for editing. It also
 * forwards each value change to an optional callback passed to the constructor, and does so before
 * the base class runs its own change handling. Placeholder and MaxLength raise a property-change
 * notification only when the new value differs from the stored one.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class EditItemViewModel : TextItemViewModel
    {
        private Action<string> _onValueChanged;

        private string _placeholder;

        private int _maxLength;

        protected override void OnValueChanged()
        {
            // The callback receives the current Value. When none was supplied, the
            // null-conditional call skips it.
            this._onValueChanged?.Invoke(this.Value);

            base.OnValueChanged();
        }

        public string Placeholder
        {
            get
            {
                return this._placeholder;
            }
            set
            {
                if (this._placeholder != value)
                {
                    this._placeholder = value;
                    this.OnPropertyChanged(() => this.Placeholder);
                }
            }
        }

        public int MaxLength
        {
            get
            {
                return this._maxLength;
            }
            set
            {
                if (this._maxLength != value)
                {
                    this._maxLength = value;
                    this.OnPropertyChanged(() => this.MaxLength);
                }
            }
        }

        public EditItemViewModel(AccountDetailItem accountDetailItem, Action<string> onValueChanged = null)
            : base(accountDetailItem)
        {
            // This may be null, and OnValueChanged tolerates that.
            this._onValueChanged = onValueChanged;
        }
    }
}
