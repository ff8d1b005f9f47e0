/*
 * Mirrors a live chat session held by the chat live manager onto three member tiles added hidden
 * in a fixed order: terminal, remote member, local member. The constructor subscribes to terminal,
 * join, accept and disconnect events, and the join and accept events both go through
 * OnChatConnected, which shows the members and restarts the talk timer. The close, switch-table
 * and close-live-talking paths hide the tiles, stop the timer and hang up on a worker thread,
 * while disconnect and terminal-closed only reset the UI. UI changes go through the main
 * dispatcher, and DoDispose removes the constructor's event handlers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
	public class ChatRoomViewModel : AbstractRoomViewModel
	{
		/// <summary>
		/// Source of the initiator, recipient, live video provider, chatting state and hangup, and
		/// of the terminal events this view model listens to.
		/// </summary>
		private readonly IChatLiveManager _chaLiveManager;

		private readonly ChatInitiator _chatInitiator;

		private readonly ChatRecipient _chatRecipient;

		public override event EventHandler<bool> LoadEndChanged;

		public override event EventHandler<bool> IsChatRoomActive;

		public ChatRoomViewModel(bool isAppointment, ViewModel parentViewModel)
			: base(isAppointment, parentViewModel)
		{
			Logger.WriteLineDebug("ChatRoomViewModel    begin");
			_chaLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
			_chatInitiator = _chaLiveManager.Initiator;
			_chatRecipient = _chaLiveManager.Recipient;
			// The terminal tile goes in at index 0 and the remote member at index 1; OnMute reads
			// index 1 as the remote member, so this order of adds must be kept.
			_terminalViewModel = new ChatTerminalViewModel
			{
				IsVisible = false
			};
			_terminalViewModel.IsAppointment = base.IsAppointment;
			_terminalViewModel.IsFenPing = false;
			base.ChatMemberCollection.Add(_terminalViewModel);
			base.ChatMemberCollection.Add(new ChatRemoteMemberViewModel
			{
				IsVisible = false
			});
			base.ChatMemberCollection.Add(new ChatLocalMemberViewModel
			{
				IsVisible = false
			});
			_chaLiveManager.RequestOpenTerminalSucceed += OnRequestOpenTerminalSucceed;
			_chaLiveManager.TerminalClosed += OnTerminalClosed;
			_chatInitiator.JoinChatNotifyArrived += OnJoinChatNotifyArrived;
			_chatRecipient.ChatAccepted += OnRecipientAcceptedChat;
			_chatInitiator.Disconnected += OnChatDisconnected;
			_chatRecipient.Disconnected += OnChatDisconnected;
			// When the recipient already holds a chat, or the room opens for an appointment, the
			// connected state is applied at once from the manager's CurrentChatInfo rather than
			// waiting for an accept or join event.
			if (_chatRecipient.GetCurrentChatInfo() != null || base.IsAppointment)
			{
				OnChatConnected(_chaLiveManager.CurrentChatInfo);
			}
			if (base.IsAppointment)
			{
				_terminalViewModel.CameraPositionChanged += OnCameraPositionChanged;
				ShowAppointmentLeftView();
			}
			Logger.WriteLineDebug("RTCChatRoomViewModel  end");
		}

		/// <summary>
		/// Runs on a worker thread: with no living terminal only the UI is reset through
		/// OnTerminalClosed, otherwise the manager is asked to hang up with true.
		/// </summary>
		protected override void OnCloseTerminal(object obj)
		{
			Task.Run(delegate
			{
				if (_chaLiveManager.LiveVideoProvider.GetCurrentLivingTerminalInfo() == null)
				{
					OnTerminalClosed();
				}
				else
				{
					_chaLiveManager.Hangup(true);
				}
			});
		}

		/// <summary>
		/// Switching into appointment mode shows the terminal in the left view; switching out only
		/// updates the flags and leaves the current view as it is.
		/// </summary>
		public override void ChangeAppointmentStatus(bool isAppointment, ViewModel parentViewModel, string linstenerId = null)
		{
			base.IsAppointment = isAppointment;
			_terminalViewModel.IsAppointment = isAppointment;
			base.ParentViewModel = parentViewModel;
			if (base.IsAppointment)
			{
				ShowAppointmentLeftView();
			}
		}

		/// <summary>
		/// Only members that are ChatTalkingMemberViewModel are detached and hidden in the loop;
		/// the terminal tile is hidden separately below.
		/// </summary>
		public override void CleanupChatRoomUI()
		{
			Logger.WriteLineInfo("ChatRoomViewModel:Cleanup Chat RoomUI");
			ClearInteractiveBoard();
			_platformManager.MainDispatcher.Invoke(delegate
			{
				foreach (IChatMemberViewModel chatMember in base.ChatMemberCollection)
				{
					if (chatMember is ChatTalkingMemberViewModel chatTalkingMemberViewModel)
					{
						chatTalkingMemberViewModel.CurrentChatTable = null;
						chatTalkingMemberViewModel.IsVisible = false;
					}
				}
				IsVisibleTalkingTool = false;
				_timer?.Stop();
				base.SelectedLvie = null;
				base.ShowLeftScreen = false;
				_terminalViewModel.IsVisible = false;
				ClearChatTerminalInfo();
				base.IsVisible = false;
			});
		}

		/// <summary>
		/// The selection is cleared only when the terminal was the one shown, and the room itself
		/// stays visible while a chat is still running.
		/// </summary>
		protected override void OnTerminalClosed()
		{
			_platformManager.MainDispatcher.Invoke(delegate
			{
				ClearChatTerminalInfo();
				if (base.SelectedLvie is ChatTerminalViewModel)
				{
					base.SelectedLvie = null;
					base.ShowLeftScreen = false;
				}
				_terminalViewModel.IsVisible = false;
				if (!_chaLiveManager.IsChatting)
				{
					base.IsVisible = false;
				}
			});
		}

		/// <summary>
		/// Ignored when the terminal is already selected. With no chat running, the close-terminal
		/// button is shown and the talking tools hidden, because the room holds only the terminal.
		/// A refresh updates the description but does not make the terminal tile visible again.
		/// </summary>
		private void OnRequestOpenTerminalSucceed(object sender, OpenTerminalSuccessParameter e)
		{
			_platformManager.MainDispatcher.Invoke(delegate
			{
				if (base.SelectedLvie != _terminalViewModel)
				{
					if (!_chaLiveManager.IsChatting)
					{
						CloseTerminalCommand.IsVisible = true;
						IsVisibleTalkingTool = false;
					}
					base.IsVisible = true;
					if (base.IsAppointment)
					{
						Task.Run(delegate
						{
							this.IsChatRoomActive?.Invoke(this, true);
						});
					}
					if (_terminalViewModel is ChatTerminalViewModel chatTerminalViewModel)
					{
                        string description = e.TerminalInfo.Description;
						// A null description keeps the one already shown.
						if (description != null)
						{
							chatTerminalViewModel.Description = description;
						}
					}
					if (!e.IsFromRefresh)
					{
						_terminalViewModel.IsVisible = true;
					}
				}
			});
		}

		/// <summary>
		/// Accepting a chat as recipient and joining one as initiator lead to the same connected
		/// state.
		/// </summary>
		private void OnRecipientAcceptedChat(object sender, CurrentChatInfo e)
		{
			OnChatConnected(e);
		}

		private void OnJoinChatNotifyArrived(object sender, CurrentChatInfo e)
		{
			OnChatConnected(e);
		}

		protected override void SetNormalScreen(object obj)
		{
			// The terminal tile is told its camera position changed, with true, before it is
			// deselected.
			if (base.SelectedLvie is ChatTerminalViewModel chatTerminalViewModel)
			{
				chatTerminalViewModel.OnCameraPositionChanged(true);
			}
			base.SelectedLvie = null;
		}

		/// <summary>
		/// Subscribed to both initiator and recipient. On PC, mute flags are reset before the UI
		/// work. In appointment mode the parent page's CloseAsync(true, false) is started without
		/// being awaited; otherwise every tile is hidden and detached, and the timer is stopped.
		/// </summary>
		private void OnChatDisconnected(object sender, DisconnectedType e)
		{
			Logger.WriteLineInfo("ChatRoomViewModel:On Chat Disconnected");
			if (_platformManager.OSType == OSType.PC)
			{
				IsSpeakerMute = false;
				IsMicMute = false;
			}
			ClearInteractiveBoard();
			_platformManager.MainDispatcher.Invoke(delegate
			{
				if (base.IsAppointment)
				{
					(base.ParentViewModel as ChatTableAppointmentPageViewModel)?.CloseAsync(true, false);
				}
				else
				{
					Logger.WriteLineInfo("SelectedLive_OnDisconnected_null");
					base.SelectedLvie = null;
					base.ShowLeftScreen = false;
					foreach (IChatMemberViewModel chatMember in base.ChatMemberCollection)
					{
						chatMember.IsVisible = false;
						chatMember.CurrentChatTable = null;
					}
					_terminalViewModel.IsVisible = false;
					ClearChatTerminalInfo();
					IsVisibleTalkingTool = false;
					_timer.Stop();
					base.IsVisible = false;
					Logger.WriteLineInfo("ChatRoom ui is closed");
				}
			});
		}

		/// <summary>
		/// Requires CurrentChatInfo to be non-null. A busy or missing terminal only shows the
		/// status name as a hint and leaves the left screen unchanged.
		/// </summary>
		protected override void ShowAppointmentLeftView()
		{
			_platformManager.MainDispatcher.Invoke(delegate
			{
				if (_chaLiveManager.CurrentChatInfo.TerminalLivingStatus == LiveStates.DEVICE_BUSY)
				{
					_uiManager.ShowHintMessage(LiveStates.DEVICE_BUSY.ToString());
				}
				else if (_chaLiveManager.CurrentChatInfo.TerminalLivingStatus == LiveStates.TERMINAL_NOT_FOUND)
				{
					_uiManager.ShowHintMessage(LiveStates.TERMINAL_NOT_FOUND.ToString());
				}
				else
				{
					base.SelectedLvie = _terminalViewModel;
                    base.ShowLeftScreen = true;
					int screenCount = _remoteDiagnosisManager.GetScreenCount();
					Logger.WriteLineInfo($"SelectedLive_ShowAppointmentLeftView_terminalViewModel.ScreenCount:{screenCount},_remoteDiagnosisManager.IsExpert:{_remoteDiagnosisManager.IsExpert}");
					// Example: two screens and an expert user give IsFenPing true and run the
					// single ultrasonic video command; one screen, or a non-expert, gives
					// IsFenPing false. The command button is hidden in both cases.
					if (screenCount > 1 && _remoteDiagnosisManager.IsExpert)
					{
						ShowSingleUltrasonicVideoCommand.IsVisible = false;
						_terminalViewModel.IsFenPing = true;
						ShowSingleUltrasonicVideoCommand.Execute(null);
					}
					else
					{
						ShowSingleUltrasonicVideoCommand.IsVisible = false;
						_terminalViewModel.IsFenPing = false;
					}
				}
			});
		}

		/// <summary>
		/// Can run off the UI thread, so each visible change is dispatched separately, while
		/// CurrentChatTable and LiveTalkingMode are assigned on the calling thread.
		/// </summary>
		private void OnChatConnected(CurrentChatInfo e)
		{
			Logger.WriteLineInfo("ChatRoomViewModel: " + e.ChatRole.ToString() + " is joinning the room");
			if (_platformManager.OSType == OSType.PC)
			{
				// On PC the backing fields are set from the device state and change is raised by
				// hand, instead of going through the IsSpeakerMute and IsMicMute setters.
				_isSpeakerMute = _platformManager.DeviceManager.GetSpeakMuteState();
				_isMicMute = _platformManager.DeviceManager.GetMicMuteState();
				OnPropertyChanged(() => IsSpeakerMute);
				OnPropertyChanged(() => IsMicMute);
			}
			else
			{
				IsMute = false;
			}
			// Members are found by type, so the following as casts cannot give null once a member
			// is found.
			IChatMemberViewModel localMember = base.ChatMemberCollection.FirstOrDefault((IChatMemberViewModel x) => x is ChatLocalMemberViewModel);
			_platformManager.MainDispatcher.Invoke(delegate
			{
				CloseTerminalCommand.IsVisible = false;
				LiveTalkingMode = e.ChatMode;
			});
			if (localMember != null)
			{
				localMember.CurrentChatTable = e.ChatTable;
				ChatLocalMemberViewModel chatLocalMemberViewModel = localMember as ChatLocalMemberViewModel;
				chatLocalMemberViewModel.LiveTalkingMode = e.ChatMode;
				_platformManager.MainDispatcher.Invoke(delegate
				{
					chatLocalMemberViewModel.IsVisible = true;
				});
			}
			IChatMemberViewModel remoteMember = base.ChatMemberCollection.FirstOrDefault((IChatMemberViewModel x) => x is ChatRemoteMemberViewModel);
			if (remoteMember != null)
			{
				remoteMember.CurrentChatTable = e.ChatTable;
				ChatRemoteMemberViewModel chatRemoteMemberViewModel = remoteMember as ChatRemoteMemberViewModel;
				chatRemoteMemberViewModel.LiveTalkingMode = e.ChatMode;
				_platformManager.MainDispatcher.Invoke(delegate
				{
					chatRemoteMemberViewModel.IsVisible = true;
				});
			}
			if (base.IsAppointment)
			{
				Task.Run(delegate
				{
					this.IsChatRoomActive?.Invoke(this, true);
				});
			}
			// The talk time restarts from zero on every connect, including repeat join or accept
			// events.
			_platformManager.MainDispatcher.Invoke(delegate
			{
				base.IsVisible = true;
				_talkTime = TimeSpan.Zero;
				OnPropertyChanged(() => TalkTimeString);
				IsVisibleTalkingTool = true;
				_timer.Start();
			});
		}

		private void OnRefresh(object obj)
		{
			(_terminalViewModel as ChatTerminalViewModel)?.RefreshTerminalLive(true);
		}

		/// <summary>
		/// obj may be a bool, where true skips the confirmation, or an Action, which runs before
		/// teardown. Appointment mode hands closing to the parent page and returns.
		/// </summary>
		protected override async void OnClose(object obj)
		{
			Logger.WriteLineInfo("ChatRoomViewModel:On Close");
			try
			{
				if (base.IsAppointment)
				{
					await (base.ParentViewModel as ChatTableAppointmentPageViewModel)?.CloseAsync(false, false);
					return;
				}
				bool confirmed = true;
				bool skipConfirmation = false;
				if (obj is bool skip)
				{
					skipConfirmation = skip;
				}
				if (!skipConfirmation && _chaLiveManager.IsChatting)
				{
					// The confirmation text is chosen by the current mode: speech or video.
					string textKey = _liveTalkingMode == LiveTalkingMode.Speech ? "CloseSpeechChatConfirm2" : "CloseVideoChatConfirm2";
					confirmed = await _uiManager.ShowMessageBoxAsync("Warning", textKey, MessageBoxButtonEnum.YesNo) == MessageBoxResult.YES;
				}
				if (confirmed)
				{
					// With the chat already closed and more than one tile visible, the method
					// returns without hanging up. For example, local and remote visible gives a
					// count of 2 and returns; only the terminal visible gives 1 and teardown goes
					// on.
					if (_chaLiveManager.GetCurrentLiveStatus() == LiveStates.CHAT_CLOSED)
					{
						int visibleMemberCount = base.ChatMemberCollection.Where((IChatMemberViewModel c) => c.IsVisible).Count();
						if (visibleMemberCount > 1)
						{
							Logger.WriteLineInfo("ChatRoomViewModel: don't do hang up since chat already disconnected");
							return;
						}
					}
					ClearInteractiveBoard();
					if (_platformManager.OSType == OSType.PC)
					{
						IsSpeakerMute = false;
						IsMicMute = false;
					}
					Action action = obj as Action;
					if (action != null)
					{
						action();
					}
					base.SelectedLvie = null;
					_timer.Stop();
					_talkTime = TimeSpan.Zero;
					_platformManager.MainDispatcher.Invoke(delegate
					{
						foreach (IChatMemberViewModel chatMember in base.ChatMemberCollection)
						{
							if (chatMember is ChatTalkingMemberViewModel chatTalkingMemberViewModel)
							{
								chatTalkingMemberViewModel.CurrentChatTable = null;
							}
							chatMember.IsVisible = false;
						}
						base.IsVisible = false;
						IsVisibleTalkingTool = false;
					});
					ClearChatTerminalInfo();
					await Task.Run(delegate
					{
						_chaLiveManager.Hangup();
					});
				}
				else
				{
					Logger.WriteLineInfo("Did not do hang up since user click no on message box");
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"Hangup live talking view error {ex}");
			}
			finally
			{
				// Runs on every path, including early returns, a declined confirmation and a
				// logged exception.
				OnIsVisible();
			}
		}

		/// <summary>
		/// Toggles IsMute and passes the new value, with the remote member's subscriber id, to the
		/// video provider.
		/// </summary>
		protected override void OnMute(object obj)
		{
			ChatRemoteMemberViewModel chatRemoteMemberViewModel = base.ChatMemberCollection[1] as ChatRemoteMemberViewModel;
			IsMute = !IsMute;
			_chaLiveManager.LiveVideoProvider.Mute(chatRemoteMemberViewModel.ChatSubscriberId, IsMute);
		}

		private void ClearChatTerminalInfo()
		{
			(_terminalViewModel as ChatTerminalViewModel).ClearTerminalInfo();
		}

		protected override void OnSwitchCamera(object obj)
		{
			_chaLiveManager.LiveVideoProvider.SwitchCamera();
		}

		/// <summary>
		/// Tears down without asking for confirmation. In appointment mode the raising of
		/// IsChatRoomActive(false) is awaited before the tiles are hidden, and the hangup runs last
		/// on a worker thread.
		/// </summary>
		public override async void SwitchTable()
		{
			try
			{
				Logger.WriteLineInfo("Test_Swtich tab_null");
				base.SelectedLvie = null;
				_timer.Stop();
				_talkTime = TimeSpan.Zero;
				if (base.IsAppointment)
				{
					await Task.Run(delegate
					{
						this.IsChatRoomActive?.Invoke(this, false);
					});
				}
				_platformManager.MainDispatcher.Invoke(delegate
				{
					foreach (IChatMemberViewModel chatMember in base.ChatMemberCollection)
					{
						if (chatMember is ChatTalkingMemberViewModel chatTalkingMemberViewModel)
						{
							chatTalkingMemberViewModel.CurrentChatTable = null;
						}
						chatMember.IsVisible = false;
					}
					base.IsVisible = false;
				});
				await Task.Run(delegate
				{
					_chaLiveManager.Hangup();
				});
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"{ex} Error happened when switch table from chat room");
			}
		}

		/// <summary>
		/// Asks for confirmation only while chatting. In appointment mode the inner task raising
		/// IsChatRoomActive(false) is not awaited, so it can run alongside Hangup.
		/// </summary>
		public override async Task CloseLiveTalking()
		{
			try
			{
				bool confirmed = true;
				if (_chaLiveManager.IsChatting)
				{
					string textKey = _liveTalkingMode == LiveTalkingMode.Speech ? "CloseSpeechChatConfirm2" : "CloseVideoChatConfirm2";
					confirmed = await _uiManager.ShowMessageBoxAsync("Warning", textKey, MessageBoxButtonEnum.YesNo) == MessageBoxResult.YES;
				}
				if (confirmed)
				{
					base.SelectedLvie = null;
					_timer.Stop();
					_talkTime = TimeSpan.Zero;
					base.IsVisible = false;
					await Task.Run(delegate
					{
						if (base.IsAppointment)
						{
							Task.Run(delegate
							{
								this.IsChatRoomActive?.Invoke(this, false);
							});
						}
						_chaLiveManager.Hangup();
					});
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"Close chat live talking view error {ex}");
			}
		}

		/// <summary>
		/// Removes the six handlers added in the constructor; any exception is logged and not
		/// rethrown.
		/// </summary>
		protected override void DoDispose()
		{
			try
			{
				_chaLiveManager.TerminalClosed -= OnTerminalClosed;
				_chaLiveManager.RequestOpenTerminalSucceed -= OnRequestOpenTerminalSucceed;
				_chatInitiator.JoinChatNotifyArrived -= OnJoinChatNotifyArrived;
				_chatRecipient.ChatAccepted -= OnRecipientAcceptedChat;
				_chatInitiator.Disconnected -= OnChatDisconnected;
				_chatRecipient.Disconnected -= OnChatDisconnected;
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"Close RTC Chat Room View Model error {ex}");
			}
		}
	}
}
