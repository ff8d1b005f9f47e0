using System.Reflection;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    /// <summary>
    /// The "about" page of the app (the My page opens it, Mobile's SystemInfoPage
    /// shows VersionInfo, VersionInfoContent and Copyright): the program's version and copyright.
    /// </summary>
    public class SystemInfoPageViewModel : BasePageViewModel, ISystemInfoPageViewModel
    {
        public string VersionInfo { get; }

        public string VersionInfoContent { get; }

        public string Copyright { get; }

        public SystemInfoPageViewModel()
        {
            Description = "SystemInfo";
            var assembly = typeof(SystemInfoPageViewModel).Assembly;
            VersionInfo = "Version".Translate();
            VersionInfoContent = assembly.GetName().Version?.ToString();
            Copyright = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty;
        }
    }
}
