/*
 * Another member-free subclass of UsLiveViewModelBase; all playback behavior comes from the base.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public class PcUsLiveViewModel : UsLiveViewModelBase
    {
    }
}
