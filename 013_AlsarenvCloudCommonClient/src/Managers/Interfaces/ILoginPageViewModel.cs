using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Contract of the login page: what it binds to log in.
    /// </summary>
    public interface ILoginPageViewModel : IPageViewModel
    {
        string AccountName { get; set; }

        string Password { get; set; }

        LoginStatus Status { get; }

        bool IsAutoLogin { get; set; }

        ButtonCommand LoginCommand { get; }
    }
}
