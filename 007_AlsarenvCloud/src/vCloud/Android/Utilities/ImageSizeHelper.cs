/*
 * Reads the pixel size of an image, from a file path or from bytes, and of a video file, without
 * decoding the full content. Empty input and any failure give a 0 by 0 size, and failures are
 * logged.
 */
using Android.Graphics;
using Android.Media;
using System;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;

namespace vCloud.Android.Utilities
{
    /// <summary>
    /// image size helper
    /// </summary>
    public class ImageSizeHelper : IImageSizeHelper
    {
        /// <summary>
        /// Get the image size
        /// </summary>
        public Size GetImageSize(string url)
        {
            try
            {
                if (string.IsNullOrEmpty(url)) {
                    return new Size(0, 0);
                }
                // With InJustDecodeBounds, the decoder only fills OutWidth and OutHeight and
                // returns no bitmap. An unreadable image leaves both at -1, which is returned
                // as-is.
                BitmapFactory.Options options = new BitmapFactory.Options() { InJustDecodeBounds = true };
                using (BitmapFactory.DecodeFile(url, options))
                {
                    return new Size(options.OutWidth, options.OutHeight);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetImageSize error:{e}");
            }

            return new Size(0, 0);
        }

        /// <summary>
        /// GetImageSize
        /// </summary>
        public Size GetImageSize(byte[] bytes)
        {
            try
            {
                // An empty array returns 0 by 0 directly. A null array makes Any throw, and that
                // is caught and ends in the same result.
                if (!bytes.Any())
                    return new Size(0, 0);
                BitmapFactory.Options options = new BitmapFactory.Options() { InJustDecodeBounds = true };
                using (BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length, options))
                {
                    return new Size(options.OutWidth, options.OutHeight);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetImageSize Error:{e}");
            }

            return new Size(0, 0);
        }

        /// <summary>
        /// GetVideoSize
        /// </summary>
        public Size GetVideoSize(string url)
        {
            try
            {
                using (MediaMetadataRetriever mmr = new MediaMetadataRetriever()) {
                    mmr.SetDataSource(url);
                    // The metadata values are strings. A missing value makes int.Parse throw, and
                    // that ends in the catch and a 0 by 0 result.
                    string w = mmr.ExtractMetadata(MetadataKey.VideoWidth);
                    string h = mmr.ExtractMetadata(MetadataKey.VideoHeight);
                    int width = int.Parse(w);
                    int height = int.Parse(h);

                    return new Size(width, height);
                }
            }
            catch (Exception e) {
                Logger.WriteLineError($"GetVideoSize Error:{e}");
            }

            return new Size(0, 0);
        }
    }
}
