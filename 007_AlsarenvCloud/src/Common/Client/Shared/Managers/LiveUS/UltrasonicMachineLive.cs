/*
 * Base for live access to ultrasonic machines. It keeps the cloud client manager for subclasses
 * and declares the contract for requesting live, quitting live and disposing. It also supplies a
 * named sequence executor of players and a close step that switches a player off live.
 * TerminalNotOnlineException is an exception type with no message or data.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS
{
    /// <summary>
    /// Carries no message or inner exception, so its type alone tells the catcher what went wrong.
    /// </summary>
    internal class TerminalNotOnlineException : Exception
    {
        public TerminalNotOnlineException()
        {
        }
    }

    public abstract class UltrasonicMachineLive : IUltrasonicMachineLive
    {
        protected readonly IvCloudClientManager CloudClientManager;

        public UltrasonicMachineLive(IvCloudClientManager cloudClientManager)
        {
            this.CloudClientManager = cloudClientManager;
        }

        public abstract IUsLivePlayer RequestLive(TerminalInfo terminalInfo,
            FeatureSource featureSource = FeatureSource.Live, string messageId = "", string roomId = "");

        public abstract OpenTerminalLiveResultData RequestLive(string terminalId, FeatureSource featureSource = FeatureSource.Training);

        public abstract void QuitLive(string terminalId, FeatureSource featureSource = FeatureSource.Live);

        public abstract void Dispose();


        /// <summary>
        /// Shared by every subclass instance; OnClosePlayExecute below takes the same player type
        /// as its argument.
        /// </summary>
        protected SequenceExecutor<IUsLivePlayer> _closePlayerExecuter = new SequenceExecutor<IUsLivePlayer>("ClosePlayerExecuter");

        /// <summary>
        /// Sets the player's IsLive to false, which lets the player's own IsLive hooks run.
        /// </summary>
        protected bool OnClosePlayExecute(IUsLivePlayer arg)
        {
            try
            {
                // Any exception thrown by the player's IsLive setter is logged here and not
                // rethrown.
                arg.IsLive = false;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("OnClosePlayExecute ex:{0}", ex));
            }

            // Returns true even when the setter threw, so the caller always sees the step as done.
            return true;
        }
    }
}
