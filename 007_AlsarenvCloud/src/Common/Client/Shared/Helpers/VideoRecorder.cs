/*
 * Records frames into a single video file. The file starts with a header holding a marker string,
 * the frame rate, the scaled width and height and a frame count, followed by one encoded image per
 * frame written with WriteBytes. AddImage queues raw 32-bit pixel frames into a queue of three. A
 * background task converts each frame to a bitmap, scales it by 0.7, encodes it as PNG and appends
 * it. Dispose stops intake and waits for the task to drain the queue, then goes back and
 * overwrites the frame count, which is written as zero at construction.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Measure;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Helpers
{
    /// <summary>
    /// 视频录像功能类
    /// </summary>
    public class VideoRecorder
    {
        private Stream _stream;
        private AlsarenStreamWriter _writer;
        private const string Header = "FENRITOR Video";
        private bool _isDisposed;
        private Bitmap _srcBitmap;
        private Bitmap _compressBitmap;
        private ImageCodecInfo _codecInfo;
        private int _imageWidth;
        private int _imageHeight;
        private CancellationTokenSource _tokenSource;
        private Task _saveTask;
        private int _imageCount = 0;
        private object _locker = new object();
        private long _imageCountPosition = 0;
        /// <summary>
        /// Every frame is shrunk to 70% in each dimension, so a 1024×768 source is stored as
        /// 716×537 after truncation.
        /// </summary>
        private float _scaleRate = 0.7f;

        /// <summary>
        /// Capacity 3 bounds how many raw frames wait in memory at once.
        /// </summary>
        private BlockingCollection<VideoFrameData> _collection = new BlockingCollection<VideoFrameData>(3);

        /// <summary>
        /// 录像器初始化
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="width">图像宽</param>
        /// <param name="height">图像长</param>
        /// <param name="frameRate">帧数 / 秒</param>
        public VideoRecorder(string filePath, int width, int height, int frameRate)
        {
            _imageWidth = (int)(width * _scaleRate);
            _imageHeight = (int)(height * _scaleRate);
            var imageEncoders = ImageCodecInfo.GetImageEncoders();
            _codecInfo = imageEncoders.FirstOrDefault(t => t.FormatID == ImageFormat.Png.Guid);
            _stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            _writer = new AlsarenStreamWriter(_stream);
            _writer.WriteString(Header);
            _writer.WriteInt(frameRate);
            _writer.WriteInt(_imageWidth);
            _writer.WriteInt(_imageHeight);
            // The offset of the count is remembered so Dispose can rewrite it once the real number
            // of frames is known.
            _imageCountPosition = _stream.Position;
            _writer.WriteInt(_imageCount);
            StartSaveImageThread();
        }

        /// <summary>
        /// 开启图像保存线程
        /// </summary>
        private void StartSaveImageThread()
        {
            if(_tokenSource != null && _tokenSource.IsCancellationRequested)
                _tokenSource.Dispose();
            _tokenSource = new CancellationTokenSource();
            _saveTask = Task.Run(() =>
            {
                while (!_tokenSource.IsCancellationRequested)
                {
                    // TryTake blocks until a frame arrives and returns false once adding is
                    // complete and the queue is empty.
                    VideoFrameData data;
                    if (!_collection.TryTake(out data, Timeout.Infinite)) break;
                    try
                    {
                        var bitmap = ConvertToBitmap(data.Data,data.Width,data.Height);
                        // ConvertToBitmap reuses one bitmap, so each frame is compressed before
                        // the next one is converted.
                        byte[] srcData = Compress(bitmap);
                        // Dispose waits for this task to finish before writing the count.
                        _writer.WriteBytes(srcData);
                        // Only this task changes the count, and Dispose reads it after Wait
                        // returns.
                        _imageCount++;
                    }
                    catch (Exception ex)
                    {
                        // A failed frame is traced and left out of both the file and the count, so
                        // the header matches the stored frames.
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                    }
                    Thread.Sleep(1);

                }
            },_tokenSource.Token);
        }
        
        /// <summary>
        /// 添加每帧图像
        /// </summary>
        /// <param name="data"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void AddImage(byte[] data, int width, int height)
        {
            lock(_locker)
            {
                if(_isDisposed) return;
                // TryAdd without a timeout returns false at once when three frames are waiting, so
                // the frame is dropped; the lock and the disposed check keep frames from being
                // added after CompleteAdding.
                _collection.TryAdd(new VideoFrameData(width,height,data,null));
            }

        }
        #region IDisposable members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            lock (_locker)
            {
                if (!_isDisposed)
                {
                    _collection.CompleteAdding();
                    // Waiting before seeking back keeps the task from appending a frame at the
                    // header position.
                    _saveTask?.Wait();
                    _stream.Flush();
                    // Seeking to the saved offset overwrites the placeholder count in place; the
                    // stream is then closed, so the recorder cannot be reused.
                    _stream.Position = _imageCountPosition;
                    _writer.WriteInt(_imageCount);
                    _stream.Dispose();
                    _stream = null;
                    _srcBitmap?.Dispose();
                    _srcBitmap = null;
                    _compressBitmap?.Dispose();
                    _compressBitmap = null;
                    _isDisposed = true;
                }
            }
        }
        #endregion

        #region 图像压缩处理

        /// <summary>
        /// 压缩图像
        /// </summary>
        /// <param name="srcImg"></param>
        /// <returns></returns>
        private byte[] Compress(Bitmap srcImg)
        {
            if (_compressBitmap != null && (_compressBitmap.Width != _imageWidth || _compressBitmap.Height != _imageHeight))
            {
                _compressBitmap.Dispose();
                _compressBitmap = null;
                throw new InvalidOperationException("NotSupportChangeResolution");

            }

            if (_compressBitmap == null)
            {
                // One output bitmap at the scaled size is created once and reused for every frame.
                _compressBitmap = new Bitmap(_imageWidth, _imageHeight);
            }
            using (var g = Graphics.FromImage(_compressBitmap))
            {
                Rectangle r = new Rectangle(0, 0, _imageWidth, _imageHeight);
                // Clearing to black means transparent source pixels come out black rather than
                // keeping the previous frame's pixels.
                g.Clear(Color.Black);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // The whole source is drawn into the fixed target rectangle with bicubic
                // interpolation, whatever the source size.
                g.DrawImage(srcImg, r, 0, 0, srcImg.Width, srcImg.Height, GraphicsUnit.Pixel);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (var ep = new EncoderParameters(1))
                    {
                        ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (byte)80);//压缩比：0 - 100);
                        _compressBitmap.Save(ms, _codecInfo, ep);
                        return ms.ToArray();
                    }
                }

            }
        }
        #endregion

        #region 字节转化成Bitmap(参考物理需求 B超图像大小有可能变化 所以此功能支持宽高变化)

        /// <summary>
        /// 字节转化成图像
        /// </summary>
        /// <param name="data"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private Bitmap ConvertToBitmap(byte[] data, int width, int height)
        {
            // A size change throws once and drops that frame. The cached bitmap is cleared, so the
            // next frame allocates one at its new size, and Compress still scales it to the size
            // fixed in the header.
            if (_srcBitmap != null && (_srcBitmap.Width != width || _srcBitmap.Height != height))
            {

                _srcBitmap.Dispose();
                _srcBitmap = null;
                throw new InvalidOperationException("NotSupportChangeResolution");
            }

            if (_srcBitmap == null)
            {
                _srcBitmap = new Bitmap(width, height);
            }

            var bitmapData = _srcBitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite,
                    PixelFormat.Format32bppArgb);
            // data must hold no more than width × height × 4 bytes, one 32-bit ARGB pixel per
            // position; for example a 640×480 frame is 1,228,800 bytes.
            Marshal.Copy(data, 0, bitmapData.Scan0, data.Length);
            _srcBitmap.UnlockBits(bitmapData);
            // The returned bitmap is the shared cached instance, valid only until the next
            // conversion.
            return _srcBitmap;
        }
        #endregion
    }
}
