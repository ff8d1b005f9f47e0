/*
 * Opens an image file in open mode and exposes its image count, probe bytes, extended data and
 * per-image bytes through IDisplayEngine. The three properties are filled only when the file holds
 * at least one image. Otherwise ImageCount stays 0 and the byte properties stay null.
 */
namespace Alsaren.vCloud.Common.Vid2
{
    public class ThirdPartVidDisplayEngine:IDisplayEngine
    {
        private readonly AlsarenImageData _imageData;

        public int ImageCount { get; }
        public byte[] BasicData { get; }
        public byte[] ExtendedData { get; }

        public ThirdPartVidDisplayEngine(string filePath)
        {
            _imageData = new AlsarenImageData(filePath, OperationMode.Open);
            if (_imageData != null && _imageData.ImageCount > 0)
            {
                ImageCount = _imageData.ImageCount;
                BasicData = _imageData.Probe.ToBytes();
                ExtendedData = _imageData.ExtendedData;
            }
        }
        public void Close()
        {
            _imageData.Dispose();
        }

        public byte[] GetImageData(int index)
        {
            // An index at or past ImageCount returns an empty array instead of reaching GetImage.
            if (_imageData.ImageCount > index)
            {
                var image = _imageData.GetImage(index);
                if (image != null)
                {
                    return image.ToBytes();
                }
            }

            return new byte[0];
        }
    }
}
