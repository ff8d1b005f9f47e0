/*
 * Item keys for the user page. MyPageItemDetailViewModel switches on these exact strings to pick
 * the page to open.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    class MyPageItemConstant
    {
        public const string SystemSetting = "SystemSetting";

        public const string SystemInfo = "SystemInfo";

        public const string MyQrCode = "MyQRCode";

        public const string UltrasonicMachine = "UltrasonicMachine";
    }
}
