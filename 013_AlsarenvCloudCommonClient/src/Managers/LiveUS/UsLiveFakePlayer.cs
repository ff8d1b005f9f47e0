/*
 * Subclass of UsLivePlayer built from the same arguments, whose live-state change hooks do
 * nothing.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    public class UsLiveFakePlayer : UsLivePlayer
    {
        public UsLiveFakePlayer(TerminalInfo terminalInfo, FeatureSource featureSource) :
            base(terminalInfo, featureSource)
        {
        }
        /// <summary>
        /// Empty and never calls the base, so the base class's version does not run.
        /// </summary>
        protected override void OnIsLiveChanging()
        {
        }

        /// <summary>
        /// Same for the after-change hook.
        /// </summary>
        protected override void OnIsLiveChanged()
        {    
        }
    }
}
