/*
 * Two string setting editors with format checks and input length limits. An empty value counts as
 * valid. Any other value is checked by Validator, and a failed check stores an error key in
 * ErrorResult.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class IPAddressParameterViewModel : SystemSettingStringParameterViewModel
    {
        public IPAddressParameterViewModel(StringParameterInfo stringParameterInfo) : base(stringParameterInfo)
        {
            MaxLength = 15;
        }

        public override bool IsValid()
        {
            if (string.IsNullOrEmpty(Value))
            {
                return true;
            }

            var isSucceed = Validator.IsIPAddress(Value);

            if (!isSucceed)
            {
                ErrorResult = "InvalidIPAddress";
            }

            return isSucceed;
        }
    }

    public class PortParameterViewModel : SystemSettingStringParameterViewModel
    {
        public PortParameterViewModel(StringParameterInfo stringParameterInfo) : base(stringParameterInfo)
        {
            MaxLength = 5;
        }

        public override bool IsValid()
        {
            if (string.IsNullOrEmpty(Value))
            {
                return true;
            }

            // Numeric input is clamped to 0–65535 and written back to Value before the check, so
            // "70000" becomes "65535" and "-5" becomes "0". Non-numeric text is left unchanged for
            // Validator.IsPort to judge.
            int port = 0;
            if (int.TryParse(Value, out port))
            {
                if (port < 0) port = 0;
                if (port > 65535) port = 65535;
                Value = port.ToString();
            }

            var isSucceed = Validator.IsPort(Value);

            if (!isSucceed)
            {
                ErrorResult = "InvalidPort";
            }

            return isSucceed;
        }
    }
}
