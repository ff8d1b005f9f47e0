/*
 * Builds Xamarin.Forms image sources from named resources or raw bytes, and turns a stream-backed
 * source back into bytes. A named image is either loaded lazily through LoadImageHelper or, with
 * createFile, copied once from the assembly's embedded resources into an Images folder under
 * AppManager.FenritorFolder and served from that file, which later calls reuse.
 */
#region

using System.IO;
using System.Reflection;

using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities
{
    internal class ImageResourceHelper
    {
        /// <summary>
        /// Names whose createFile copy is swapped for the "Velrilor" variant when the Velrilor
        /// service is active.
        /// </summary>
        private static string[] imageVelrilor = new[] {
            "CineIndicator",
            "ErrorInfo",
            "FlashPoint",
            "Group",
            "LiveState",
            "Loading",
            "LocalReport",
            "Location",
            "Menu",
            "LogoFullEn",
            "MicStu",
            "AddMember",
            "DeleteMember",
            "MyAlsarenMessageTriangle",
            "OtherAlsarenMessageTriangle",
            "RefreshMoveOver",
            "RemoteReport",
            "RestoreRecord",
            "Sending",
            "SystemInfoLogoEn",
            "DefaultUserAvatar",
            "DefaultGroupAvatar",
            "Icon",
        };

        public static ImageSource GetImageSource(string source, bool createFile = false)
        {
            if (createFile)
            {
                var imageFolder = Path.Combine(AppManager.FenritorFolder, "Images");
                if (!Directory.Exists(imageFolder))
                {
                    Directory.CreateDirectory(imageFolder);
                }

                // Renaming happens before the path is built, so the variant gets its own file,
                // e.g. Menu becomes MenuVelrilor.png.
                if (System.Array.IndexOf(imageVelrilor, source) != -1 && AppManager.IsVelrilorService)
                {
                    source += "Velrilor";
                }

                var targetPath = Path.Combine(imageFolder, source + ".png");
                // An existing file is used as it is, so a changed embedded image is only picked up
                // once that file is gone.
                if (!File.Exists(targetPath))
                {
                    var typeInfo = typeof(ImageResourceHelper).GetTypeInfo();
                    var assemblyName = typeInfo.Assembly.GetName().Name;
                    // Embedded resource names join the assembly name and folder path with dots,
                    // e.g. <assembly>.Resource.Images.Menu.png.
                    var resourceName = $"{assemblyName}.Resource.Images.{source}.png";

                    using (var stream = typeInfo.Assembly.GetManifestResourceStream(resourceName))
                    using (var outputStream = File.Create(targetPath))
                    {
                        // When no resource has that name the stream is null, so an empty file is
                        // left at targetPath, and later calls reuse it.
                        stream?.CopyTo(outputStream);
                    }
                }

                return ImageSource.FromFile(targetPath);
            }

            // Without createFile the name is used as given, with no Velrilor variant.
            return ImageSource.FromStream(() => LoadImageHelper.LoadImageStream(source));
        }

        public static ImageSource GetImageSource(byte[] imageBytes)
        {
            // An empty array gives null rather than a source, and a null array throws at Length.
            if (imageBytes.Length > 0)
            {
                return ImageSource.FromStream(() => new MemoryStream(imageBytes));
            }

            return null;
        }

        public static byte[] ConvertImageToByteArray(ImageSource avatarSource)
        {
            try
            {
                // Works only for a StreamImageSource; any other source type, or a failure while
                // reading, surfaces as the generic exception below.
                var source = (StreamImageSource)avatarSource;
                var task = source.Stream.Invoke(System.Threading.CancellationToken.None);
                var stream = task.Result;

                // Reads stream.Length bytes in one Read call, so the stream must support Length.
                var bytes = new byte[stream.Length];
                stream.Read(bytes, 0, (int)stream.Length);
                return bytes;
            }
            catch
            {
                throw new System.Exception("Convert image to byte array failed");
            }
        }
    }
}
