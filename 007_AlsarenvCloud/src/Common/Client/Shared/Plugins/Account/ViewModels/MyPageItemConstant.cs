/*
 * Menu item keys that MyPageItemDetailViewModel matches exactly to choose which page to open.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels
{
    internal class MyPageItemConstant
    {
        public const string SystemSetting = "SystemSetting";

        public const string SystemInfo = "SystemInfo";

        public const string MyQrCode = "MyQRCode";

        public const string UltrasonicMachine = "UltrasonicMachine";
    }
}
