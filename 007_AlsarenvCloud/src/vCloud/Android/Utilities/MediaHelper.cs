/*
 * Plays a looping WAV asset and stops it, holding at most one MediaPlayer at a time. Playing
 * mirrors whether a player was started and not yet stopped.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace vCloud.Android.Utilities
{
    public class MediaHelper : IMediaHelper
    {
        public bool Playing { get; set; }

        private global::Android.Media.MediaPlayer _mediaPlayer;

        private readonly global::Android.Content.Res.AssetManager _assetManager;

        public MediaHelper(global::Android.Content.Context context) {
            _assetManager = context.Assets;
        }

        public void PlaySound() {
            try
            {
                // When a player already exists, this call does nothing, so repeated calls neither
                // restart nor layer the sound.
                if (_mediaPlayer == null)
                {
                    var soundFd = _assetManager.OpenFd("LiveTalkingMessage.wav");
                    _mediaPlayer = new global::Android.Media.MediaPlayer();
                    // The asset's descriptor, offset and length are passed together because the
                    // asset lives inside a larger file.
                    _mediaPlayer.SetDataSource(soundFd.FileDescriptor, soundFd.StartOffset, soundFd.Length);
                    // Looping keeps the sound repeating until StopSound is called.
                    _mediaPlayer.Looping = true;

                    _mediaPlayer.Prepare();
                    _mediaPlayer.Start();
                    Playing = true;
                }
            }
            catch (System.Exception e) {
                Alsaren.IUS.Common.Log.Logger.WriteLineError($"PlaySound Error:{e}");
            }
        }

        public void StopSound()
        {
            try
            {
                if (_mediaPlayer != null)
                {
                    // The player is stopped, reset and released, then set to null so that the next
                    // PlaySound builds a new one. Playing becomes false only once this succeeds.
                    _mediaPlayer.Stop();
                    _mediaPlayer.Reset();
                    _mediaPlayer.Release();
                    _mediaPlayer = null;
                    Playing = false;
                }
            }
            catch (System.Exception e)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError($"StopSound Error:{e}");
            }
        }
    }
}
