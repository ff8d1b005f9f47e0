using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces
{
    /// <summary>
    /// Contract of a view model.
    /// </summary>
    public interface IGuestBackgroundSettingPageViewModel : IPageViewModel
    {
    }
}
