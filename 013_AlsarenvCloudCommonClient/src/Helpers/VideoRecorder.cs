/*
 * Records raw pixel frames into a file that VideoPlayer reads: a header string, frame rate, width,
 * height and frame count, then one JPEG per frame written with WriteBytes. AddImage queues frames
 * into a bounded collection. A single background task, started by the constructor, takes each
 * frame, copies it into unmanaged memory, wraps it in a reused bitmap, resizes it and encodes it.
 * Dispose cancels that task, whose finally block writes the real frame count into the header,
 * closes the file and signals the event Dispose waits on.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using SkiaSharp;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Helpers
{
    public class VideoRecorder
    {
        private Stream _stream;
        private AlsarenStreamWriter _writer;
        private const string Header = "FENRITOR Video";
        private int _imageCount;
        /// <summary>
        /// Offset of the frame-count field; the constructor writes 0 there and Release overwrites
        /// it.
        /// </summary>
        private long _imageCountPosition;
        private bool _isDisposed;
        private SKBitmap _srcBitmap;
        private SKBitmap _compressBitmap;
        private int _imageWidth;
        private int _imageHeight;
        CancellationTokenSource _tokenSource;

        // Don't set this value more lower, or it will wastes a lot of time.
        // When scaleRate equals 0.5, compress image need 130 max
        private float _scaleRate = 1f;

        private ManualResetEvent _manualResetEvent = new ManualResetEvent(false);

        /// <summary>
        /// Holds at most 3 frames. AddImage uses TryAdd, which returns false at once when the
        /// collection is full, so extra frames are dropped rather than blocking the caller.
        /// </summary>
        private BlockingCollection<VideoFrameData> _collection = new BlockingCollection<VideoFrameData>(3);

        public VideoRecorder(string filePath, int width, int height, int frameRate)
        {
            // With _scaleRate at 1 the stored size equals the given size; a rate of 0.5 would turn
            // 1280 × 720 into 640 × 360.
            _imageWidth = (int)(width * _scaleRate);
            _imageHeight = (int)(height * _scaleRate);
            _stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            _writer = new AlsarenStreamWriter(_stream);
            _writer.WriteString(Header);
            _writer.WriteInt(frameRate);
            _writer.WriteInt(_imageWidth);
            _writer.WriteInt(_imageHeight);
            _imageCountPosition = _stream.Position;
            _writer.WriteInt(_imageCount);
            StartSaveImageThread();
        }

        private void StartSaveImageThread()
        {
            // Cancels a running previous save task before starting another.
            if (_tokenSource != null && !_tokenSource.IsCancellationRequested)
            {
                _tokenSource.Cancel();
            }
            _tokenSource = new CancellationTokenSource();
            Task.Run(() =>
            {
                try
                {
                    Logger.WriteLineInfo("StartSaveImageThread");
                    while (!_tokenSource.IsCancellationRequested)
                    {
                        // Blocks until a frame arrives. Cancelling the token throws
                        // OperationCanceledException, which ends the task, so frames still queued
                        // are not written.
                        var data = _collection.Take(_tokenSource.Token);
                        // A frame that fails to convert or compress is logged and dropped; the
                        // following frames are still saved.
                        try
                        {
                            // The pixel buffer is copied to unmanaged memory because
                            // ConvertToBitmap hands the bitmap a pointer to it.
                            var sourcePtr = Marshal.AllocHGlobal(data.Data.Length);
                            Marshal.Copy(data.Data, 0, sourcePtr, data.Data.Length);
                            var srcImg = ConvertToBitmap(sourcePtr, data.Width, data.Height);
                            var destImg = Compress(srcImg);
                            if (destImg.Length != 0)
                            {
                                _writer.WriteBytes(destImg);
                            }
                            data.Dispose();
                            _imageCount++;
                            Marshal.FreeHGlobal(sourcePtr);
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteLineError($"SaveImageThread frame error:{ex}");
                        }
                        System.Threading.Thread.Sleep(10);
                    }
                    Logger.WriteLineInfo("Finish Recorder");
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"SaveImageThread Error:{ex}");
                }
                finally
                {
                    // Runs however the loop ends, so the header count is patched and the file
                    // closed before Dispose stops waiting.
                    Release();
                    _manualResetEvent.Set();
                }
            });
        }

        /// <summary>
        /// AddImage
        /// </summary>
        /// <param name="data">img pixels</param>
        /// <param name="width">img width</param>
        /// <param name="height">img height</param>
        public void AddImage(byte[] data, int width, int height)
        {
            if (_isDisposed)
            {
                return;
            }
            // Width and height must match the first frame's, or the save task drops the frame.
            _collection.TryAdd(new VideoFrameData(width, height, data));
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            if (!_isDisposed)
            {
                Logger.WriteLineInfo("Dispose Recorder");
                _isDisposed = true;
                _tokenSource?.Cancel();
                // Waits up to 10 s for the save task to finish Release; the collection is disposed
                // only after that.
                _manualResetEvent.WaitOne(10000);
                _collection.Dispose();
            }
        }

        private void Release()
        {
            Logger.WriteLineInfo("Release Recorder");
            if (_stream != null)
            {
                _stream.Flush();
                // Seeks back to the count field so the header holds the number of frames counted;
                // for example, 250 after 250 saved frames.
                _stream.Position = _imageCountPosition;
                _writer.WriteInt(_imageCount);
                _stream.Dispose();
                _stream = null;
            }

            if (_srcBitmap != null)
            {
                _srcBitmap.Dispose();
                _srcBitmap = null;
            }

            if (_compressBitmap != null)
            {
                _compressBitmap.Dispose();
                _compressBitmap = null;
            }
        }

        /// <summary>
        /// Frame size may not change during a recording: a different size throws, and the save task
        /// drops that frame.
        /// </summary>
        private byte[] Compress(SKBitmap srcImg)
        {
            if (_compressBitmap != null)
            {
                if (_compressBitmap.Width != _imageWidth || _compressBitmap.Height != _imageHeight)
                {
                    _compressBitmap.Dispose();
                    _compressBitmap = null;
                    throw new InvalidOperationException("NotSupportChangeResolution");
                }
            }
            _compressBitmap?.Dispose();
            // Resized without filtering to the stored size, and each frame replaces the previous
            // resized bitmap.
            _compressBitmap = srcImg.Resize(new SKImageInfo(_imageWidth, _imageHeight), SKFilterQuality.None);
            try
            {
                using (var pixmap = new SKPixmap(new SKImageInfo(_compressBitmap.Width, _compressBitmap.Height, _compressBitmap.ColorType), _compressBitmap.GetPixels()))
                {
                    using (var dataStream = new SKDynamicMemoryWStream())
                    {
                        // Encoded as JPEG at quality 80. An encoding error is logged and yields an
                        // empty array, which the save task does not write.
                        pixmap.Encode(dataStream, SKEncodedImageFormat.Jpeg, 80);
                        return dataStream.CopyToData().ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Compress error:{ex}");
                return new byte[0];
            }
        }

        /// <summary>
        /// One bitmap is reused for every frame, and the first frame fixes its size. SetPixels
        /// points the bitmap at the caller's unmanaged buffer instead of copying it.
        /// </summary>
        private SKBitmap ConvertToBitmap(IntPtr sourcePtr, int width, int height)
        {
            if (_srcBitmap != null)
            {
                if (_srcBitmap.Width != width || _srcBitmap.Height != height)
                {
                    _srcBitmap.Dispose();
                    _srcBitmap = null;
                    throw new InvalidOperationException("NotSupportChangeResolution");
                }
            }

            if (_srcBitmap == null)
            {
                _srcBitmap = new SKBitmap(width, height, false);
            }
            _srcBitmap.SetPixels(sourcePtr);
            return _srcBitmap;
        }
    }
}
