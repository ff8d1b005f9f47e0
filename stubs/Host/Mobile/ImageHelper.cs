// Stands in for the Android head's ImageHelper (Android.Graphics, media store) and QrCodeImageCreator (ZXing on
// Android bitmaps): images over SkiaSharp, saved under the data folder's DCIM; QR codes through ZXing.Net.
using System;
using System.IO;
using SkiaSharp;
using ZXing;
using ZXing.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Stubs.Host.Mobile
{
    /// <summary>
    /// Decodes image files with SkiaSharp, scales them and re-encodes them as JPEG, and cuts RGBA
    /// live frames into a terminal part from the first row and a camera part from row
    /// terminalHeight down, reading each row at the frame's full width. Encode is shared with the
    /// QR code class, which paints each matrix cell as a black or white pixel and returns the PNG
    /// in a memory stream.
    /// </summary>
    public class ImageHelper : IImageHelper
    {
        public bool StoreImageToLocal(byte[] image, string path = "")
        {
            if (image == null || image.Length == 0)
            {
                return false;
            }

            var directory = Path.Combine(AppManager.DirectoryDcimFolder, "FENRITOR");
            Directory.CreateDirectory(directory);
            File.WriteAllBytes(Path.Combine(directory, $"vCloud_{DateTime.Now:yyyyMMddHHmmssfff}.jpg"), image);
            return true;
        }

        public byte[] LoadGalleryImage(string imagePath)
        {
            return File.Exists(imagePath) ? File.ReadAllBytes(imagePath) : new byte[0];
        }

        public byte[] CreateImageThumbnail(string imagePath, int width, int height, bool keepAspectRatio)
        {
            using (var bitmap = SKBitmap.Decode(imagePath))
            {
                if (bitmap == null)
                {
                    return new byte[0];
                }

                return Encode(Resize(bitmap, width, height, keepAspectRatio), SKEncodedImageFormat.Jpeg, 90);
            }
        }

        public void CreateImageThumbnail(string imagePath, string previewImagePath, int width, int height, bool keepAspectRatio)
        {
            File.WriteAllBytes(previewImagePath, CreateImageThumbnail(imagePath, width, height, keepAspectRatio));
        }

        public byte[] CompressImage(string imagePath, int quality, int maxWidth, int maxHeight, bool isAlbum = false)
        {
            using (var bitmap = SKBitmap.Decode(imagePath))
            {
                if (bitmap == null)
                {
                    return new byte[0];
                }

                var fits = bitmap.Width <= maxWidth && bitmap.Height <= maxHeight;
                return Encode(fits ? bitmap : Resize(bitmap, maxWidth, maxHeight, true), SKEncodedImageFormat.Jpeg, quality);
            }
        }

        private static SKBitmap Resize(SKBitmap bitmap, int width, int height, bool keepAspectRatio)
        {
            if (keepAspectRatio)
            {
                var scale = Math.Min((double)width / bitmap.Width, (double)height / bitmap.Height);
                width = Math.Max(1, (int)(bitmap.Width * scale));
                height = Math.Max(1, (int)(bitmap.Height * scale));
            }

            return bitmap.Resize(new SKImageInfo(width, height), SKFilterQuality.Medium);
        }

        internal static byte[] Encode(SKBitmap bitmap, SKEncodedImageFormat format, int quality)
        {
            using (var image = SKImage.FromBitmap(bitmap))
            using (var data = image.Encode(format, quality))
            {
                return data.ToArray();
            }
        }

        // Live frames arrive as RGBA bytes (VideoFrameData.Data): the terminal region on top, the camera region below it.
        public void SplitImageData(ref LiveDataBytes liveDataBytes, VideoFrameData e, int terminalWidth, int terminalHeight,
            int cameraWidth, int cameraHeight, bool needCameraData = true)
        {
            liveDataBytes = liveDataBytes ?? new LiveDataBytes();
            liveDataBytes.Update(e.Data, terminalWidth * terminalHeight * 4,
                needCameraData ? cameraWidth * cameraHeight * 4 : 0, terminalWidth, terminalHeight, e.Width);
        }

        public LiveBitmaps SplitImageBitmap(VideoFrameData e, int terminalWidth, int terminalHeight, int cameraWidth,
            int cameraHeight, bool needCameraData = true, LiveProtocol protocol = LiveProtocol.Default)
        {
            var terminal = Crop(e, 0, terminalWidth, terminalHeight);
            var camera = needCameraData && cameraHeight > 0 ? Crop(e, terminalHeight, cameraWidth, cameraHeight) : null;
            return new LiveBitmaps(terminal, camera);
        }

        public void CropImageData(VideoFrameData e, int terminalWidth, int terminalHeight)
        {
            var data = new byte[terminalWidth * terminalHeight * 4];
            for (var row = 0; row < terminalHeight; row++)
            {
                Array.Copy(e.Data, row * e.Width * 4, data, row * terminalWidth * 4, terminalWidth * 4);
            }

            e.Data = data;
            e.Width = terminalWidth;
            e.Height = terminalHeight;
        }

        private static SKBitmap Crop(VideoFrameData e, int top, int width, int height)
        {
            var bitmap = new SKBitmap(new SKImageInfo(width, height, SKColorType.Rgba8888));
            for (var y = 0; y < height; y++)
            {
                System.Runtime.InteropServices.Marshal.Copy(e.Data, (top + y) * e.Width * 4,
                    bitmap.GetPixels() + y * bitmap.RowBytes, width * 4);
            }

            return bitmap;
        }

        public void DisposeImageData(object data)
        {
            (data as IDisposable)?.Dispose();
        }

        public void Dispose()
        {
        }
    }

    public class QrCodeImageCreator : IQrCodeImageCreator
    {
        public Stream CreateImage(int width, int height, string content)
        {
            var matrix = new MultiFormatWriter().encode(content, BarcodeFormat.QR_CODE, width, height,
                new System.Collections.Generic.Dictionary<EncodeHintType, object> { { EncodeHintType.CHARACTER_SET, "UTF-8" } });
            using (var bitmap = new SKBitmap(matrix.Width, matrix.Height))
            {
                for (var y = 0; y < matrix.Height; y++)
                {
                    for (var x = 0; x < matrix.Width; x++)
                    {
                        bitmap.SetPixel(x, y, matrix[x, y] ? SKColors.Black : SKColors.White);
                    }
                }

                return new MemoryStream(ImageHelper.Encode(bitmap, SKEncodedImageFormat.Png, 100));
            }
        }
    }
}
