/*
 * Contract for image work: saving bytes locally, loading gallery images, making thumbnails either
 * as bytes or into a preview file, and compressing with a quality and a maximum size. For live
 * video, it splits a VideoFrameData into terminal and camera parts. The result goes either into a
 * LiveDataBytes passed by ref, so the implementation may replace that instance, or into a returned
 * LiveBitmaps. Camera data is included by default.
 */
#region using

using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;
using System;

#endregion

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IImageHelper : IDisposable
    {
        bool StoreImageToLocal(byte[] image, string path = "");
        byte[] LoadGalleryImage(string imagePath);
        byte[] CreateImageThumbnail(string imagePath, int width, int height, bool keepAspectRatio);

        void CreateImageThumbnail(string imagePath, string previewImagePath, int width, int height, bool keepAspectRatio);
        byte[] CompressImage(string imagePath, int quality, int maxWidth, int maxHeight, bool isAlbum = false);

        void SplitImageData(ref LiveDataBytes liveDataBytes, VideoFrameData e, int terminalWidth, int terminalHeight, int cameraWidth, int cameraHeight, bool needCameraData = true);

        LiveBitmaps SplitImageBitmap(VideoFrameData e, int terminalWidth, int terminalHeight, int cameraWidth, int cameraHeight, bool needCameraData = true, LiveProtocol protocol = LiveProtocol.Default);

        void CropImageData(VideoFrameData e, int terminalWidth, int terminalHeight);

        void DisposeImageData(object data);
    }
}
