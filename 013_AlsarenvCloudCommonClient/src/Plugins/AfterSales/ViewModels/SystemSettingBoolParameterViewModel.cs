/*
 * Edits one boolean setting, writing every change straight into the BoolParameterInfo it wraps, so
 * GetModifiedSettingInfo can return that object as the edited result.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class SystemSettingBoolParameterViewModel : SystemSettingItemViewModel
    {
        private BoolParameterInfo _boolParameterInfo;

        private bool _value;
        public bool Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    // Without this write, the object returned by GetModifiedSettingInfo would
                    // still hold the old value.
                    _boolParameterInfo.Value = value;
                    OnPropertyChanged(() => Value);
                }
            }
        }

        public SystemSettingBoolParameterViewModel(BoolParameterInfo boolParameterInfo) : base(boolParameterInfo)
        {
            this._boolParameterInfo = boolParameterInfo;
            this._value = boolParameterInfo.Value;
        }

        public override void Update(NameItemSettingInfo nameItemSettingInfo)
        {
            if (nameItemSettingInfo is BoolParameterInfo boolParameterInfo)
            {
                // The info object is swapped before Value is set, so the setter writes into the
                // new object; if the value is unchanged, the setter does nothing and the new
                // object already holds it.
                _boolParameterInfo = boolParameterInfo;
                Value = boolParameterInfo.Value;
            }
        }
        public override NameItemSettingInfo GetModifiedSettingInfo()
        {
            return this._boolParameterInfo;
        }
    }
}
