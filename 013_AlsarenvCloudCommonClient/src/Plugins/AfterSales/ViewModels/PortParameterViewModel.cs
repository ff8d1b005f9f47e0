/*
 * Validates a string setting as a port number, accepting an empty value and normalizing numeric
 * input before the check.
 */
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class PortParameterViewModel : SystemSettingStringParameterViewModel
    {
        public PortParameterViewModel(StringParameterInfo stringParameterInfo) : base(stringParameterInfo)
        {
            // Five characters fit the largest port, 65535.
            MaxLength = 5;
        }

        public override bool IsValid()
        {
            if (string.IsNullOrEmpty(Value))
            {
                return true;
            }

            int port = 0;
            // Numeric input is clamped to 0–65535 and written back: "70000" becomes "65535", "-1"
            // becomes "0" and "080" becomes "80". Non-numeric text reaches Validator.IsPort
            // unchanged.
            if (int.TryParse(Value, out port))
            {
                if (port < 0)
                {
                    port = 0;
                }

                if (port > 65535)
                {
                    port = 65535;
                }

                // Validation therefore rewrites the setting's Value as a side effect.
                Value = port.ToString();
            }

            bool ret = Validator.IsPort(Value);
            if (!ret)
            {
                ErrorResult = "InvalidPort";
            }

            return ret;
        }
    }
}
