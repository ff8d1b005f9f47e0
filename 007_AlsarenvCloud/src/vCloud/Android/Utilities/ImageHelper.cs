/*
 * Android image utilities: saving image bytes into a DCIM subfolder and registering them with the
 * media scanner, reading gallery files, building thumbnails and compressed copies, and splitting
 * raw live-video frame buffers into terminal and camera pixel regions. Thumbnails and compression
 * use a two-pass decode: a bounds-only pass reads the size, then a power-of-two subsampled decode
 * keeps memory low. The frame-splitting path keeps its strides and output arrays in static fields
 * that InitBytes and CropImageData recompute only when dimensions change. As a result, all
 * instances share those arrays, and each call returns buffers that the next call overwrites.
 * Pixels are taken as 4 bytes each, so every byte width is the pixel width times 4.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Provider;
using Java.Nio;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Protocol;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;
using Environment = Android.OS.Environment;
using Path = System.IO.Path;
using Permission = Android.Manifest.Permission;

namespace vCloud.Android.Utilities
{
    internal class ImageHelper : IImageHelper
    {
        /// <summary>
        /// Number of bytes copied per camera row when an RTC frame is wider than 1920 pixels.
        /// </summary>
        const int FixedWidth = 7680;

        #region private fields

        /// <summary>
        /// _widthPix is the byte length of one source frame row (imageWidth * 4). _imagePix is the
        /// byte offset where the rows below the terminal region begin (terminalHeight * _widthPix).
        /// </summary>
        private static int _widthPix;
        private static int _imagePix;

        /// <summary>
        /// Byte widths of one terminal row and one camera row, and the byte size of the whole
        /// camera region.
        /// </summary>
        private static int _terminalPixWidth;
        private static int _cameraPixWidth;
        private static int _cameraImagePix;

        /// <summary>
        /// Dimensions from the previous call. InitBytes compares against them so that strides and
        /// buffers are rebuilt only on change. All of them start at 0.
        /// </summary>
        private static int _lastTerminalWidth;
        private static int _lastTerminalHeight;
        private static int _lastCameraWidth;
        private static int _lastCameraHeight;
        private static int _lastImageWidth;
        private static int _lastImageHeight;

        /// <summary>
        /// Reused output buffers that are wrapped in LiveBitmaps; their content is replaced on the
        /// next split.
        /// </summary>
        private static byte[] _terminalBytes;
        private static byte[] _cameraBytes;
        #endregion


        /// <summary>
        /// _platformManager is resolved lazily on the first StoreImageToLocal call and reused
        /// afterwards.
        /// </summary>
        private Context _context;
        private IPlatformManager _platformManager;

        public ImageHelper(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Steps, in order: request permission if needed, reject empty input, make sure the target
        /// folder exists, write the bytes under a timestamped name, then trigger a media scan.
        /// Returns true only when all of these complete; any exception is logged and gives false.
        /// </summary>
        public bool StoreImageToLocal(byte[] image, string path = "")
        {
            try
            {
                if (_platformManager == null)
                {
                    _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                }

                if (_platformManager.PermissionsHelper.RequestPermissionsReadPhoto != null && !_platformManager.PermissionsHelper.HasPermission(Permission.WriteExternalStorage))
                {
                    // The request runs on a worker thread while this thread waits. The event is
                    // set only when permission is granted, so a denial or a slow request makes the
                    // wait run its full 6000 ms. Execution continues either way, and a write
                    // without permission throws into the catch below.
                    ManualResetEvent obj = new ManualResetEvent(false);
                    Task.Run(() =>
                    {
                        bool requestResult = _platformManager.PermissionsHelper.RequestPermissionsReadPhoto().GetAwaiter().GetResult();
                        if (requestResult)
                        {
                            obj.Set();
                        }
                        Logger.WriteLineInfo($"RequestPermissionsReadPhoto result:{requestResult}");
                    });
                    obj.WaitOne(6000);
                }

                // Null or empty input returns false before any file is touched, but only after the
                // permission request above.
                if (image == null || !image.Any())
                {
                    return false;
                }

                var appName = _context.GetString(Resource.String.app_name);
                //只保存到/storage/emulated/0/DCIM/FENRITOR目录，防止影响到视频播放内容
                string directory = Path.Combine(AppManager.DirectoryDcimFolder, "FENRITOR");

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                var current = DateTime.Now;
                // The name is the app name, the timestamp to the second, then the millisecond with
                // no padding. A save at 5 ms past a second ends in "…ss5.jpg", and one at 50 ms
                // ends in "…ss50.jpg". The extension is .jpg whatever the bytes contain.
                var fileName = appName + "_" + current.ToString("yyyyMMddHHmmss") + (current.Millisecond.ToString() + ".jpg");
                var path2 = Path.Combine(directory, fileName);
                // FileMode.Create truncates any existing file with the same name.
                using (FileStream fS = new FileStream(path2, FileMode.Create, FileAccess.Write, FileShare.Write))
                {
                    fS.Write(image, 0, image.Length);
                }

                // Registers the new file with the media store so the gallery can list it; no MIME
                // types or callback are passed.
                MediaScannerConnection.ScanFile(_context, new[] { path2 }, null, null);

                return true;
            }
            catch (Exception e)
            {
                Logger.WriteLineInfo($"Store Image To Local Error:{e}");
            }

            return false;
        }

        /// <summary>
        /// Uses the same permission pattern as GalleryImageHelper: it calls itself again after a
        /// granted request, and a denial falls through. A missing file gives an empty array, not
        /// null.
        /// </summary>
        public byte[] LoadGalleryImage(string imagePath)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            if (platformManager.PermissionsHelper.RequestPermissionsReadPhoto != null && !platformManager.PermissionsHelper.HasPermission(Permission.WriteExternalStorage))
            {
                bool result = platformManager.PermissionsHelper.RequestPermissionsReadPhoto().GetAwaiter().GetResult();
                if (result)
                {
                    return LoadGalleryImage(imagePath);
                }
            }
            if (File.Exists(imagePath))
            {
                using (FileStream fileStream = new FileStream(imagePath, FileMode.Open, FileAccess.Read))
                {
                    byte[] bytes = new byte[fileStream.Length];
                    // The whole file is read in a single Read call sized by the stream length cast
                    // to int.
                    fileStream.Read(bytes, 0, (int) fileStream.Length);
                    return bytes;
                }
            }
            return new byte[0];
        }

        /// <summary>
        /// Takes the thumbnail bytes from CreateImageThumbnail, decodes them again, and re-encodes
        /// them as PNG. Because PNG is lossless, the quality value of 50 does not change the
        /// output. Any failure is logged and gives an empty array.
        /// </summary>
        public byte[] CreateTerminalImageThumbnail(string imagePath, int width, int height, bool keepAspectRatio)
        {
            if (!File.Exists(imagePath)) { return new byte[0]; }

            try
            {
                var data = CreateImageThumbnail(imagePath, width, height, keepAspectRatio);
                var bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);

                using (MemoryStream fs = new MemoryStream())
                {
                    bitmap.Compress(Bitmap.CompressFormat.Png, 50, fs);
                    return fs.ToArray();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ExtractThumbnail failed, ex:{e}.");
                return new byte[0];
            }
        }

        /// <summary>
        /// Decodes the file subsampled for the requested box, then lets
        /// ThumbnailUtils.ExtractThumbnail produce a bitmap of exactly the target size,
        /// centre-cropping when the aspect ratios differ. RecycleInput frees the intermediate
        /// decoded bitmap.
        /// </summary>
        public byte[] CreateImageThumbnail(string imagePath, int width, int height, bool keepAspectRatio)
        {
            if (!File.Exists(imagePath)) { return new byte[0]; }

            try
            {
                var options = GetBitmapOptionsOfImage(imagePath);
                // The bounds-only options are reused with a sample size, and InJustDecodeBounds is
                // turned off so the second decode loads pixels.
                options.InSampleSize = CalculateInSampleSize(options, width, height);
                options.InJustDecodeBounds = false;

                var imageBitmap = BitmapFactory.DecodeFile(imagePath, options);
                Bitmap thumbnail;
                if (keepAspectRatio)
                {
                    // With keepAspectRatio, the target is first shrunk to the decoded bitmap's
                    // proportions, so the crop removes nothing. For example, a 1000x500 bitmap
                    // with a 300x300 target gives ratio min(0.3, 0.6) = 0.3 and a 300x150
                    // thumbnail.
                    var originalSize = new ImageSize(imageBitmap.Width, imageBitmap.Height);
                    var targetMaxSize = new ImageSize(width, height);
                    var resultSize = GetFitImageSize(originalSize, targetMaxSize);

                    thumbnail = ThumbnailUtils.ExtractThumbnail(imageBitmap, resultSize.Width, resultSize.Height, ThumnailExtractOptions.RecycleInput);
                }
                else
                {
                    thumbnail = ThumbnailUtils.ExtractThumbnail(imageBitmap, width, height, ThumnailExtractOptions.RecycleInput);
                }

                return thumbnail == null ? new byte[0] : ConvertBitmapToBytes(thumbnail);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ExtractThumbnail failed, ex:{e}.");
                return new byte[0];
            }
        }


        /// <summary>
        /// Bitmap转Byte[]
        /// </summary>
        /// <returns>byte[]</returns>
        public static byte[] ConvertBitmapToBytes(Bitmap bitmap)
        {
            // Always encodes as PNG at quality 100, whatever the source format was.
            MemoryStream b = new MemoryStream();
            bitmap.Compress(Bitmap.CompressFormat.Png, 100, b);
            return b.ToArray();
        }

        /// <summary>
        /// Writes the thumbnail bytes to previewImagePath. If the thumbnail failed and returned an
        /// empty array, the file is still created, with zero bytes.
        /// </summary>
        public void CreateImageThumbnail(string imagePath, string previewImagePath, int width, int height, bool keepAspectRatio)
        {
            var data = CreateImageThumbnail(imagePath, width, height, keepAspectRatio);

            using (var fileStream = File.Create(previewImagePath))
            {
                fileStream.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// If no compress is required, please invoke 'CreateImageThumbnail' since the 'maxWidth' and 'maxHeight' are Int.MaxValue
        ///  the 'quality' should be in [0, 100]
        /// </summary>
        public byte[] CompressImage(string imagePath, int quality, int maxWidth, int maxHeight, bool isAlbum = false)
        {
            // Unlike the thumbnail methods, every failure here returns null rather than an empty
            // array.
            if (!File.Exists(imagePath)) { return null; }

            // Quality is accepted from 0 to 100 inclusive.
            if (quality < 0 || quality > 100)
            {
                Logger.WriteLineError($"Image quality {quality} is out of range (0,100).");
                return null;
            }

            try
            {
                var options = GetBitmapOptionsOfImage(imagePath);

                var originalSize = new ImageSize(options.OutWidth, options.OutHeight);
                var targetMaxSize = new ImageSize(maxWidth, maxHeight);
                // The fit size only steers subsampling, so the output is the power-of-two
                // reduction that stays above it. A 4000x3000 photo with a 1000x1000 maximum gives
                // a fit of 1000x750, sample size 2, and an encoded bitmap of 2000x1500.
                var resultSize = GetFitImageSize(originalSize, targetMaxSize);

                var bmp = LoadScaledDownBitmap(imagePath, options, resultSize.Width, resultSize.Height);

                using (MemoryStream fs = new MemoryStream())
                {
                    // A JPEG source is re-encoded as JPEG at the given quality; every other source
                    // format becomes PNG.
                    bmp.Compress(GetCompressFormat(options.OutMimeType), quality, fs);
                    return fs.ToArray();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Resize and compress image failed, ex:{e}.");
            }

            return null;
        }

        /// <summary>
        /// InJustDecodeBounds fills OutWidth, OutHeight and OutMimeType without allocating pixels;
        /// the caller then reuses the same options object for the real decode.
        /// </summary>
        private static BitmapFactory.Options GetBitmapOptionsOfImage(string imagePath)
        {
            var options = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(imagePath, options);
            return options;
        }

        private static ImageSize GetFitImageSize(ImageSize original, ImageSize targetMaxSize)
        {
            // Taking the smaller of the two ratios makes both sides fit. For example, 1000x500
            // into 300x300 gives ratio 0.3 and a result of 300x150. A ratio of exactly 1 falls
            // through and returns the same size, and the int casts truncate fractions.
            double ratio = Math.Min(targetMaxSize.Width / (double)original.Width, targetMaxSize.Height / (double)original.Height);

            //如果原始图片比较小，则直接返回
            if (ratio > 1) { return original; }

            double resultW = ratio * original.Width;
            double resultH = ratio * original.Height;
            return new ImageSize((int)resultW, (int)resultH);
        }

        private static Bitmap.CompressFormat GetCompressFormat(string mineType)
        {
            // Only the exact string "image/jpeg" maps to JPEG; any other value, including null,
            // maps to PNG.
            return mineType == "image/jpeg" ? Bitmap.CompressFormat.Jpeg : Bitmap.CompressFormat.Png;
        }

        /// <summary>
        /// Example: a 4000x3000 image requested at 500x500 has halves of 2000x1500. The loop goes
        /// 1→2 (1500 &gt; 500, 2000 &gt; 500), then 2→4 (750 &gt; 500, 1000 &gt; 500), then stops
        /// at 4 because 1500/4 = 375. The decode is therefore 1000x750.
        /// </summary>
        private static int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            // Raw height and width of image
            float height = options.OutHeight;
            float width = options.OutWidth;
            double inSampleSize = 1D;

            // An image that already fits the request on both sides gets 1, which means a full-size
            // decode.
            if (height > reqHeight || width > reqWidth)
            {
                int halfHeight = (int)(height / 2);
                int halfWidth = (int)(width / 2);

                // Calculate the largest inSampleSize value that is a power of 2 and keeps both
                // height and width larger than the requested height and width.
                while (halfHeight / inSampleSize > reqHeight
                       && halfWidth / inSampleSize > reqWidth)
                {
                    inSampleSize *= 2;
                }
            }

            return (int)inSampleSize;
        }

        private static Bitmap LoadScaledDownBitmap(string imagePath, BitmapFactory.Options options, int requestWidth, int requestHeight)
        {
            // The caller's options object is changed here, not copied.
            options.InSampleSize = CalculateInSampleSize(options, requestWidth, requestHeight);
            options.InJustDecodeBounds = false;
            return BitmapFactory.DecodeFile(imagePath, options);
        }

        public void Dispose()
        {
        }

        public void SplitImageData(ref LiveDataBytes liveDataBytes, VideoFrameData e, int terminalWidth,
            int terminalHeight, int cameraWidth, int cameraHeight, bool needCameraData = true)
        {
        }

        /// <summary>
        /// Chooses the frame layout by protocol: RTMP frames hold terminal and camera pixels side
        /// by side in each row, and other protocols stack the camera region below the terminal
        /// rows. Only ByteBuffer image data is handled; any other type, a null frame, or an
        /// exception gives null. The returned LiveBitmaps wraps the shared static arrays.
        /// </summary>
        public LiveBitmaps SplitImageBitmap(VideoFrameData e, int terminalWidth,
            int terminalHeight, int cameraWidth, int cameraHeight, bool needCameraData = true, LiveProtocol protocol = LiveProtocol.Rtmp)
        {
            try
            {
                if (e == null || e.ImageData == null) { return null; }
                var data = e.ImageData as ByteBuffer;
                if (data != null)
                {
                    return protocol == LiveProtocol.Rtmp
                        ? SplitRtmpData(data, e.Width, e.Height, terminalWidth,
                            terminalHeight, cameraWidth, cameraHeight, needCameraData)
                        : SplitRtcData(data, e.Width, terminalWidth, terminalHeight, cameraWidth, cameraHeight,
                            needCameraData);
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError(
                    $"SplitImageBitmap terminal:{terminalWidth},{terminalHeight};terminal:{cameraWidth},{cameraHeight}; needCameraData:{needCameraData} ex:{exception}");
            }

            return null;
        }

        /// <summary>
        /// Each source row is copied in parallel, and each row writes a disjoint slice of the
        /// output arrays. For example, with a 1920-pixel-wide frame and a 1280-pixel terminal, row
        /// r has its terminal bytes at r*7680 and its camera bytes at r*7680+5120.
        /// </summary>
        private static LiveBitmaps SplitRtmpData(ByteBuffer byteBuffer, int imageWidth, int imageHeigth,
                                              int terminalWidth, int terminalHeight, int cameraWidth,
                                              int cameraHeight, bool needCameraData)
        {
            InitBytes(imageWidth, imageHeigth, terminalWidth, terminalHeight, cameraWidth, cameraHeight, false);

            // Marshal.Copy reads directly from the buffer's native memory at this address.
            var bufferIndex = byteBuffer.GetDirectBufferAddress();
            Parallel.For(0, imageHeigth, (row) =>
            {
                if (row < terminalHeight)
                {
                    System.Runtime.InteropServices.Marshal.Copy((bufferIndex + (row * _widthPix)),
                        _terminalBytes,
                        (row * _terminalPixWidth),
                        _terminalPixWidth);
                }

                // Only rows inside the camera height are copied. When needCameraData is false,
                // _cameraBytes keeps whatever an earlier call left in it.
                if (needCameraData && row < cameraHeight)
                {
                    System.Runtime.InteropServices.Marshal.Copy((bufferIndex + (row * _widthPix) + _terminalPixWidth),
                        _cameraBytes,
                        (row * _cameraPixWidth),
                        _cameraPixWidth);
                }
            });

            return new LiveBitmaps(_terminalBytes, _cameraBytes);
        }
        

        /// <summary>
        /// The terminal occupies the first terminalHeight rows, and the camera data follows them.
        /// Height 0 is passed to InitBytes, so for this path the image-size check reacts only to
        /// width changes.
        /// </summary>
        private static LiveBitmaps SplitRtcData(ByteBuffer byteBuffer, int imageWidth, int terminalWidth,
            int terminalHeight, int cameraWidth, int cameraHeight, bool needCameraData)
        {
            InitBytes(imageWidth, 0, terminalWidth, terminalHeight, cameraWidth, cameraHeight, true);

            var bufferIndex = byteBuffer.GetDirectBufferAddress();
            Parallel.For(0, terminalHeight, (row) =>
            {
                System.Runtime.InteropServices.Marshal.Copy((bufferIndex + (row * _widthPix)), _terminalBytes,
                    (row * _terminalPixWidth), _terminalPixWidth);
            });

            if (needCameraData)
            {
                // Frames wider than 1920 pixels have their camera data copied as 160 rows of
                // FixedWidth bytes, read at the frame's row stride from _imagePix onward. Narrower
                // frames have it copied as one contiguous block.
                if (imageWidth > 1920)
                {
                    Parallel.For(0, 160, (row) =>
                    {
                        System.Runtime.InteropServices.Marshal.Copy((bufferIndex + _imagePix + (row * _widthPix)),
                            _cameraBytes,
                            (row * FixedWidth),
                            FixedWidth);
                    });
                }
                else
                {
                    // The offset imageWidth*terminalHeight*4 is the start of the first row below
                    // the terminal. For example, width 1200 and terminal height 800 give 3,840,000
                    // bytes, and _cameraImagePix bytes are copied from there.
                    System.Runtime.InteropServices.Marshal.Copy(bufferIndex + (imageWidth * terminalHeight * 4), _cameraBytes, 0, _cameraImagePix);
                }
            }

            return new LiveBitmaps(_terminalBytes, _cameraBytes);
        }

        /// <summary>
        /// Each of the three groups is recomputed only when its own inputs change, so a stream with
        /// steady dimensions reuses the same arrays. Because the last-seen values start at 0, a
        /// first call with zero terminal or camera dimensions allocates nothing and leaves that
        /// buffer null.
        /// </summary>
        private static void InitBytes(int imageWidth, int imageHeight, int terminalWidth, int terminalHeight, int cameraWidth,
            int cameraHeight, bool isRTC)
        {
            //图像的宽设置不知为何是8192比实际的1200*4要大，不足的地方是空的数据。
            //所以宽度不能直接设置成8192，需要重头计算。
            if (_lastImageWidth != imageWidth || _lastImageHeight != imageHeight)
            {
                // _imagePix depends on both the row stride and the terminal height, so it is set
                // here and again in the terminal block.
                _lastImageWidth = imageWidth;
                _lastImageHeight = imageHeight;
                _widthPix = imageWidth * 4;
                _imagePix = terminalHeight * _widthPix;
            }

            if (_lastTerminalWidth != terminalWidth || _lastTerminalHeight != terminalHeight)
            {
                _lastTerminalWidth = terminalWidth;
                _lastTerminalHeight = terminalHeight;
                _imagePix = terminalHeight * _widthPix;
                _terminalPixWidth = terminalWidth * 4;
                _terminalBytes = new byte[terminalWidth * terminalHeight * 4];
            }

            if (_lastCameraWidth != cameraWidth || _lastCameraHeight != cameraHeight)
            {
                _lastCameraWidth = cameraWidth;
                _lastCameraHeight = cameraHeight;
                _cameraPixWidth = cameraWidth * 4;
                _cameraImagePix = cameraWidth * cameraHeight * 4;
                _cameraBytes = new byte[_cameraImagePix];
            }
        }

        public void DisposeImageData(object data) { }

        /// <summary>
        /// Crops in place: e's size and data are swapped for the shared terminal buffer, so the
        /// next call overwrites them. Like InitBytes, this also updates _terminalPixWidth and
        /// _imagePix.
        /// </summary>
        public void CropImageData(VideoFrameData e, int terminalWidth, int terminalHeight)
        {
            // A null frame or non-ByteBuffer data does nothing. The source stride is taken from
            // e.Width instead of _widthPix, so the crop does not depend on InitBytes having seen
            // this frame size. Afterwards ImageData is a byte[], so a second crop on the same
            // frame does nothing and SplitImageBitmap on it returns null.
            if (e?.ImageData is ByteBuffer data)
            {
                if (_lastTerminalWidth != terminalWidth || _lastTerminalHeight != terminalHeight)
                {
                    _lastTerminalWidth = terminalWidth;
                    _lastTerminalHeight = terminalHeight;
                    _imagePix = terminalHeight * _widthPix;
                    _terminalPixWidth = terminalWidth * 4;
                    _terminalBytes = new byte[terminalWidth * terminalHeight * 4];
                }
                var bufferIndex = data.GetDirectBufferAddress();
                var terminalPixWidth = terminalWidth * 4;
                // Copies the top-left terminalWidth x terminalHeight region one row per parallel
                // iteration.
                Parallel.For(0, terminalHeight, (row) =>
                {
                    System.Runtime.InteropServices.Marshal.Copy((bufferIndex + (row * e.Width * 4)), _terminalBytes,
                        (row * terminalPixWidth), terminalPixWidth);
                });
                e.Width = terminalWidth;
                e.Height = terminalHeight;
                e.ImageData = _terminalBytes;
            }
        }
    }
}
