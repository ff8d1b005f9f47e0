/*
 * Builds the view model for a video message the current user sent, taking its file paths from the
 * message content. The constructor resolves the video's absolute path under the account folder,
 * loads the video and a sibling .jpg first frame when they exist, and publishes the path as Ab.
 * Touching a message whose send failed resends it; otherwise VideoTapped is raised.
 * GetMessageParameter hands both paths on for sending.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
    public class MyVideoMessageViewModel : MyMessageBaseViewModel,IVideoMessageViewModel
    {
        public event EventHandler VideoTapped;

        public byte[] FirstFrame { get; set; }

        public string ImagePath { get; set; }
        public string Tip { get; }
        public string _absoluteVideoPath { get; }
        private readonly string _relativeVideoPath;
        private IPlatformManager platformManager;
        public string Ab { get; }
        public byte[] PreviewVideo { get; }

        public MyVideoMessageViewModel(LocalMessage message)
           : base(message.TableId, message.Id, message.UpdateTime, message.SenderId, message.Status, message.TransferId, null)
        {
            platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            // When the content cannot be parsed, all path fields stay null and only Tip is set.
            if (VideoMessageParameter.TryParseSendContent(message.Content, out string relativeVideoPath))
            {
                this._relativeVideoPath = relativeVideoPath;
                this._absoluteVideoPath = Path.Combine(this.PlatformManager.AccountIdFolder, relativeVideoPath);
                if (_absoluteVideoPath != null && _absoluteVideoPath!="")
                {
                    // The last three characters are replaced, so ".../clip.mp4" gives
                    // ".../clip.jpg".
                    ImagePath=_absoluteVideoPath.Substring(0, _absoluteVideoPath.Length - 3)+ "jpg";

                    if (File.Exists(_absoluteVideoPath))
                    {
                        // The whole video file is read into memory, and the first frame is read
                        // only when the video itself exists.
                        PreviewVideo = File.ReadAllBytes(_absoluteVideoPath);
                        if(File.Exists(ImagePath))
                        {
                            FirstFrame = File.ReadAllBytes(ImagePath);
                        }

                    }
                    Ab = _absoluteVideoPath;
                    OnPropertyChanged(() => Ab);
                    if (!File.Exists(Ab) && PreviewVideo!=null)
                    {
                        File.WriteAllBytes(Ab, PreviewVideo);
                    }
                }
            }
            Tip = TranslateHelper.Translate("MessageTip");
        }

        protected override void OnTouch(object obj)
        {
            // A message whose send failed is resent instead of opening the video.
            if (this.Status == MessageStatus.SendFail)
            {
                ResendMessage();
                
                return;
            }
            this.VideoTapped?.Invoke(this, EventArgs.Empty);
        }

        protected override IMessageContentParameter GetMessageParameter(string messageId, string chatTableId)
        {
            // Both the relative and the absolute path are carried, as computed in the constructor.
            return new VideoMessageParameter(messageId, chatTableId, _relativeVideoPath, _absoluteVideoPath);
        }
    }
}
