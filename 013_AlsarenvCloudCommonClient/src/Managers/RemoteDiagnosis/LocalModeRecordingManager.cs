/*
 * Records the live image stream of the selected exam into a .vid file and saves single still
 * images, both under a per-account RealTimeRecords folder split by exam id into Videos and Images.
 * A caller starts a recording with StartRecord, feeds frames through AddImage and ends it with
 * StopRecord. A background wait stops the recording by itself after 30 seconds. The first frame of
 * a recording is kept and written as a JPEG preview when the finished video is handed to the local
 * exam image manager. StartRecord and StopRecord share one lock, while AddImage reads the
 * recording flag without it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using SkiaSharp;

namespace Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis
{
    /// <summary>
    /// Single process-wide instance; the first read of Instance resolves the managers from
    /// AppManager and fixes the records folder from the account folder at that moment.
    /// </summary>
    public class LocalModeRecordingManager
    {
        /// <summary>
        /// Megabytes, since GetHardDiskFreeSpace returns MB; starting a recording or saving a still
        /// needs at least 1024 MB free on the drive holding the records folder.
        /// </summary>
        private const int MinFreeSpace = 1024;
        /// <summary>
        /// Index of the last frame added; StartRecord sets it to -1 so the first AddImage makes it
        /// 0 and captures the preview frame.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Records root, set once at construction as AccountIdFolder/RealTimeRecords; every video
        /// and image path is built below it as exam id, then Videos or Images.
        /// </summary>
        private string _folder;
        private static LocalModeRecordingManager _instance;
        private IUIManager _uiManager;

        private readonly ILocalExamImageManager _localExamImageManager;
        private readonly IExamRecordManager _examRecordManager;
        private readonly IPlatformManager _platformManager;

        private object _operateLocker = new object();

        private static object _instancecLocker = new object();

        private string _currentVideoId;
        private string _currentExamId;
        /// <summary>
        /// First frame of the current recording, which StopRecord turns into the preview JPEG.
        /// </summary>
        private VideoFrameData _firstRate;

        private VidFile vidFile;

        /// <summary>
        /// Signalled by StopRecord so the 30-second timeout task wakes early instead of waiting out
        /// the full period.
        /// </summary>
        AutoResetEvent _checkImageRecordEvent = new AutoResetEvent(false);
        /// <summary>
        /// Created lazily with a double-checked lock on _instancecLocker, so concurrent first reads
        /// still construct only one instance.
        /// </summary>
        public static LocalModeRecordingManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_instancecLocker)
                    {
                        if (_instance == null)
                        {
                            _instance = new LocalModeRecordingManager();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Raised with true both when StartRecord refuses to start and whenever StopRecord runs,
        /// including a StopRecord call made when nothing is recording.
        /// </summary>
        public event EventHandler<bool> OnEndRecord;

        private bool _isRecording;

        private DateTime _recordDateTime;

        public bool IsRecording { get => _isRecording; private set { if (_isRecording != value) { _isRecording = value; } } }


        private LocalModeRecordingManager()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _folder = Path.Combine(_platformManager.AccountIdFolder, "RealTimeRecords");
        }

        public void StartRecord()
        {
            lock (_operateLocker)
            {
                try
                {
                    // A start while already recording leaves the current recording running and
                    // still raises OnEndRecord.
                    if (IsRecording)
                    {
                        Logger.WriteLineWarn("Has Been In Recording!");
                        OnEndRecord?.Invoke(this, true);
                        return;
                    }
                    // A null SelectedExamRecord throws here and lands in the catch, which shows
                    // SaveVideoFail and raises OnEndRecord.
                    _currentExamId = _examRecordManager.SelectedExamRecord.Id;
                    string folderPath = Path.Combine(_folder, _currentExamId, "Videos");
                    if (GetHardDiskFreeSpace(_folder) < MinFreeSpace)
                    {
                        _uiManager.ShowHintMessage("DiskFreeSpaceInsufficient");
                        OnEndRecord?.Invoke(this, true);
                        return;
                    }

                    _currentIndex = -1;
                    if (!Directory.Exists(folderPath))
                    {
                        Directory.CreateDirectory(folderPath);
                    }
                    _currentVideoId = IdHelper.Generate<string>();
                    string filePath = Path.Combine(folderPath, _currentVideoId + ".vid");
                    vidFile = new VidFile(filePath);
                    // Arms the 30-second limit for this recording.
                    TimeJudgment();
                    IsRecording = true;
                    Logger.WriteLineInfo("Start Recorder");
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"LocalModeRecordingManager Start record error:{ex}");
                    _uiManager.ShowHintMessage("SaveVideoFail");
                    OnEndRecord?.Invoke(this, true);
                }
            }
        }

        /// <summary>
        /// Runs on the thread pool and waits up to 30000 ms for StopRecord's signal, then stops the
        /// recording if it is still running, so a recording lasts at most about 30 seconds. If
        /// StopRecord signals first, the wait returns early, IsRecording is already false and
        /// nothing more happens.
        /// </summary>
        void TimeJudgment()
        {
                _ = Task.Run(() => 
                {                    
                    _checkImageRecordEvent.Reset();
                    _checkImageRecordEvent.WaitOne(30000);
                    if (IsRecording)
                    {
                        StopRecord();
                    }
                });          
        }

        /// <summary>
        /// 添加一帧录像图像
        /// </summary>
        public void AddImage(int width, int height, byte[] data)
        {
            try
            {
                if (IsRecording)
                {
                    // Frame 0 is kept in _firstRate for the preview, and later frames only go to
                    // the file. Example: after StartRecord sets -1, the first call makes 0 and
                    // keeps that frame, and the second makes 1.
                    _currentIndex++;
                    if (_currentIndex == 0)
                    {
                        _firstRate = new VideoFrameData(width, height, data);
                    }
                    vidFile?.AddImages(data, width, height);

                }
            }
            catch (InvalidOperationException ex)
            {
                // Matched by exact message text. A resolution change mid-recording ends the
                // recording with a hint, while other invalid operations are only logged.
                if (ex.Message == "NotSupportChangeResolution")
                {
                    _uiManager.ShowHintMessage("NotSupportChangeResolution");
                    StopRecord();
                }
                Logger.WriteLineError($"AddImage error:{ex}");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AddImage error:{ex}");
            }
        }
        public void StopRecord()
        {
            lock (_operateLocker)
            {
                try
                {
                    // Returning here still runs the finally block, so even a redundant stop clears
                    // the flag, raises OnEndRecord and signals the timeout task.
                    if (!IsRecording)
                    {
                        Logger.WriteLineWarn($"{nameof(LocalModeRecordingManager)} Recorder Has Been Closed!");
                        return;
                    }

                    // The video is registered with a preview only if at least one frame was
                    // written; the file is disposed and dropped either way.
                    vidFile?.RefreshProbe();
                    if (vidFile != null && vidFile._alsarenImageData.ImageCount > 0)
                    {
                        _localExamImageManager.AddLocalRemedicalVideo(_currentVideoId, GetPreviewImage(_firstRate));
                    }

                    vidFile?.Dispose();
                    vidFile = null;
                    Logger.WriteLineInfo($"{nameof(LocalModeRecordingManager)} Stop Recorder");
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"{nameof(LocalModeRecordingManager)} Stop record error:{ex}");
                    _uiManager.ShowHintMessage("SaveVideoFail");
                }
                finally
                {
                    // Runs on success, failure and the early return alike, so the recording flag
                    // is always cleared and the timeout wait released.
                    IsRecording = false;
                    OnEndRecord?.Invoke(this, true);
                    _checkImageRecordEvent.Set();
                }

            }
        }

        private byte[] GetPreviewImage(VideoFrameData image)
        {
            if (image != null)
            {
                string examId = _currentExamId;
                // Uses the exam selected when recording started, matching the video's folder.
                string pathImage = Path.Combine(Path.Combine(_folder, examId, "Videos"), _currentVideoId + ".jpg");
                return SaveImage(image.Width, image.Height,
                                 image.Data,
                                 pathImage);

            }
            else
            {
                // Without a first frame the preview is an empty array rather than null.
                return new byte[0];
            }
        }

        private byte[] SaveImage(int width, int height, byte[] data, string filePath)
        {
            // SetPixels takes a pointer, so the frame bytes are copied into unmanaged memory and
            // freed after encoding. The bytes are read as width × height pixels of the bitmap's
            // default colour type.
            IntPtr intPtr = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, intPtr, data.Length);
            using (var b = new SKBitmap(width, height, false))
            {
                b.SetPixels(intPtr);
                // The same quality-100 JPEG bytes go to disk and back to the caller, which passes
                // them on as the preview or still-image data.
                byte[] imgData = b.Encode(SKEncodedImageFormat.Jpeg, 100).ToArray();
                File.WriteAllBytes(filePath, imgData);
                Marshal.FreeHGlobal(intPtr);

                return imgData;
            }
        }

        /// <summary>
        /// 保存当前图片
        /// </summary>
        public void SaveCurrentImage(int width, int height, byte[] data)
        {
            // The space check runs on the caller's thread before any background work, and the save
            // itself runs on the thread pool.
            if (GetHardDiskFreeSpace(_folder) < MinFreeSpace)
            {
                _uiManager.ShowHintMessage("DiskFreeSpaceInsufficient");
                return;
            }

            _ = Task.Run(() =>
            {
                try
                {
                    // With no selected exam the id is null, Path.Combine throws, and the catch
                    // shows SaveImageFail.
                    string examId = _examRecordManager.SelectedExamRecord?.Id;
                    string folderPath = Path.Combine(_folder, examId, "Images");
                    if (!Directory.Exists(folderPath))
                    {
                        Directory.CreateDirectory(folderPath);
                    }
                    // One generated id names both the JPEG and a one-frame .vid beside it, and the
                    // same id registers the image.
                    string id = IdHelper.Generate<string>();
                    string pathImage = Path.Combine(folderPath, id + ".jpg");
                    byte[] imageData = SaveImage(width, height, data, pathImage);

                    using (VidFile vidFile = new VidFile(Path.Combine(folderPath, id + ".vid")))
                    {
                        vidFile.AddProbe(1);
                        vidFile.AddImages(data, width, height);
                    }

                    _localExamImageManager.AddLocalRemedicalImage(id, imageData);
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Save Current image error:{ex}");
                    _uiManager.ShowHintMessage("SaveImageFail");
                }
            });
        }

        public long GetHardDiskFreeSpace(string path)
        {
            long freeSpace = 0;
            // A drive is chosen by exact name match against the path root. If no drive matches, 0
            // is returned, which is below MinFreeSpace and so blocks recording and saving.
            string rootPath = Path.GetPathRoot(path);
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                if (drive.Name == rootPath)
                {
                    // Integer division truncates: 5,368,709,120 free bytes give 5120, while
                    // 1,073,741,823 bytes give 1023, just below MinFreeSpace.
                    freeSpace = drive.TotalFreeSpace / 1024 / 1024;//可用磁盘空间,以M为单位
                    break;
                }
            }
            return freeSpace;

        }
    }
}
