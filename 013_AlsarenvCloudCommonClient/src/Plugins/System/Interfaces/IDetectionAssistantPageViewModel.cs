using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.Interfaces
{
    /// <summary>
    /// Contract of the view model DetectionAssistantPageViewModel.
    /// </summary>
    public interface IDetectionAssistantPageViewModel : IPageViewModel
    {
    }
}
