using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display
{
    /// <summary>
    /// The images of one exam data item, read from its stored vid file (Remedical.cs creates
    /// UFileDisplayChannel or AlsarenDisplayChannel). The file of the best quality the exam lists (High, else the first)
    /// is fetched once through DownloadHelper into the cache folder, named by its token, and then opened with
    /// AlsarenImageData; a file already in the cache is opened without downloading. Image requests before the file is
    /// there wait for the download.
    /// </summary>
    public abstract class FileDisplayChannel : IDisplayChannel
    {
        private readonly object _locker = new object();
        private readonly string _cacheFile;
        private readonly string _fileToken;
        private readonly ManualResetEventSlim _ready = new ManualResetEventSlim(false);
        private AlsarenImageData _imageData;
        private Task _download;
        private volatile bool _disposed;

        protected FileDisplayChannel(string cacheFolder, ExamData examData)
        {
            ExamData = examData ?? throw new ArgumentNullException(nameof(examData));
            var file = examData.Files?.FirstOrDefault(f => f.ImageQuality == ImageQuality.High) ?? examData.Files?.FirstOrDefault();
            if (file == null)
            {
                throw new NullReferenceException($"No file for exam data with id {examData.Id}");
            }
            _fileToken = file.FileTokenString;
            if (!Directory.Exists(cacheFolder))
            {
                Directory.CreateDirectory(cacheFolder);
            }
            _cacheFile = Path.Combine(cacheFolder, file.FileToken.FileName);
            if (File.Exists(_cacheFile) && TryOpen())
            {
                return;
            }
            _download = Task.Run(() => Download());
        }

        public event EventHandler<DownloadProgressEventArgs> DownloadProgressChanged;

        public event EventHandler<DownloadImageIndexArgs> ImageAchieved;

        public event EventHandler ImageDownloaded;

        public bool IsConnected => !_disposed;

        public ExamData ExamData { get; }

        public int ImageCount
        {
            get
            {
                WaitReady();
                return _imageData?.ImageCount ?? 0;
            }
        }

        public AlsarenProbe AlsarenProbe
        {
            get
            {
                WaitReady();
                return _imageData?.Probe;
            }
        }

        public byte[] ExtendedData
        {
            get
            {
                WaitReady();
                return _imageData?.ExtendedData;
            }
        }

        public byte[] GetImageData(int index)
        {
            WaitReady();
            lock (_locker)
            {
                if (_imageData == null || index < 0 || index >= _imageData.ImageCount)
                {
                    return null;
                }
                return _imageData.GetImage(index)?.ToBytes();
            }
        }

        public void DownloadImageData(int index, bool force)
        {
            DownloadImageDatas(new[] { index });
        }

        public void DownloadImagesData(string fileToken, string filePath)
        {
            DownloadHelper.GetFile(fileToken, filePath: filePath);
        }

        public void DownloadImageDatas()
        {
            DownloadImageDatas(Enumerable.Range(0, ImageCount));
        }

        public void DownloadImageDatas(IEnumerable<int> indexes)
        {
            Task.Run(() =>
            {
                WaitReady();
                foreach (var index in indexes)
                {
                    if (_disposed || _imageData == null || index < 0 || index >= _imageData.ImageCount)
                    {
                        continue;
                    }
                    ImageAchieved?.Invoke(this, new DownloadImageIndexArgs(index));
                }
                ImageDownloaded?.Invoke(this, EventArgs.Empty);
            });
        }

        private void Download()
        {
            try
            {
                DownloadHelper.GetFile(_fileToken, filePath: _cacheFile,
                    progress: p => DownloadProgressChanged?.Invoke(this, new DownloadProgressEventArgs(p)));
                if (!TryOpen())
                {
                    Logger.WriteLineError($"Display channel: the file of exam data {ExamData.Id} could not be opened");
                    _ready.Set();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Display channel: download of exam data {ExamData.Id} failed: {ex}");
                _ready.Set();
            }
        }

        private bool TryOpen()
        {
            try
            {
                lock (_locker)
                {
                    _imageData = new AlsarenImageData(_cacheFile, OperationMode.Open);
                }
                _ready.Set();
                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteLineWarn($"Display channel: cached file {_cacheFile} unreadable: {ex.Message}");
                try
                {
                    File.Delete(_cacheFile);
                }
                catch (Exception)
                {
                    // It is downloaded again over the unreadable file.
                }
                return false;
            }
        }

        private void WaitReady()
        {
            if (!_disposed)
            {
                _ready.Wait();
            }
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            _ready.Set();
            lock (_locker)
            {
                _imageData?.Dispose();
                _imageData = null;
            }
        }
    }

    /// <summary>
    /// Display channel of an exam stored in object storage (UFile tokens).
    /// </summary>
    public class UFileDisplayChannel : FileDisplayChannel
    {
        public UFileDisplayChannel(string cacheFolder, ExamData examData) : base(cacheFolder, examData)
        {
        }
    }

    /// <summary>
    /// Display channel of an exam kept by the Alsaren storage (FastDFS tokens). The display server's own streaming
    /// protocol (the older DisplayChannel's Display messages) is not ported: the frames come from the stored file,
    /// fetched through DownloadHelper like the UFile channel. The leaf and the display server's TCP creator are kept
    /// for that protocol.
    /// </summary>
    public class AlsarenDisplayChannel : FileDisplayChannel
    {
        public AlsarenDisplayChannel(ClientLeaf clientLeaf, string cacheFolder, ExamData examData, ITcpCreator displayServerTcpCreator)
            : base(cacheFolder, examData)
        {
            ClientLeaf = clientLeaf;
            DisplayServerTcpCreator = displayServerTcpCreator;
        }

        public ClientLeaf ClientLeaf { get; }

        public ITcpCreator DisplayServerTcpCreator { get; }
    }
}
