using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces
{
    /// <summary>
    /// Contract of the server setting page, where the server the client logs in to is chosen.
    /// </summary>
    public interface IServerSettingPageViewModel : IPageViewModel
    {
    }
}
