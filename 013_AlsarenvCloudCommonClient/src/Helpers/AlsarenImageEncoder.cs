namespace Alsaren.vCloud.Common.Client.Helpers
{
    /// <summary>
    /// Encodes frames of a VID file at a horizontal and vertical scale (1 keeps the size).
    /// </summary>
    public class AlsarenImageEncoder
    {
        public float ScaleX { get; }
        public float ScaleY { get; }
        public AlsarenImageEncoder(float scaleX, float scaleY)
        {
            ScaleX = scaleX;
            ScaleY = scaleY;
        }
    }
}
