/*
 * A view model for one row in a chat list: it holds the chat's name, avatar, latest message
 * summary and a relative time label, opens the chat page when tapped, and removes the chat when
 * deleted. The constructor fetches managers from AppManager, reads the stored message info, fills
 * the properties and subscribes to contact updates. UpdateSummary refreshes the summary and time
 * after a new message. DoDispose removes the contact subscription.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
	public class ChatTabCellViewModel : DeletedViewModel
	{
		/// <summary>
		/// The chat this row shows; OnContactInfoUpdated changes its Name and member entries in
		/// place, so other code holding the same object sees a rename.
		/// </summary>
		private readonly LocalChatTable _localChatTable;
		private readonly IMessageManager _messageManager;
		private readonly IContactsManager _contactsManager;
		private string _name;
		private string _summary;
		private byte[] _icon;
		private int _messageCount;
		private string _latestTime;
		private string _messageSummary;

		/// <summary>
		/// beginAction and endAction go to the DeletedViewModel base. Summary is set before
		/// SetMessageSummary because that method copies it. The time label is only formatted when
		/// there is a summary; without one, the LatestTime getter falls back to the current time.
		/// </summary>
		public ChatTabCellViewModel(LocalChatTable localChatTable, Action beginAction, Action endAction) : base(beginAction, endAction)
		{
			TabbedCommand = new ButtonCommand(OnTabbed, "", null);

			_localChatTable = localChatTable;
			_messageManager = AppManager.Instance.GetManager<IMessageManager>();
			var info = _messageManager.GetMessageInfo(localChatTable.Id);

			_contactsManager = AppManager.Instance.GetManager<IContactsManager>();
			// Paired with the unsubscribe in DoDispose, so the contacts manager stops calling back
			// into this row once it is disposed.
			_contactsManager.ContactInfoUpdated += OnContactInfoUpdated;

			Name = localChatTable.Name;
			Summary = info.Summary;
			SetMessageSummary();

			SetUserAvatar(localChatTable);
			if (!string.IsNullOrWhiteSpace(Summary)) FormatDateTime(info.LastUpdateTime);
		}

		/// <summary>
		/// Group chats ignore contact changes. In a one-to-one chat, a display-name change for one
		/// of its members renames the chat in the message manager, the local table, that member's
		/// entry and Name. An avatar change for a member replaces Icon, falling back to the default
		/// user avatar when the new one is null or empty.
		/// </summary>
		private void OnContactInfoUpdated(object sender, global::System.Collections.Generic.IEnumerable<IChangedContactInfo> e)
		{
			if (_localChatTable.IsGroup)
			{
				return;
			}

			foreach (var item in e)
			{
				if (item is ChangedContactDisplayName contact)
				{
					var members = _messageManager.GetMemebersById(_localChatTable.Id);
					foreach (var member in members)
					{
						if (member.MemberId == contact.ContactId)
						{
							_messageManager.UpdateChatTableName(_localChatTable.Id, contact.DisplayName);
							_localChatTable.Name = contact.DisplayName;
							var table = _localChatTable.TableMembers.FirstOrDefault(c => c.MemberId == member.MemberId);
							table.MemberName = contact.DisplayName;
							Name = contact.DisplayName;
							break;
						}
					}
					// Goes on to the next changed item, so a rename item never reaches the avatar
					// check.
					continue;
				}

				if (item is ChangedContactAvatar avatar)
				{
					var memers = _messageManager.GetMemebersById(_localChatTable.Id);
					var members = memers.ToList();
					if (members.Any(t => t.MemberId == avatar.ContactId))
					{
						Icon = avatar.SmallAvatar;
						if (Icon == null || Icon.Length == 0)
						{
							Icon = LoadImageHelper.LoadDefaultUserAvatar();
						}
					}
				}
			}
		}

		/// <summary>
		/// Only a PC login copies Summary into MessageSummary; other login sources leave it
		/// unchanged. The MessageCount setter also calls this.
		/// </summary>
		void SetMessageSummary()
		{
			var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
			if (platformManager.LoginSource == LoginSource.PersonalComputer)
			{
				MessageSummary = Summary;
			}
		}

		async void OnTabbed(object obj)
		{
			await ChatTablePageCreator.ShowChatTablePage(_localChatTable);
		}

		protected override void ExecuteDelete()
		{
			Delete();
		}

		/// <summary>
		/// Deletion is refused, with a hint, while a live video whose room id equals this chat's id
		/// exists. On PC, if the open main page shows this chat, its view model is disposed on the
		/// main dispatcher before the chat table is removed.
		/// </summary>
		void Delete()
		{
			var platformManager = AppManager.Instance.GetManager<IPlatformManager>();

			var rtcManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
			var uiManager = AppManager.Instance.GetManager<IUIManager>();
			var video = rtcManager.ChatVideos.FirstOrDefault(v => v.RoomId == _localChatTable.Id);
			if (video != null)
			{
				uiManager.ShowHintMessage("CloseLivinginChat");
				return;
			}

			if (platformManager.LoginSource == LoginSource.PersonalComputer)
			{
				platformManager.MainDispatcher.Invoke(() =>
				{
					if (uiManager.CurrentMainContentPage?.ViewModel is ChatTablePageViewModel chatTable && chatTable.Id == _localChatTable.Id)
					{
						chatTable.Dispose();
					}
				});
			}
			_messageManager.RemoveChatTable(_localChatTable.Id, false);
		}

		protected override void DoDispose()
		{
			_contactsManager.ContactInfoUpdated -= OnContactInfoUpdated;
		}

		/// <summary>
		/// A group gets the default group avatar. Otherwise the first member whose id is not the
		/// local account supplies the avatar, and a null or empty image falls back to the default
		/// user avatar.
		/// </summary>
		void SetUserAvatar(LocalChatTable localChatTable)
		{
			if (localChatTable.IsGroup)
			{
				Icon = LoadImageHelper.LoadDefaultGroupAvatar();
			}
			else
			{
				var members = _messageManager.GetMemebersById(localChatTable.Id);
				var localAccountManager = AppManager.Instance.GetManager<ILocalDataManager>();
				var member = members.FirstOrDefault(m => m.MemberId != localAccountManager.AccountId);
				if (member != null)
				{
					Icon = member.DisplaySmallAvatar;
				}

				if (Icon == null || Icon.Length == 0)
				{
					Icon = LoadImageHelper.LoadDefaultUserAvatar();
				}
			}
		}

		void FormatDateTime(DateTime dateTime)
		{

			// Duration makes the gap positive whether the date is past or future. For example, at
			// 09:00 a message from 22:00 the previous day is 11 hours old, so Days is 0. Its date
			// is not before yesterday, which skips the weekday branch, and it shows "Yesterday".
			var cellDateTime = new TimeSpan(dateTime.Ticks);
			var nowDateTime = new TimeSpan(DateTime.Now.Ticks);

			var tickDataTime = cellDateTime.Subtract(nowDateTime).Duration();
			// A gap over 7 whole days shows the date. 2 to 7 days, or a date before yesterday,
			// shows the translated weekday, for example 3 days 2 hours gives "Days == 3", so a
			// weekday. Up to 1 day with yesterday's calendar date shows "Yesterday". Anything else
			// shows the time of day.
			if (tickDataTime.Days > 7)
			{
				LatestTime = dateTime.ToString("yyyy/MM/dd");
			}
			else if (tickDataTime.Days <= 7 && (tickDataTime.Days > 1 || dateTime.Date < DateTime.Now.Date.AddDays(-1)))
			{
				var weekDay = dateTime.DayOfWeek.ToString();
				LatestTime = TranslateHelper.Translate(weekDay);
			}
			else if (tickDataTime.Days <= 1 && dateTime.Date < DateTime.Now.Date)
			{
				LatestTime = TranslateHelper.Translate("Yesterday");
			}
			else
			{
				LatestTime = dateTime.ToString("HH:mm");
			}
		}

		/// <summary>
		/// Summary is set before SetMessageSummary so the copied text is the new one.
		/// </summary>
		public void UpdateSummary(LocalMessage lastMessage)
		{
			Summary = _messageManager.GetMessageSummary(lastMessage.Content);
			FormatDateTime(lastMessage.UpdateTime);
			SetMessageSummary();
		}

		public ICommand TabbedCommand { get; }

		public string Name
		{
			get { return _name; }
			set
			{
				// The equality guard skips notifications for unchanged values. The same guard on
				// Icon compares arrays by reference, so a new array with the same bytes still
				// notifies.
				if (_name == value) return;
				_name = value;
				OnPropertyChanged(nameof(Name));
			}
		}

		public string Summary
		{
			get { return _summary; }
			set
			{
				if (_summary == value) return;
				_summary = value;
				OnPropertyChanged(nameof(Summary));
			}
		}

		public byte[] Icon
		{
			get => _icon;
			protected set
			{
				if (_icon == value) return;
				_icon = value;
				OnPropertyChanged(nameof(Icon));
			}
		}

		public int MessageCount
		{
			get => _messageCount;
			set
			{
				if (_messageCount == value) return;
				_messageCount = value;
				OnPropertyChanged(nameof(MessageCount));
				SetMessageSummary();
			}
		}

		public string LatestTime
		{
			// Until FormatDateTime sets a value, each read returns the current time, worked out
			// again on every read.
			get { return _latestTime ?? DateTime.Now.ToString("HH:mm"); }
			protected set
			{
				if (_latestTime == value) return;
				_latestTime = value;
				OnPropertyChanged(nameof(LatestTime));
			}
		}

		public LocalChatTable ChatTable => _localChatTable;

		public string MessageSummary
		{
			get => _messageSummary;
			// Has no equality guard, so every assignment raises a change notification.
			set
			{
				_messageSummary = value;
				OnPropertyChanged<string>(() => MessageSummary);
			}
		}
	}
}
