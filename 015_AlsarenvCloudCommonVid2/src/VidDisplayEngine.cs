/*
 * Opens an image file in open mode and serves its image count, probe bytes, extended data and
 * per-image bytes through IDisplayEngine, leaving BasicData null when there is no probe.
 */
namespace Alsaren.vCloud.Common.Vid2
{
    internal class VidDisplayEngine : IDisplayEngine
    {
        private readonly AlsarenImageData _imageData;

        public int ImageCount { get; }
        public byte[] BasicData { get; }
        public byte[] ExtendedData { get; }

        public VidDisplayEngine(string filePath)
        {
            _imageData = new AlsarenImageData(filePath, OperationMode.Open);
            ImageCount = _imageData.ImageCount;
            BasicData = _imageData.Probe?.ToBytes();
            ExtendedData = _imageData.ExtendedData;
        }

        public void Close()
        {
            _imageData.Dispose();
        }

        public byte[] GetImageData(int index)
        {
            // There is no bounds check here; an out-of-range index is left to GetImage.
            var image = _imageData.GetImage(index);
            if (image != null)
            {
                return image.ToBytes();
            }
            return new byte[0];
        }
    }
}
