/*
 * Plays a live stream and switches the player between a video-plus-audio play type and a
 * real-time-audio play type. It also sizes the player buffer from system parameters, using the
 * video or the audio size according to that same choice. SetPlayType only stores the type, and the
 * base class applies it and calls SetPlayerParameters when the player starts. A change to
 * ContainsVideo therefore shows up on the next start.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class ChatPlayLive: PlayLive
    {
        public bool ContainsVideo
        {
            get => _containsVideo;
            set
            {
                if (_containsVideo != value)
                {
                    _containsVideo = value;
                    SetPlayType(_containsVideo ? Common.Interfaces.PlayType.VedioAudio : Common.Interfaces.PlayType.RealTimeAudio);
                }
            }
        }

        private bool _containsVideo = true;

        public ChatPlayLive()
            :base()
        {
        }

        protected override void SetPlayerParameters()
        {
            try
            {
                base.SetPlayerParameters();
                var systemManager = AppManager.Instance.GetManager<ISystemManager>();
                var videoSize = systemManager.GetParameter<IntParameter>("VideoBufferSize");
                var audioSize = systemManager.GetParameter<IntParameter>("AudioBufferSize");
                // The fallbacks apply only when a parameter is missing. For example, with no
                // AudioBufferSize set and ContainsVideo false, Buffer becomes 150.
                int videoBufferSize = videoSize == null ? 220 : videoSize.Value;
                int audioBufferSize = audioSize == null ? 150 : audioSize.Value;
                Player.Buffer = ContainsVideo ? videoBufferSize : audioBufferSize;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Set player buffer size error: {ex}");
            }

        }
    }
}
