/*
 * Converts a Xamarin.Forms ImageSource into an Android Bitmap by decoding a stream source or a
 * file source; any other kind of source gives null.
 */
using System.Threading;
using Android.Graphics;
using Xamarin.Forms;

namespace vCloud.Android.Utilities
{
    class ImageSourceToBitmapHelper
    {
        public static Bitmap GetImage(ImageSource imageSource)
        {
            Bitmap bitmap = null;

            if (imageSource is StreamImageSource streamSource)
            {
                var cancellationToken = CancellationToken.None;
                var task = streamSource.Stream(cancellationToken);
                // Result blocks the calling thread until the stream is opened, with no
                // cancellation possible.
                bitmap = BitmapFactory.DecodeStream(task.Result);
            }
            else if (imageSource is FileImageSource fileSource)
            {
                // The file path is decoded exactly as the source stores it.
                bitmap = BitmapFactory.DecodeFile(fileSource.File);
            }

            return bitmap;
        }
    }
}
