/*
 * Loads PNG images embedded in this assembly under the platform's image resource folder and
 * returns them as streams or byte arrays. Bytes can be cached in a static dictionary keyed by
 * image name. The four default-image getters always cache. LoadImageBytes caches only on request,
 * but it returns a cached copy whenever one exists. A missing image is logged and yields an empty
 * stream or array instead of null.
 */
using System.IO;
using System.Collections.Generic;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    public class LoadImageHelper
    {
        private const string DefaultUserAvatar = "DefaultUserAvatar";
        private const string DefaultGroupAvatar = "DefaultGroupAvatar";
        private const string DefaultTerminalPoster = "DefaultTerminalPoster";
        private const string DefaultCoursePoster = "DefaultCoursePoster";

        private static readonly Dictionary<string, byte[]> CachedImages = new Dictionary<string, byte[]>();

        public static byte[] LoadDefaultUserAvatar()
        {
            return LoadCachedImage(DefaultUserAvatar);
        }

        public static byte[] LoadDefaultGroupAvatar()
        {
            return LoadCachedImage(DefaultGroupAvatar);
        }

        public static byte[] LoadDefaultTerminalAvatar()
        {
            return LoadCachedImage(DefaultTerminalPoster);
        }

        public static byte[] LoadDefaultCoursePoster()
        {
            return LoadCachedImage(DefaultCoursePoster);
        }

        /// <summary>
        /// Load image stream from embeded resources
        /// </summary>
        /// <param name="imageName"></param>
        /// <returns></returns>
        public static Stream LoadImageStream(string imageName)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var loadingType = typeof(LoadImageHelper);
            var appName = loadingType.Assembly.GetName().Name;

            // Example: assembly "App", folder "Images" and image "Logo" give the resource name
            // "App.Images.Logo.png".
            var typeName = appName + "." + platformManager.ImageResourceFolder + "." + imageName + ".png";

            //Load from embeded resources.
            var imageStream = loadingType.Assembly.GetManifestResourceStream(typeName);
            if (imageStream != null)
            {
                return imageStream;
            }

            Logger.WriteLineError("Can't load image with name " + imageName);
            // An empty stream lets callers proceed without a null check. Converting it gives a
            // zero-length byte array.
            return new MemoryStream();
        }

        public static byte[] LoadImageBytes(string imageName, bool cacheImage = false)
        {
            // A cached copy is returned even when cacheImage is false, because the flag only
            // controls storing.
            if (CachedImages.ContainsKey(imageName))
            {
                return CachedImages[imageName];
            }
            var imageBytes = StreamToBytes(LoadImageStream(imageName));
            if (cacheImage)
            {
                CachedImages[imageName] = imageBytes;
            }
            return imageBytes;
        }

        private static byte[] StreamToBytes(Stream stream)
        {
            // The buffer is sized from stream.Length and filled with one Read call. The position
            // is then rewound so the stream can be read again.
            var bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);

            // 设置当前流的位置为流的开始
            stream.Seek(0, SeekOrigin.Begin);
            return bytes;
        }

        /// <summary>
        /// Always caches, so a missing image is cached as an empty array and is not looked up
        /// again.
        /// </summary>
        private static byte[] LoadCachedImage(string imageName)
        {
            if (!CachedImages.ContainsKey(imageName))
            {
                CachedImages.Add(imageName, LoadImageBytes(imageName));
            }
            return CachedImages[imageName];
        }
    }
}
