/*
 * Records the remote-diagnosis video stream to disk and saves still snapshots for the current
 * consultation, all through one shared instance. Frames arrive through AddImage. While not
 * recording, it counts them to measure frames per second, and StartRecord refuses to begin until a
 * rate is known; it then creates a VideoRecorder for a new ".fvid" file under
 * ConsultationRecords/{consultation id}/Videos. While recording, frames go to the recorder and
 * free disk space is rechecked every 900 frames. StopRecord closes the recorder, saves the first
 * frame as a JPEG preview, registers the video with the diagnosis manager and clears the rate, so
 * the next recording needs a fresh measurement. Snapshots are JPEG-encoded from raw pixels on a
 * background task.
 */
using SkiaSharp;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis
{
    public class RemoteDiagnosisStoreManager
    {
        private static object _instancecLocker = new object();

        private static RemoteDiagnosisStoreManager _instance = null;

        /// <summary>
        /// Free-space threshold in megabytes, the unit GetHardDiskFreeSpace returns; 1024 MB is 1
        /// GB.
        /// </summary>
        private const int MinFreeSpace = 1024;

        private IUIManager _uiManager;

        private IRemoteDiagnosisManager _remoteDiagnosisManager;

        private Common.Interfaces.IPlatformManager _platformManager;

        /// <summary>
        /// Id of the most recent recording; it names both the video file and its preview, and it
        /// stays set after recording stops, which GetFirstFrame relies on.
        /// </summary>
        private string _currentVideoId;

        /// <summary>
        /// Holds frame 0 of the current recording, captured in AddImage.
        /// </summary>
        private VideoFrameData _firstRate = null;

        /// <summary>
        /// Times the one-second windows used to count incoming frames while not recording.
        /// </summary>
        private Stopwatch _stopwatch;

        /// <summary>
        /// Double-checked locking: the unlocked null check avoids taking the lock once the instance
        /// exists, and the check inside the lock stops two threads from each creating one.
        /// </summary>
        public static RemoteDiagnosisStoreManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_instancecLocker)
                    {
                        if (_instance == null)
                        {
                            _instance = new RemoteDiagnosisStoreManager();
                        }
                    }
                }
                return _instance;
            }
        }

        public event EventHandler<bool> IsRecordingChanged;

        public event EventHandler<bool> OnEndRecord;

        public bool IsRecording
        {
            get => _isRecording;

            // Raises IsRecordingChanged only on an actual change, so setting the same value again
            // stays silent.
            private set
            {
                if (_isRecording != value)
                {
                    _isRecording = value;
                    IsRecordingChanged?.Invoke(this, _isRecording);
                }
            }
        }

        /// <summary>
        /// Guards the start and stop sequences and each write to the recorder, so a frame is not
        /// written while StopRecord is disposing the recorder.
        /// </summary>
        private object _operateLocker = new object();

        /// <summary>
        /// Index of the last frame passed to the recorder; -1 before the first frame of a
        /// recording.
        /// </summary>
        private int _currentIndex;

        private string _folder;
        private Helpers.VideoRecorder _videoRecorder;
        private bool _isRecording;

        private RemoteDiagnosisStoreManager()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<Common.Interfaces.IPlatformManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();

            _folder = System.IO.Path.Combine(_platformManager.AccountIdFolder, "ConsultationRecords");
            _stopwatch = new Stopwatch();
        }

        /// <summary>
        /// Each refusal (already recording, no measured rate, under 1024 MB free) returns without
        /// changing state. IsRecording is set only as the last step, so an exception shows a
        /// failure hint and leaves recording off.
        /// </summary>
        public void StartRecord(int width, int height)
        {
            lock (_operateLocker)
            {
                try
                {
                    if (IsRecording)
                    {
                        Logger.WriteLineWarn("Has Been In Recording!");
                        return;
                    }

                    // Zero means no full second of frames has been counted yet, so there is no
                    // rate to give the recorder.
                    if (_frameRate == 0)
                    {
                        _uiManager.ShowHintMessage("NoReceiveTerminalData");
                        return;
                    }

                    string id = _remoteDiagnosisManager.CurrentConsultationRecordId;

                    long leftSpaceInMB = GetHardDiskFreeSpace(_folder);
                    if (leftSpaceInMB < MinFreeSpace)
                    {
                        _uiManager.ShowHintMessage("DiskFreeSpaceInsufficient");
                        return;
                    }

                    // Reset so the first frame of this recording gets index 0.
                    _currentIndex = -1;

                    string videoFolderPath = System.IO.Path.Combine(_folder, id, "Videos");
                    if (!System.IO.Directory.Exists(videoFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(videoFolderPath);
                    }

                    // GetFirstFrame and StopRecord later use this generated id to find the file.
                    _currentVideoId = IdHelper.Generate<string>();
                    string videoFilePath = System.IO.Path.Combine(videoFolderPath, _currentVideoId + ".fvid");
                    _videoRecorder = new Helpers.VideoRecorder(videoFilePath, width, height, _frameRate);
                    Logger.WriteLineInfo("Start Recorder");
                    IsRecording = true;
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Start record error:{ex}");
                    _uiManager.ShowHintMessage("SaveVideoFail");
                }
            }
        }

        /// <summary>
        /// Reopens the finished video, takes frame 0, writes it as "{video id}.jpg" beside the
        /// video and returns its bytes. If the video file does not exist, it returns an empty array
        /// and writes nothing. The path uses the consultation id current at call time.
        /// </summary>
        public byte[] GetFirstFrame()
        {
            string videoFolderPath = System.IO.Path.Combine(_folder, _remoteDiagnosisManager.CurrentConsultationRecordId, "Videos");
            string videoFilePath = System.IO.Path.Combine(videoFolderPath, _currentVideoId + ".fvid");
            if (System.IO.File.Exists(videoFilePath))
            {
                using (var videoPlayer = new VideoPlayer(videoFilePath))
                {
                    byte[] firstFrame = videoPlayer.GetFrameImage(0);
                    FileHelper.SaveFile(System.IO.Path.Combine(videoFolderPath, _currentVideoId + ".jpg"), firstFrame);
                    return firstFrame;
                }
            }
            else
                return new byte[0];
        }

        /// <summary>
        /// The finally block always clears IsRecording and the frame rate, so after any stop,
        /// including a failed one, StartRecord waits for a new one-second measurement. AddImage's
        /// automatic stops pass showTip false, so only their own hint is shown.
        /// </summary>
        public void StopRecord(bool showTip = true)
        {
            lock (_operateLocker)
            {
                try
                {
                    if (!IsRecording)
                    {
                        Logger.WriteLineWarn("Recorder Has Been Closed!");
                        return;
                    }
                    Logger.WriteLineInfo("Stop Recorder");

                    // The recorder is disposed and dropped before GetFirstFrame reads the file
                    // back, and the null makes AddImage's later writes skip.
                    if (_videoRecorder != null)
                    {
                        _videoRecorder.Dispose();
                        _videoRecorder = null;
                    }

                    _remoteDiagnosisManager.AddConsultationRecordVideo(_currentVideoId, GetFirstFrame());

                    if (showTip)
                    {
                        _uiManager.ShowHintMessage("SaveVideoSuccess");
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Stop record error:{ex}");
                    _uiManager.ShowHintMessage("SaveVideoFail");
                }
                finally
                {
                    IsRecording = false;
                    _frameRate = 0;
                }
            }
        }

        /// <summary>
        /// Frames per second counted in the last complete one-second window; 0 until a window has
        /// been measured, and reset to 0 after every stop.
        /// </summary>
        private int _frameRate = 0;
        /// <summary>
        /// Frames counted so far in the current window.
        /// </summary>
        private int _count = 0;

        public void AddImage(int width, int height, byte[] data)
        {
            try
            {
                if (IsRecording && _frameRate != 0)
                {
                    // Pauses timing during recording. Stopwatch.Start later resumes rather than
                    // restarts, so time from before the recording counts toward the first window
                    // after it.
                    if (_stopwatch.IsRunning)
                    {
                        _stopwatch.Stop();
                    }
                    _currentIndex++;
                    if (_currentIndex == 0)
                    {
                        _firstRate = new VideoFrameData(width, height, data);
                    }

                    // Free space is checked on frames 0, 900, 1800 and so on, not on every frame;
                    // running short stops the recording without the success hint.
                    if (_currentIndex % 900 == 0)
                    {
                        long leftSpaceInMB = GetHardDiskFreeSpace(_folder);
                        if (leftSpaceInMB < MinFreeSpace)
                        {
                            _uiManager.ShowHintMessage("DiskFreeSpaceInsufficient");
                            StopRecord(false);
                            return;
                        }
                    }
                    // Taking the lock here keeps a write from overlapping StopRecord's disposal,
                    // and the ?. skips the write once StopRecord has set the recorder to null.
                    lock (_operateLocker)
                    {
                        _videoRecorder?.AddImage(data, width, height);
                    }
                }
                else
                {
                    if (!_stopwatch.IsRunning)
                    {
                        _stopwatch.Start();
                    }
                    // Example: if 25 frames arrive before the stopwatch reaches 1000 ms, the frame
                    // that crosses the mark sets _frameRate to 25, resets the count and restarts
                    // timing; that frame then counts as the first of the next window.
                    if (_stopwatch.ElapsedMilliseconds >= 1000)
                    {
                        _frameRate = _count;
                        _count = 0;
                        _stopwatch.Restart();
                    }
                    _count++;
                }
            }
            catch (InvalidOperationException iex)
            {
                // A resolution change reported by the recorder ends the recording with its own
                // hint; any other error is only logged, and the frame is dropped.
                if (iex.Message == "NotSupportChangeResolution")
                {
                    _uiManager.ShowHintMessage("NotSupportChangeResolution");
                    StopRecord(false);
                }
                Logger.WriteLineError($"AddImage error:{iex}");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AddImage error:{ex}");
            }
        }

        /// <summary>
        /// Encodes the given raw frame and writes it as the current video's preview JPEG; a null
        /// frame gives an empty array.
        /// </summary>
        private byte[] GetPreviewImage(VideoFrameData image)
        {
            if (image != null)
            {
                string id = _remoteDiagnosisManager.CurrentConsultationRecordId;
                string videoFolderPath = System.IO.Path.Combine(_folder, id, "Videos");
                string videoFirstFramePath = System.IO.Path.Combine(videoFolderPath, _currentVideoId + ".jpg");
                return SaveImage(image.Width, image.Height, image.Data, videoFirstFramePath);
            }
            else
                return new byte[0];
        }

        private byte[] ConvertFromBitmap(SKBitmap bitmap)
        {
            var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 100);
            return data.ToArray();
        }

        /// <summary>
        /// Free space is checked on the caller's thread. Encoding, the file write and registration
        /// run on a pool thread, so the caller must not change data afterwards, and success or
        /// failure is reported only by a hint.
        /// </summary>
        public void SaveCurrentImage(int width, int height, byte[] data)
        {
            long leftSpaceInMB = GetHardDiskFreeSpace(_folder);
            if (leftSpaceInMB < MinFreeSpace)
            {
                _uiManager.ShowHintMessage("DiskFreeSpaceInsufficient");
                return;
            }

            Task.Run(() =>
            {
                try
                {
                    string id = _remoteDiagnosisManager.CurrentConsultationRecordId;

                    string imageFolderPath = System.IO.Path.Combine(_folder, id, "Images");
                    if (!System.IO.Directory.Exists(imageFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(imageFolderPath);
                    }

                    int imageFilesCount = System.IO.Directory.GetFiles(imageFolderPath).Length;

                    // Each snapshot is named by a newly generated id.
                    string imageId = IdHelper.Generate<string>();

                    string imageFilePath = System.IO.Path.Combine(imageFolderPath, imageId + ".jpg");
                    var imageData = SaveImage(width, height, data, imageFilePath);

                    _remoteDiagnosisManager.AddConsultationRecordImage(imageId, imageData);
                    _uiManager.ShowHintMessage("SaveImageSuccess");
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Save Current image error:{ex}");
                    _uiManager.ShowHintMessage("SaveImageFail");
                }
            });
        }

        /// <summary>
        /// The SKBitmap(width, height, bool) constructor uses the platform's native 32-bit color
        /// type, so data should hold width × height × 4 bytes; for 640 × 480 that is 1,228,800
        /// bytes. SetPixels makes the bitmap point at the unmanaged copy, so that memory is freed
        /// only after the bitmap is encoded as JPEG at quality 100.
        /// </summary>
        private byte[] SaveImage(int width, int height, byte[] data, string filePath)
        {
            IntPtr unmanagedPointer = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, unmanagedPointer, data.Length);
            using (SKBitmap bitmap = new SKBitmap(width, height, false))
            {
                bitmap.SetPixels(unmanagedPointer);
                var pixelsData = bitmap.Encode(SKEncodedImageFormat.Jpeg, 100);
                var imageData = pixelsData.ToArray();
                File.WriteAllBytes(filePath, imageData);
                Marshal.FreeHGlobal(unmanagedPointer);
                return imageData;
            }
        }

        /// <summary>
        /// Decodes the image file at path and re-encodes it as JPEG at quality 100.
        /// </summary>
        public byte[] GetFirstRate(string path)
        {
            using (SKBitmap bitmap = SKBitmap.Decode(path))
                return ConvertFromBitmap(bitmap);
        }

        /// <summary>
        /// Returns free space in whole megabytes on the drive whose name equals the path's root;
        /// integer division drops the remainder, so 5,368,709,120 bytes give 5120. With no matching
        /// drive it returns 0, which callers treat as insufficient space.
        /// </summary>
        public long GetHardDiskFreeSpace(string path)
        {
            long freeSpace = 0;

            var pathRoot = System.IO.Path.GetPathRoot(path);
            DriveInfo[] allDrives = DriveInfo.GetDrives();
            foreach (DriveInfo d in allDrives)
            {
                if (d.Name == pathRoot)
                {
                    freeSpace = d.TotalFreeSpace / (1024 * 1024);
                    break;
                }
            }

            return freeSpace;
        }

    }
}
