/*
 * Subclass of UsLiveViewModelBase that adds no members and inherits all live-video behavior.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public class MobileUsLiveViewModel : UsLiveViewModelBase
    {         
    }
}
