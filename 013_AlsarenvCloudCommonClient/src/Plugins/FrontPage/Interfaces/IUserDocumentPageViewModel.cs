using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces
{
    /// <summary>
    /// Contract of a view model.
    /// </summary>
    public interface IUserDocumentPageViewModel : IPageViewModel
    {
    }
}
