/*
 * Wraps a BoolParameterInfo so that toggling Value writes straight into that info object, and
 * GetModifiedSettingInfo hands back that same object. Update swaps in a newer info from a refresh
 * and pushes its value through the Value setter.
 */
using System.Runtime.CompilerServices;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class SystemSettingBoolParameterViewModel : SystemSettingItemViewModel
    {
        private BoolParameterInfo _boolParameterInfo;
        private bool _value;

        public bool Value
        {
            get => _value;
            set
            {
                if (_value != value)
                {
                    _value = value;
                    _boolParameterInfo.Value = value;
                    OnPropertyChanged(() => Value);
                }
            }
        }

        public SystemSettingBoolParameterViewModel(BoolParameterInfo boolParameterInfo)
            : base(boolParameterInfo)
        {
            _boolParameterInfo = boolParameterInfo;
            // Set on the field, so construction raises no change notification.
            _value = boolParameterInfo.Value;
        }

        public override void Update(NameItemSettingInfo nameItemSettingInfo)
        {
            if (nameItemSettingInfo is BoolParameterInfo boolParameterInfo)
            {
                // The info is replaced before Value is set so the setter writes into the new
                // object; if the value is equal the setter skips and the new info keeps its own
                // value.
                _boolParameterInfo = boolParameterInfo;
                Value = boolParameterInfo.Value;
            }
        }

        public override NameItemSettingInfo GetModifiedSettingInfo()
        {
            // Returns the held info whether or not the user changed it.
            return _boolParameterInfo;
        }
    }
}
