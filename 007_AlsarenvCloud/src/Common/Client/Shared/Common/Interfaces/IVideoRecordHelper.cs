/*
 * Video recorder contract: Start takes the frame size, frame rate and output path, AddImage
 * supplies raw frames, and Stop ends recording.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IVideoRecordHelper
    {
        void Start(int width, int height, int frameRate, string path);

        void Stop();

        void AddImage(int width, int height, byte[] data);
    }
}
