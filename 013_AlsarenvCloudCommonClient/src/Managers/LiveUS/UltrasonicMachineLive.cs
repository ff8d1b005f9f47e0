/*
 * Base for the PC and mobile terminal-live implementations. The constructor subscribes
 * OnTerminalRoomClosed to the LiveTalking room-closed event, and Dispose removes that
 * subscription. A subclass that overrides Dispose keeps the removal only by calling the base
 * method. RemovePlayerOnOtherModuel reuses the room-closed hook for a given terminal id.
 * RefreshTerminal restarts a live session by quitting it and requesting it again. Requesting and
 * quitting are left to subclasses, and OnClosePlayExecute gives them a close step that marks a
 * player as not live.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using System;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    public abstract class UltrasonicMachineLive : IUltrasonicMachineLive
    {
        protected readonly IvCloudClientManager CloudClientManager;
        protected SequenceExecutor<IUsLivePlayer> _closePlayerExecuter = new SequenceExecutor<IUsLivePlayer>($"ClosePlayerExecuter");
        public UltrasonicMachineLive(IvCloudClientManager cloudClientManager)
        {
            CloudClientManager = cloudClientManager;

            CloudClientManager.LiveTalking.TerminalRoomClosed += OnTerminalRoomClosed;
        }

        /// <summary>
        /// Empty here, so room closures are ignored unless a subclass overrides it.
        /// </summary>
        protected virtual void OnTerminalRoomClosed(object sender, string e)
        {
        }

        /// <summary>
        /// Always returns true, even when setting IsLive throws; the failure is only logged.
        /// </summary>
        protected bool OnClosePlayExecute(IUsLivePlayer arg)
        {
            try
            {
                arg.IsLive = false;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnClosePlayExecute ex:{ex}");
            }

            return true;
        }

        public virtual void Dispose()
        {
            CloudClientManager.LiveTalking.TerminalRoomClosed -= OnTerminalRoomClosed;
        }

        public virtual void RemovePlayerOnOtherModuel(string terminalId)
        {
            OnTerminalRoomClosed(this, terminalId);
        }

        /// <summary>
        /// A null terminal is logged and ignored, with no quit. QuitLive runs before RequestLive,
        /// so the old session ends before the new request is made. The retry flag is passed on as
        /// isManuallyRetry, with the default Live feature source.
        /// </summary>
        public void RefreshTerminal(TerminalInfo terminalInfo, bool isMannualyRetry = false)
        {
            if (terminalInfo == null)
            {
                Logger.WriteLineInfo("Terminal info is null when try to refresh terminal");
                return;
            }

            QuitLive(terminalInfo.Id);
            RequestLive(terminalInfo, isManuallyRetry: isMannualyRetry);
        }

        /// <summary>
        /// This overload returns a player built from terminal info. The id-based overload below
        /// returns the open result data instead.
        /// </summary>
        public abstract IUsLivePlayer RequestLive(TerminalInfo terminalInfo, FeatureSource featureSource = FeatureSource.Live, string messageId = "", string roomId = "", bool isTeacher = false, bool isManuallyRetry = false);

        public abstract OpenTerminalLiveResultData RequestLive(string terminalId, FeatureSource featureSource, string messageId = "", string roomId = "", bool isTeacher = false, bool isManuallyRetry = false);

        public abstract void QuitLive(string terminalId, FeatureSource featureSource = FeatureSource.Live);
    }
}
