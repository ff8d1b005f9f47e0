/*
 * Plays a chat stream as either video or audio, and sizes the player's buffer from system settings
 * to match the current mode.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    using Interfaces;
    using Alsaren.IUS.Common.Log;
    using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
    using vCloud.Common.Client.Shared.Common.Interfaces;
    using vCloud.Common.Client.Shared.Common;

    public class ChatPlayLive : PlayLive
    {
        private bool _containsVideo = true;

        /// <summary>
        /// Starts true. A change only records the new play type; PlayLive hands it to the player
        /// the next time the stream goes live.
        /// </summary>
        public bool ContainsVideo
        {
            get { return _containsVideo; }
            set
            {
                if (_containsVideo != value)
                {
                    _containsVideo = value;
                    SetPlayType(_containsVideo ? PlayType.Video : PlayType.Audio);
                }
            }
        }

        protected override void SetPlayerParameters()
        {
            // Errors are logged and swallowed so that PlayLive.OnIsLiveChanged still subscribes to
            // the player and calls Play after this method.
            try
            {
                base.SetPlayerParameters();
                var systemManager = AppManager.Instance.GetManager<ISystemManager>();
                var videoBufferSize = systemManager.GetParameter<IntParameter>("VideoBufferSize");
                var audioBufferSize = systemManager.GetParameter<IntParameter>("AudioBufferSize");
                // Falls back to 220 for video and 150 for audio when a parameter is missing. For
                // example, with no VideoBufferSize parameter and ContainsVideo true, Player.Buffer
                // becomes 220.
                int videoBufferSizeValue = (videoBufferSize == null ? 220 : videoBufferSize.Value);
                int audioBufferSizeValue = (audioBufferSize == null ? 150 : audioBufferSize.Value);
                Player.Buffer = ContainsVideo ? videoBufferSizeValue : audioBufferSizeValue;
            }
            catch (System.Exception e)
            {
                Logger.WriteLineError($"Set player buffer size error: {e}");
            }
        }
    }
}
