/*
 * Live player for a cart channel that raises PlayerStopped from its IsLive-changing hook when
 * IsLive reads true at that point.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS
{
    /// <inheritdoc />
    public class UsCartChannelPlayer : UsLivePlayer, ICartStopPlayer
    {
        public event EventHandler PlayerStopped;

        public UsCartChannelPlayer(TerminalInfo terminalInfo, FeatureSource featureSource) : base(terminalInfo, featureSource)
        {

        }
        protected override void OnIsLiveChanging()
        {
            // The changing hook reads IsLive before OnIsLiveChanged runs; the event fires only if
            // it is true then, and OnIsLiveChanged does nothing.
            if (IsLive)
            {
                PlayerStopped?.Invoke(this, EventArgs.Empty);
            }
        }
        protected override void OnIsLiveChanged()
        {
        }

    }

}
