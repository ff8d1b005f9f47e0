/*
 * Live player view model for a single terminal stream; it marks itself live on construction, which
 * attaches the base stream handlers.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public class TerminalPlayerViewModel : UsLivePlayerViewModelBase
    {
        public TerminalPlayerViewModel(IUsLivePlayer liveModel) : base(liveModel)
        {
            IsLive = true;
        }
    }
}
