/*
 * Previews files picked for a chat table and sends them on command. A single file is read into
 * ImageBytes at construction for display. On Send every file is read again to total its size, and
 * only if the total is within the limit is each one sent as an image or video message. The page
 * closes after Send either way.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Managers.Community;
using System.Collections.Generic;
using System.IO;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Community.Interfaces;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class SendImagePreviewPageViewModel : ModalPageViewModel, ISendImagePreviewPageViewModel
    {
        private readonly string _chatTableId;

        public byte[] ImageBytes { get; }

        public IEnumerable<string> Files { get; }

        public bool SingleImage { get; }

        public ButtonCommand SendCommand { get; }

        public SendImagePreviewPageViewModel(string[] files, string chatTableId)
        {
            Files = files;
            _chatTableId = chatTableId;
            SendCommand = new ButtonCommand(OnExecuteSendAction, "Send");
            // With more than one file, no preview bytes are loaded and ImageBytes stays null.
            // Files must be non-null here because its Length is read.
            SingleImage = files.Length == 1;
            if (SingleImage)
            {
                ImageBytes = File.ReadAllBytes(files[0]);
            }
        }

        private void OnExecuteSendAction(object o)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // 200 << 20 is 209,715,200 bytes (200 MiB). Files totalling 150 MiB all go out, while
            // files totalling 250 MiB only show the hint and none of them is sent.
            var totalSize = 0;
            foreach (var imageFile in Files)
            {
                var image = File.ReadAllBytes(imageFile);
                totalSize += image.Length;
            }
            if (totalSize > (200 << 20)) {
                uiManager.ShowHintMessage("VideoMaxSize".Translate());
            }
            else
            {
                foreach (var imageFile in Files)
                {
                    // Only a name whose last three characters are "mp4", in any letter case, goes
                    // out as a video; every other file is sent as an image.
                    if (imageFile.Substring(imageFile.Length - 3, 3).ToLowerInvariant() != "mp4")
                    {
                        SendMessageHelper.SendImageMessage(_chatTableId, imageFile);
                    }
                    else
                    {
                        SendMessageHelper.SendVideoMessage(_chatTableId, imageFile);
                    }
                }
            }
            CloseCommand.Execute(null);
        }
    }
}
