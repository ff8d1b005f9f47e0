/*
 * Reports a stop through PlayerStopped, the event of the cart stop interface, when the IsLive
 * changing hook runs while IsLive is true; the changed hook does nothing.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    public class UsCartChannelPlayer : UsLivePlayer, ICartStopPlayer
    {
        public event EventHandler PlayerStopped;

        public UsCartChannelPlayer(TerminalInfo terminalInfo, FeatureSource featureSource)
            : base(terminalInfo, featureSource)
        {
        }

        protected override void OnIsLiveChanging()
        {
            // If IsLive is false when the hook runs, nothing is raised.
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
