/*
 * Shows a text message received from another user. The constructor parses the stored content and
 * sets Text only when parsing succeeds, so content that cannot be parsed leaves Text null.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.Other
{
    /// <summary>
    /// 接收的文本聊天记录ViewModel。
    /// </summary>
    class OtherTextMessageViewModel : UserMessageBaseViewModel, ITextMessageViewModel
    {
        string _text;

        /// <summary>
        /// 文本消息。
        /// </summary>
        public string Text
        {
            get { return _text; }
            protected set
            {
                // Strings compare by value here, so setting the same text again raises no
                // notification.
                if (_text != value)
                {
                    _text = value;
                    OnPropertyChanged(nameof(Text));
                }
            }
        }

        /// <summary>
        /// 初始化<see cref="OtherTextMessageViewModel"></see>。
        /// </summary>
        /// <param name="message">本地存储的聊天消息。</param>
        /// <param name="userId">用户Id。</param>
        /// <param name="userName">用户姓名。</param>
        /// <param name="userAvatar">用户头像。</param>
        public OtherTextMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar)
            : base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            if (TextMessageParameter.TryParseContent(message.Content, out string text))
            {
                Text = text;
            }
        }
    }
}
