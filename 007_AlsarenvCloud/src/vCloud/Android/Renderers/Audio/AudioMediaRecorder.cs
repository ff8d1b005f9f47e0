/*
 * Records microphone audio to an AAC file through one reused Android MediaRecorder. Start gets a
 * new output path, configures the recorder and starts it; on failure it cancels and shows a hint.
 * Finish stops and resets the recorder and clears AudioPath. Cancel finishes and then deletes the
 * file, and Release finishes and then frees the native recorder. GetVolume maps the peak amplitude
 * since the last call to a small level for the dialog's meter.
 */
using System;
using System.Data;
using Android.Media;
using Alsaren.vCloud.Mobile.Interface.Audio;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Log = Alsaren.IUS.Common.Log.Logger;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Utilities;

namespace vCloud.Android.Renderers.Audio
{
    internal class AudioMediaRecorder : IAudioMediaRecorder
    {
        public string AudioPath { get; private set; }

        private MediaRecorder _recorder;

        public bool Start()
        {
            AudioPath = AudioPathHelper.GetAudioOutputPath(AudioType.Aac);
            if (string.IsNullOrWhiteSpace(AudioPath))
            {
                // This throw sits outside the try below, so a missing path reaches the caller
                // rather than returning false.
                throw new DataException("Can't get store audio path.");
            }

            if (_recorder == null)
            {
                _recorder = new MediaRecorder();
            }
            else
            {
                // A recorder left from an earlier take is reset to its initial state so it can be
                // configured again.
                _recorder.Reset();
            }

            try
            {
                // Android requires this order: source, then output format, then encoder and output
                // file, then Prepare before Start.
                _recorder.SetAudioSource(AudioSource.Mic);
                _recorder.SetOutputFormat(OutputFormat.Mpeg4);
                _recorder.SetAudioEncoder(AudioEncoder.Aac);
                _recorder.SetOutputFile(AudioPath);
                _recorder.Prepare();
                _recorder.Start();
                return true;
            }
            catch (Exception e)
            {
                Log.WriteLineError($"Prepare audio failed, ex:{e}");
                // Cancel stops whatever was started and deletes any partial file at AudioPath.
                Cancel();
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                uiManager.ShowHintMessage(TranslateHelper.Translate("PrepareRecordAudioFailed"));
            }

            return false;
        }

        public int GetVolume()
        {
            var volume = 1;
            try
            {
                if (_recorder != null)
                {
                    // MaxAmplitude is 0 to 32767, so this integer math yields 1 to 5. For example,
                    // 20000 gives 100000 / 32768 = 3, plus 1 = 4.
                    volume = 5 * _recorder.MaxAmplitude / 32768 + 1;
                }
            }
            catch
            {
                volume = 1;
            }
            return volume;
        }

        public void Finish()
        {
            if (_recorder == null)
                return;

            var tmpPath = AudioPath;
            try
            {
                _recorder.SetOnErrorListener(null);
                _recorder.SetOnInfoListener(null);
                _recorder.SetPreviewDisplay(null);
                // Calling Finish again after a stop finds the recorder in its reset state, where
                // Stop throws IllegalStateException, and that exception is only logged.
                _recorder.Stop();
                _recorder.Reset();
            }
            catch (Java.Lang.IllegalStateException e)
            {
                Log.WriteLineError($"Release media recorder failed, ex:{e}");
            }
            catch (Java.Lang.RuntimeException e)
            {
                // Stop can throw a RuntimeException when no valid audio was captured, so the file
                // is deleted here. IllegalStateException is a subclass and is caught first, so in
                // that case the file is kept.
                Log.WriteLineError($"Runtime exception occurred when release media recorder, ex:{e}");
                DeleteAudioFile(tmpPath);
            }
            finally
            {
                // Because the path is cleared here, Cancel copies it before calling Finish.
                AudioPath = string.Empty;
            }
        }

        public void Release()
        {
            Finish();

            if (_recorder != null)
            {
                _recorder.Release();
                _recorder = null;
            }
        }

        public void Cancel()
        {
            string tmpPath = AudioPath;
            Finish();
            DeleteAudioFile(tmpPath);
        }

        static void DeleteAudioFile(string audioPath)
        {
            if (System.IO.File.Exists(audioPath))
            {
                // File.Exists is false for null or empty paths, so a path already cleared by
                // Finish is skipped.
                System.IO.File.Delete(audioPath);
            }
        }

        public void Dispose()
        {
        }

        public bool HasAudioAccess()
        {
            return true;
        }
    }
}
