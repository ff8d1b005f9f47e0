using Alsaren.vCloud.Push.Configuration;
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    /// <summary>
    /// Image file and frame utilities. Methods that take a path read from or write to local
    /// storage.
    /// </summary>
    public interface IImageHelper : IDisposable
    {
        /// <summary>
        /// 保存图片
        /// </summary>
        /// <param name="image"></param>
        /// <param name="path"></param>
        bool StoreImageToLocal(byte[] image, string path = "");

        /// <summary>
        /// 读取Gallery图片
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        byte[] LoadGalleryImage(string imagePath);

        /// <summary>
        /// 生成图片缩略图
        /// </summary>
        /// <param name="imagePath"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="keepAspectRatio"></param>
        /// <returns></returns>
        byte[] CreateImageThumbnail(string imagePath, int width, int height, bool keepAspectRatio);

        /// <summary>
        /// 生成图片缩略图
        /// </summary>
        /// <param name="imagePath"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="keepAspectRatio"></param>
        void CreateImageThumbnail(string imagePath, string previewImagePath, int width, int height, bool keepAspectRatio);

        /// <summary>
        /// 压缩图片
        /// </summary>
        /// <param name="imagePath"></param>
        /// <param name="quality"></param>
        /// <param name="maxWidth"></param>
        /// <param name="maxHeight"></param>
        /// <returns></returns>
        byte[] CompressImage(string imagePath, int quality, int maxWidth, int maxHeight, bool isAlbum = false);

        /// <summary>
        /// Writes into the caller's LiveDataBytes through ref instead of returning new data. The
        /// terminal and camera sizes describe the two regions split out of one frame.
        /// </summary>
        void SplitImageData(ref LiveDataBytes liveDataBytes, VideoFrameData e, int terminalWidth, int terminalHeight, int cameraWidth, int cameraHeight, bool needCameraData = true);

        /// <summary>
        /// Same split as SplitImageData but returns bitmaps. Pass needCameraData false to skip the
        /// camera part.
        /// </summary>
        LiveBitmaps SplitImageBitmap(VideoFrameData e, int terminalWidth, int terminalHeight, int cameraWidth, int cameraHeight, bool needCameraData = true);

        /// <summary>
        /// Releases image data produced by the split methods. The argument is untyped, so the
        /// implementation must recognize its type.
        /// </summary>
        void DisposeImageData(object data);
    }
}
