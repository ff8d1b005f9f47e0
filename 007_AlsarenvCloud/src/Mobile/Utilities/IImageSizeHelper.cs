using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.Utilities
{
    /// <summary>
    /// Reads the pixel size of a picture or video; 0x0 when it cannot be read.
    /// </summary>
    public interface IImageSizeHelper
    {
        Size GetImageSize(string url);

        Size GetImageSize(byte[] bytes);

        Size GetVideoSize(string url);
    }

    public enum TouchActionType
    {
        Entered,
        Pressed,
        Moved,
        Released,
        Exited,
        Cancelled
    }
}
