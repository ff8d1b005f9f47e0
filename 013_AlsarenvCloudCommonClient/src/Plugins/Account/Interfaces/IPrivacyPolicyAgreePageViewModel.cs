using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces
{
    /// <summary>
    /// Contract of a view model.
    /// </summary>
    public interface IPrivacyPolicyAgreePageViewModel : IPageViewModel
    {
    }
}
