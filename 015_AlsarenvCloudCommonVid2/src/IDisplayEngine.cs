namespace Alsaren.vCloud.Common.Vid2
{
    /// <summary>
    /// Reads the images of one stored file for a display channel.
    /// </summary>
    public interface IDisplayEngine
    {
        int ImageCount { get; }
        byte[] BasicData { get; }
        byte[] ExtendedData { get; }

        byte[] GetImageData(int index);

        void Close();
    }
}
