/*
 * Starts a background download of the avatar from the constructor and publishes the bytes through
 * Avatar when they arrive. IsBusy stays true while the download runs.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Storage.Download;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// Shows a contact's avatar in full: the image is downloaded by its token when the page opens.
    /// </summary>
    public class HeadImagePreviewViewModel : BasePageViewModel, IHeadImagePreviewViewModel
    {
        private byte[] _avatar;

        public string AvatarToken { get; }

        public byte[] Avatar
        {
            get => _avatar;
            private set
            {
                _avatar = value;
                OnPropertyChanged(() => Avatar);
            }
        }

        public HeadImagePreviewViewModel(string avatarToken)
        {
            AvatarToken = avatarToken;
            // Fire-and-forget: the constructor returns at once, and LoadAvatar logs its own errors
            // instead of throwing them.
            Task.Run(() => LoadAvatar());
        }

        private void LoadAvatar()
        {
            try
            {
                IsBusy = true;
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                // The helper may return the image in memory or as a cached file, and each case is
                // read differently below. Any other result leaves Avatar null.
                var buffer = DownloadHelper.GetFile(AvatarToken, fileCacchePath: platformManager.DownloadFileCacheFolder);
                if (buffer is ByteBuffer byteBuffer)
                {
                    Avatar = byteBuffer.GetBytes();
                }
                else if (buffer is FileBuffer fileBuffer)
                {
                    // Reads the whole file, from offset 0 through its full Size.
                    Avatar = fileBuffer.ReadBytes(0, fileBuffer.Size);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Load avatar {AvatarToken} error: {e}");
            }
            finally
            {
                // Runs on success, on failure and on an unknown buffer type alike, so the busy
                // indicator always clears.
                IsBusy = false;
            }
        }
    }
}
