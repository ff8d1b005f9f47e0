/*
 * Base for messages the current user sent. It tracks the send status, maps each status to a status
 * icon, and follows send results from the message manager by matching TransferId. To resend, it
 * asks the subclass for its content parameter. The MessageSended subscription is made in the
 * constructor and removed in DoDispose.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using static Alsaren.IUS.Common.Utilities.TranslateHelper;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.My
{
    internal abstract class MyMessageBaseViewModel : UserMessageBaseViewModel, IMyMessageViewModel
    {
        protected readonly string TableId;
        private readonly string _messageId;
        private readonly IMessageManager _messageManager;
        private readonly IUIManager _uiManager;
        private MessageStatus _status;

        protected readonly IPlatformManager PlatformManager;

        public byte[] SendStatusImage { get; private set; }

        protected TransferId TransferId { get; set; }

        protected MessageStatus Status
        {
            get => _status;
            set
            {
                if (_status != value)
                {
                    _status = value;
                    OnStatusChanged();
                }
            }
        }

        protected MyMessageBaseViewModel(string tableId, string messageId, DateTime time, string userId,
            MessageStatus status, string transferId)
            : base(tableId, messageId, time, userId, Translate("Myself"), UserAvatarHelper.GetMyAvatar())
        {
            // An empty or null transferId leaves TransferId null.
            if (!string.IsNullOrEmpty(transferId))
            {
                TransferId = new TransferId(transferId);
            }

            // The setter calls OnStatusChanged only when the value differs from the field's
            // default. The explicit call after it makes sure the icon is set even when the status
            // equals that default.
            Status = status;
            OnStatusChanged();
            TableId = tableId;
            _messageId = messageId;
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _messageManager.MessageSended += OnMessageSended;
        }

        private void OnMessageSended(object sender, MessageData e)
        {
            // After a resend, TransferId holds the new id, so results still arriving for the
            // earlier attempt are ignored.
            if (e.TransferId == TransferId)
            {
                Status = e.Status;
                if (Status == MessageStatus.ChatTableNotExisting)
                {
                    // Hints are shown through the main dispatcher rather than on the thread that
                    // raised the event.
                    PlatformManager.MainDispatcher.Invoke(() => _uiManager.ShowHintMessage("ChatTableNotExisting"));
                }

                if (Status == MessageStatus.NoPermissionSpeaking)
                {
                    PlatformManager.MainDispatcher.Invoke(() => _uiManager.ShowHintMessage("HasBeenNoSpeaking"));
                }
            }
        }

        protected override void OnTouch(object obj)
        {
            // A message refused with NoPermissionSpeaking is resent the same way as a failed one.
            if (Status == MessageStatus.SendFail || Status == MessageStatus.NoPermissionSpeaking)
            {
                ResendMessage();
            }
        }

        protected void ResendMessage()
        {
            // The status changes to Sending before the send, so the icon updates at once. The
            // returned id replaces TransferId so that later results match this attempt.
            Status = MessageStatus.Sending;
            TransferId = _messageManager.SendMessage(GetMessageParameter(_messageId, TableId));
        }

        private void OnStatusChanged()
        {
            // Statuses without a case, such as ReceiveSuccess or ChatTableNotExisting, keep this
            // empty array and show no icon.
            var content = new byte[] { };
            switch (Status)
            {
                case MessageStatus.Sending:
                    content = LoadImageHelper.LoadImageBytes("Sending",true);
                    break;
                case MessageStatus.SendSuccess:
                    content = LoadImageHelper.LoadImageBytes("SendSuccess",true);
                    break;
                case MessageStatus.SendFail:
                case MessageStatus.NoPermissionSpeaking:
                    content = LoadImageHelper.LoadImageBytes("SendFail",true);
                    break;
            }

            SendStatusImage = content;
            OnPropertyChanged(() => SendStatusImage);
        }

        protected override void DoDispose()
        {
            _messageManager.MessageSended -= OnMessageSended;
        }

        /// <summary>
        /// Builds the content to resend from the subclass's parsed fields, under the original
        /// message id and table id.
        /// </summary>
        protected abstract IMessageContentParameter GetMessageParameter(string messageId, string chatTableId);
    }
}
