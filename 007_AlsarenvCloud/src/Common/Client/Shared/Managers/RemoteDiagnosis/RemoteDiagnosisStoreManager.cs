/*
 * Records the remote-consultation video stream and single snapshots into the account's
 * ConsultationRecords/<recordId> folders, and reports each saved item to the remote diagnosis
 * manager. Frames reach AddImage continuously; while not recording, it counts them per second to
 * learn the frame rate. StartRecord will not begin until that rate is known and the disk has room.
 * During recording each frame goes to a VideoRecorder writing <videoId>.fvid, and StopRecord turns
 * the first frame into the <videoId>.bmp preview that local storage later lists the video by.
 * SaveCurrentImage writes snapshots on a background task, one at a time under a lock.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Helpers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.RemoteDiagnosis
{
    /// <summary>
    /// 远程会诊数据存储Manager类
    /// </summary>
    public class RemoteDiagnosisStoreManager
    {
        #region fields
        /// <summary>
        /// Compared against GetHardDiskFreeSpace, which reports megabytes.
        /// </summary>
        private const int MinFreeSpace = 1024; //磁盘要保证有1G剩余空间

        /// <summary>
        /// Frame index within the current recording; StartRecord sets it to -1 so that the first
        /// AddImage makes it 0.
        /// </summary>
        private int _currentIndex = 0;
        private string _folder;
        private static RemoteDiagnosisStoreManager _instance;

        private IUIManager _uiManager;
        private IRemoteDiagnosisManager _remoteDiagnosisManager;
        private IPlatformManager _platformManager;
        private string _currentVideoId;
        /// <summary>
        /// Set from the frame at index 0 and turned into the preview image by StopRecord.
        /// </summary>
        private VideoFrameData _firstRate;
        private Stopwatch _stopwatch;
        /// <summary>
        /// Frames counted in the last full second while not recording. A value of 0 means no rate
        /// has been measured, which blocks StartRecord and makes AddImage skip recording.
        /// </summary>
        private int _frameRate = 0;
        private int _count = 0;
        private VideoRecorder _videoRecorder;
        private bool _isRecording;
        private readonly object _imageSaveLock = new object();
        #endregion

        #region Public Static Properties
        /// <summary>
        /// 获取实例属性
        /// </summary>
        public static RemoteDiagnosisStoreManager Instance
        {
            get
            {
                // Created on first access, when the constructor resolves its managers from
                // AppManager, so those managers have to be registered by then.
                return _instance ?? (_instance = new RemoteDiagnosisStoreManager());
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// IsRecording属性值改变时触发
        /// </summary>
        public event EventHandler<bool> IsRecordingChanged;
        #endregion

        #region Public Properties

        /// <summary>
        /// 是否在视频录制中
        /// </summary>
        public bool IsRecording
        {
            get { return _isRecording; }
            private set
            {
                // The event fires only on a real change, so setting the same value again raises
                // nothing.
                if (_isRecording != value)
                {
                    _isRecording = value;
                    IsRecordingChanged?.Invoke(this, _isRecording);
                }

            }
        }

        #endregion

        #region Constructors

        private RemoteDiagnosisStoreManager()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            //获取本地路径
            _folder = Path.Combine(_platformManager.AccountIdFolder, "ConsultationRecords");
            _stopwatch = new Stopwatch();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// 开始录制视频
        /// </summary>
        public void StartRecord(int width, int height)
        {
            try
            {
                if (IsRecording)
                    return;
                //如果终端数据流还未接收成功，则不提示
                if (_frameRate == 0)
                {
                    _uiManager.ShowHintMessage("NoReceiveTerminalData");
                    return;
                }
                // Because free space is measured in megabytes, this requires at least 1024 MB free
                // on the drive that holds the folder.
                if (GetHardDiskFreeSpace(_folder) < MinFreeSpace)
                {
                    _uiManager.ShowHintMessage("DiskFreeSpaceInsufficient");
                    return;
                }
                _currentIndex = -1;
                string recordId = _remoteDiagnosisManager.CurrentConsultationRecordId;
                string folder = Path.Combine(_folder, recordId, "Videos");
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // The new id names both this .fvid file and the .bmp preview written when
                // recording stops; the recorder is given the measured frame rate.
                _currentVideoId = Alsaren.IUS.Common.Utilities.IdHelper.Generate<string>();
                string storageName = _currentVideoId + ".fvid";
                string storagePath = Path.Combine(folder, storageName);
                _videoRecorder = new VideoRecorder(storagePath, width, height, _frameRate);
                IsRecording = true;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Start record error:{0}", ex));
                _uiManager.ShowHintMessage("SaveVideoFail");
            }

        }

        /// <summary>
        /// 结束录制视频
        /// </summary>
        public void StopRecord(bool showTip = true)
        {
            try
            {
                if (!IsRecording)
                    return;
                _videoRecorder?.Dispose();
                _remoteDiagnosisManager.AddConsultationRecordVideo(_currentVideoId, GetPreviewImage(_firstRate));
                IsRecording = false;
                // Resetting the rate means it has to be measured again from incoming frames before
                // the next StartRecord can succeed.
                _frameRate = 0;
                if (showTip)
                {
                    _uiManager.ShowHintMessage("SaveVideoSuccess");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Stop record error:{0}", ex));
                _uiManager.ShowHintMessage("SaveVideoFail");
            }
        }

        /// <summary>
        /// 添加图像到视频类
        /// </summary>
        /// <param name="width">视频宽度</param>
        /// <param name="height">视频高度</param>
        /// <param name="data">视频数据</param>
        public void AddImage(int width, int height, byte[] data)
        {
            try
            {
                // Frames are recorded only while recording is on and a rate is known; otherwise
                // they feed the rate measurement in the else branch.
                if (IsRecording && _frameRate != 0)
                {
                    if (_stopwatch.IsRunning)
                    {
                        _stopwatch.Stop();
                    }
                    _currentIndex++;
                    if (_currentIndex == 0)
                    {
                        _firstRate = new VideoFrameData(width, height, data, null);
                    }

                    // On every 900th frame, counting from the first (indices 0, 900, 1800 and so
                    // on), free space is checked again, and recording stops without the success
                    // hint if it has fallen below the minimum.
                    if (_currentIndex % (15 * 60) == 0)
                    {
                        if (GetHardDiskFreeSpace(_folder) < MinFreeSpace)
                        {
                            _uiManager.ShowHintMessage("DiskFreeSpaceInsufficient");
                            StopRecord(false);
                            return;
                        }
                    }
                    _videoRecorder.AddImage(data, width, height);
                }
                else
                {
                    // Frames are counted until at least 1000 ms have passed, and that count
                    // becomes the rate. For example, 30 frames arriving before the mark set
                    // _frameRate to 30, and counting then starts again.
                    if (!_stopwatch.IsRunning) { _stopwatch.Start(); }
                    if (_stopwatch.ElapsedMilliseconds >= 1000)
                    {
                        _frameRate = _count;
                        _count = 0;
                        _stopwatch.Restart();
                    }
                    _count++;
                }
            }
            catch (InvalidOperationException ex)
            {
                // An InvalidOperationException with this exact message stops the recording without
                // the success hint; any other exception is only logged.
                if (ex.Message == "NotSupportChangeResolution")
                {
                    _uiManager.ShowHintMessage("NotSupportChangeResolution");
                    StopRecord(false);
                }
                Logger.WriteLineError(string.Format("AddImage error:{0}", ex));
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("AddImage error:{0}", ex));
            }
        }

        /// <summary>
        /// Builds the preview from the first recorded frame. Its raw bytes are copied straight into
        /// a 32bpp ARGB bitmap, so the data has to be in that layout and no longer than width ×
        /// height × 4 bytes (1280 × 720 gives 3,686,400). The bitmap is saved as
        /// &lt;videoId&gt;.bmp in the Videos folder and also returned as BMP bytes. With no frame,
        /// nothing is written and an empty array comes back.
        /// </summary>
        private byte[] GetPreviewImage(VideoFrameData image)
        {
            if (image != null)
            {
                using (Bitmap bitmap = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                {
                    System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    Marshal.Copy(image.Data, 0, bitmapData.Scan0, image.Data.Length);
                    bitmap.UnlockBits(bitmapData);

                    string recordId = _remoteDiagnosisManager.CurrentConsultationRecordId;
                    string folder = Path.Combine(_folder, recordId, "Videos");
                    string storagePath = Path.Combine(folder, _currentVideoId + ".bmp");
                    bitmap.Save(storagePath);
                    return ConvertFromBitmap(bitmap);
                }
            }
            return new byte[0];

        }

        private byte[] ConvertFromBitmap(Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                //获取图片的byte数组
                return stream.ToArray();
            }
        }

        /// <summary>
        /// 保存当前视频图像
        /// </summary>
        /// <param name="width">图像宽度</param>
        /// <param name="height">图像高度</param>
        /// <param name="data">图像数据</param>
        public void SaveCurrentImage(int width, int height, byte[] data)
        {
            // The disk check runs on the caller's thread; only the save itself runs in the
            // background, and that task reports success or failure through a hint message.
            if (GetHardDiskFreeSpace(_folder) < MinFreeSpace)
            {
                _uiManager.ShowHintMessage("DiskFreeSpaceInsufficient");
                return;
            }
            //后台任务保存图像
            Task.Run(() =>
            {
                // The lock makes the count-and-probe naming below and the file write one unit, so
                // two quick snapshots cannot pick the same name.
                lock (_imageSaveLock)
                try
                {
                    string recordId = _remoteDiagnosisManager.CurrentConsultationRecordId;
                    string folder = Path.Combine(_folder, recordId, "Images");
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    string[] imgPaths = Directory.GetFiles(folder);
                    // The sequence number starts at the file count plus one and moves past any
                    // name already taken; it goes by files of any date, so numbering does not restart each day.
                    var imageId = (imgPaths.Length + 1);
                    // The name is the date prefix plus a number of at least two digits: with 3
                    // files already present the first try is <yyyyMMdd>04, and a count of 100
                    // gives <yyyyMMdd>100.
                    string imageIdStr = DateTime.Now.ToString("yyyyMMdd") + imageId.ToString("D2");
                    while (File.Exists(Path.Combine(folder, imageIdStr + ".bmp")))
                    {
                        imageId++;
                        imageIdStr = DateTime.Now.ToString("yyyyMMdd") + imageId.ToString("D2");
                    }
                    string storageName = imageIdStr + ".bmp";
                    string storagePath = Path.Combine(folder, storageName);

                    Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    // The same layout rule as GetPreviewImage applies here: the data must be 32bpp
                    // ARGB at width × height.
                    Marshal.Copy(data, 0, bitmapData.Scan0, data.Length);
                    bitmap.UnlockBits(bitmapData);
                    bitmap.Save(storagePath);
                    _remoteDiagnosisManager.AddConsultationRecordImage(imageIdStr, ConvertFromBitmap(bitmap));
                    _uiManager.ShowHintMessage("SaveImageSuccess");
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("Save Current image error:{0}", ex));
                    _uiManager.ShowHintMessage("SaveImageFail");
                }
            });
        }

        /// <summary>
        /// Loads an image file and returns it re-encoded as BMP bytes; ConsultationRecordStorage
        /// uses it to read the video preview files.
        /// </summary>
        public byte[] GetFirstRate(string path)
        {
            using (Bitmap bitmap = new Bitmap(path))
            {
                return ConvertFromBitmap(bitmap);
            }
        }

        /// <summary>
        /// 获取磁盘剩余空间
        /// </summary>
        /// <param name="path">存储文件路径</param>
        /// <returns></returns>
        public long GetHardDiskFreeSpace(string path)
        {
            long result = 0;
            // Matches the path's root, such as C:\, against drive names and returns free space in
            // whole megabytes, so 5,368,709,120 free bytes give 5120. A root that matches no
            // drive, such as the empty root of a relative path, returns 0 and so fails every
            // minimum-space check.
            string strHardDiskName = Path.GetPathRoot(path);
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                if (drive.Name == strHardDiskName)
                {
                    result = drive.TotalFreeSpace / (1024 * 1024);
                    break;
                }
            }
            return result;
        }

        #endregion
    }
}
