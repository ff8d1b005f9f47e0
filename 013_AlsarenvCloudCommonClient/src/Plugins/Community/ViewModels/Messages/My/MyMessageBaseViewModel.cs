/*
 * Base for messages sent by the current user. It tracks the send status and turns each status
 * change into a status icon. It listens to the message manager's MessageSended event and matches
 * each result to this message by TransferId. Subclasses supply GetMessageParameter, which
 * ResendMessage uses to send again; the new TransferId is stored so that later results match this
 * attempt. The default touch resends on SendFail or NoPermissionSpeaking, and DoDispose
 * unsubscribes from the manager.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
	public abstract class MyMessageBaseViewModel: UserMessageBaseViewModel, IMyMessageViewModel
	{
		protected readonly String TableId;
        private readonly String _messageId;
		private readonly IMessageManager _messageManager;
		private readonly IUIManager _uiManager;

		public Byte[] SendStatusImage { get; private set; }
		protected TransferId TransferId { get; set; }

		/// <summary>
		/// Backing field for Status. It is written only through the setter, so each real change
		/// reaches OnStatusChanged.
		/// </summary>
		private MessageStatus _status;
		protected MessageStatus Status
		{
			get
			{
				return _status;
			}
			set
			{
				// Assigning the same status again does not reload the icon or raise a property
				// change.
				if (_status != value)
				{
					_status = value;
					OnStatusChanged();
				}
			}
		}

		protected readonly IPlatformManager PlatformManager;

        protected MyMessageBaseViewModel(String tableId, 
                                         String messageId,
                                         DateTime time,
                                         String userId, 
                                         MessageStatus status, 
                                         String transferId,
                                         String userName = null)
			: base(tableId, messageId,time, userId, userName ?? TranslateHelper.Translate("Myself"), UserAvatarHelper.GetMyAvatar())
        {
			// Without a transfer id, TransferId stays null until ResendMessage assigns one.
			if (!String.IsNullOrEmpty(transferId))
			{
				TransferId = new TransferId(transferId);
			}
            Status = status;
			// The setter skips OnStatusChanged when status equals the field's default value. This
			// explicit call ensures the icon is set for every starting status, at the cost of
			// loading it twice in the other cases.
			OnStatusChanged();

			TableId = tableId;
            _messageId = messageId;
			_messageManager = AppManager.Instance.GetManager<IMessageManager>();
			_uiManager = AppManager.Instance.GetManager<IUIManager>();
			PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();

			// The subscription lasts until DoDispose. Every send result from the manager reaches
			// every live instance, and the TransferId check filters them.
			_messageManager.MessageSended += OnMessageSended;
        }

		private void OnMessageSended(Object sender, MessageData e)
		{
			if (e.TransferId == TransferId)
			{
					Status = e.Status;
			if (Status == MessageStatus.ChatTableNotExisting)
			{
				// Hints go through MainDispatcher.Invoke, so they run on the main thread whatever
				// thread raised MessageSended.
				PlatformManager.MainDispatcher.Invoke(() => _uiManager.ShowHintMessage("ChatTableNotExisting"));
			}
			if (Status == MessageStatus.NoPermissionSpeaking)
			{
				PlatformManager.MainDispatcher.Invoke(() => _uiManager.ShowHintMessage("HasBeenNoSpeaking"));
			}
				
			}
		}

		protected override void OnTouch(Object obj)
		{
			// A NoPermissionSpeaking message also shows the SendFail icon, so both are treated as
			// retryable here.
			if (Status == MessageStatus.SendFail || Status == MessageStatus.NoPermissionSpeaking)
			{
				ResendMessage();
			}
        }

        protected void ResendMessage()
		{
			// Status is set to Sending first so the icon updates. Replacing TransferId means
			// results for the earlier attempt no longer match.
			Status = MessageStatus.Sending;
			TransferId = _messageManager.SendMessage(GetMessageParameter(_messageId, TableId));
		}

		protected abstract IMessageContentParameter GetMessageParameter(String messageId, String chatTableId);

        private void OnStatusChanged()
		{
			// Statuses not listed, such as ReceiveSuccess or ChatTableNotExisting, leave an empty
			// array, which clears the icon.
			Byte[] imageBytes = new Byte[] { };
			switch (Status)
			{
				case MessageStatus.Sending:
					imageBytes = LoadImageHelper.LoadImageBytes("Sending", true);
					break;
				case MessageStatus.SendSuccess:
					imageBytes = LoadImageHelper.LoadImageBytes("SendSuccess", true);
					break;
                    case MessageStatus.NoPermissionSpeaking:
                case MessageStatus.SendFail:
					imageBytes = LoadImageHelper.LoadImageBytes("SendFail", true);
					break;
			}
			SendStatusImage = imageBytes;
			OnPropertyChanged(() => SendStatusImage);
        }

		protected override void DoDispose()
		{
			// Removes this instance from the manager's event so it stops receiving send results
			// after disposal.
			_messageManager.MessageSended -= OnMessageSended;
		}
	}
}
