/*
 * Player with no video that records only a terminal and source; both IsLive hooks are empty. The
 * machine-live classes store it when the string RequestLive overload opens a terminal, so QuitLive
 * can later find and close it.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Models;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Shared.Managers;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS
{
    public class UsLiveFakePlayer : UsLivePlayer
    {
        public UsLiveFakePlayer(TerminalInfo terminalInfo,FeatureSource featureSource) : base(terminalInfo, featureSource)
        {
        }

        protected override void OnIsLiveChanging()
        {
        }

        protected override void OnIsLiveChanged()
        {
        }
    }


}
