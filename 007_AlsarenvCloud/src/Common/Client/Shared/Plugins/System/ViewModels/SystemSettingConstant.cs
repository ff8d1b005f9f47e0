/*
 * String keys naming four system actions, kept as constants so each is spelled once.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    internal class SystemSettingConstant
    {
        public const string AlterPassword = "AlterPassword";
        public const string ClearCache = "ClearCache";
        public const string UpdateNewVersion = "UpdateNewVersion";
        public const string Quit = "Quit";
    }
}
