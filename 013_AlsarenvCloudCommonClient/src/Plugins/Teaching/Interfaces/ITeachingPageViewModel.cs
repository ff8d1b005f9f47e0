using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces
{
    /// <summary>
    /// Contract of the view model TeachingPageViewModel.
    /// </summary>
    public interface ITeachingPageViewModel : IPageViewModel
    {
    }
}
