/*
 * A terminal live player that is live from construction, which hooks the player's events. After
 * one manual retry, it ignores further refresh events.
 */
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public class TerminalPlayerViewModel : UsLivePlayerViewModelBase
    {
        #region Constructors

        protected override bool IsOnlyRetryOnce => true;
        public TerminalPlayerViewModel(IUsLivePlayer liveModel) : base(liveModel)
        {
            IsLive = true;
        }
        #endregion

    }
}
