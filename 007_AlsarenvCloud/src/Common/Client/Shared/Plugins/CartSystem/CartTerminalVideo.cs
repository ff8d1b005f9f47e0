using System;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.CartSystem
{
    /// <summary>
    /// Chat video for a cart terminal; Stop only notifies listeners, and the cart player view model
    /// then stops the device stream.
    /// </summary>
    internal class CartTerminalVideo : ChatVideo, IUsLivePlayer, ICartStopPlayer
    {
        public event EventHandler<VideoFrameData> TerminalFrameDataReceived;

        /// <summary>
        /// The frame and status events are declared for IUsLivePlayer; ChatVideo has no events of
        /// these names, so none is hidden. Nothing raises them: the cart's own terminal is shown
        /// from the vBox's streams, which the cart player view model plays itself.
        /// </summary>
        public new event EventHandler<VideoFrameData> CameraFrameDataReceived;

        public event EventHandler PlayerStopped;

        public event EventHandler<RefreshStatus> RefreshCaseHappend;

        public new event EventHandler<LiveStatusData> TerminalVideoStatusChanged;
        public new event EventHandler<LiveStatusData> CameraVideoStatusChanged;

        public CartTerminalVideo(string roomId, string subscriberId,
            TerminalInfo terminalInfo) : base(roomId, subscriberId, terminalInfo.Description)
        {
            Terminal = terminalInfo;
        }

        public bool IsLive { get; set; }
        public TerminalInfo Terminal { get; }
        public FeatureSource FeatureSource { get; }

        /// <summary>
        /// The base Stop is not called; stopping the device live is left to PlayerStopped
        /// subscribers.
        /// </summary>
        public override void Stop()
        {
            PlayerStopped?.Invoke(this, EventArgs.Empty);
        }
    }
}
