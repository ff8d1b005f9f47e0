/*
 * Text row that writes each edit straight into its StringParameterInfo and returns that object for
 * saving. Each accepted edit clears ErrorResult and then calls IsValid, so a derived class can set
 * a new error there; MaxLength is a bindable limit that starts at 50.
 */
using System.Runtime.CompilerServices;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class SystemSettingStringParameterViewModel : SystemSettingItemViewModel
    {
        private StringParameterInfo _stringParameterInfo;
        private string _value;

        private string _errorResult;
        private int _maxLength;

        public string Value
        {
            get => _value;
            set
            {
                if (_value != value)
                {
                    // Cleared first so an earlier error does not outlive the text that caused it.
                    ErrorResult = string.Empty;
                    _value = value;
                    _stringParameterInfo.Value = value;
                    // The return value is ignored; the call runs only for a derived IsValid
                    // override, which can set ErrorResult.
                    IsValid();
                    OnPropertyChanged(() => Value);
                }
            }
        }

        public string ErrorResult
        {
            get => _errorResult;
            set
            {
                if (_errorResult != value)
                {
                    _errorResult = value;
                    OnPropertyChanged(() => ErrorResult);
                }
            }
        }

        public int MaxLength
        {
            get => _maxLength;
            set
            {
                if (_maxLength != value)
                {
                    _maxLength = value;
                    OnPropertyChanged(() => MaxLength);
                }
            }
        }

        public SystemSettingStringParameterViewModel(StringParameterInfo stringParameterInfo)
            : base(stringParameterInfo)
        {
            _stringParameterInfo = stringParameterInfo;
            // Set on the field, so construction neither validates nor notifies.
            _value = stringParameterInfo.Value;
            // Nothing in this class enforces the limit on Value.
            MaxLength = 50;
        }

        public override void Update(NameItemSettingInfo nameItemSettingInfo)
        {
            if (nameItemSettingInfo is StringParameterInfo stringParameterInfo)
            {
                // Replaced before Value is set so the setter writes into the new info; when the
                // text is equal the setter skips, and ErrorResult is neither cleared nor checked
                // again.
                _stringParameterInfo = stringParameterInfo;
                Value = stringParameterInfo.Value;
            }
        }

        public override NameItemSettingInfo GetModifiedSettingInfo()
        {
            // Returns the held info, edited or not.
            return _stringParameterInfo;
        }
    }
}
