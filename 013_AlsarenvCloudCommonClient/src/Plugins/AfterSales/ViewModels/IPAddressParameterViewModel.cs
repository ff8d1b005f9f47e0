/*
 * Validates a string setting as an IP address using the shared validator, treating an empty value
 * as valid.
 */
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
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

            bool ret = Validator.IsIPAddress(Value);
            if (!ret)
            {
                // ErrorResult is written only on failure.
                ErrorResult = "InvalidIPAddress";
            }

            return ret;
        }
    }
}
