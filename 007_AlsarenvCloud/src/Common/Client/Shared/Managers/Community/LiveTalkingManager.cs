/*
 * Runs one-to-one voice or video calls for the signed-in account, keeping a single current call
 * record that is guarded by a lock together with three stream objects (camera preview, own push,
 * remote player) and a heartbeat keeper. Outgoing calls go through the chat room initiator, whose
 * join, reject and disconnect notifications become this manager's accepted and cancelled events.
 * Incoming start and accept handlers create or update the record. StartLive then pushes and pulls
 * the streams and starts the heartbeat. The cancel, reject and log-off paths stop the heartbeat,
 * stop the streams and clear the record, and listeners follow these changes through
 * CurrentLiveTalkingChanged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
	public class LiveTalkingManager : ClientManager, ILiveTalkingManager
	{
		#region Field

		private readonly IPlatformManager _platformManager;
		private readonly IAccountManager _accountManager;
		private readonly IvCloudClientManager _vCloudClientManager;
		private readonly StringParameter _systemCameraParameter;
		private readonly IDeviceManager _deviceManager;
		private readonly IMessageCenter _messageCenter;
		private readonly SmartDevicePushConfiguration _pushConfiguration;
		private readonly ChatInitiator _chatInitiator;
		/// <summary>
		/// The one call this account is in or ringing for; every handler that replaces it does so
		/// inside _currentLiveTalkingLocker, while StartLive reads it without taking the lock.
		/// </summary>
		private LiveTalkingInfo _currentLiveTalking;
		/// <summary>
		/// Created anew by each StartLive; stopping it leaves the reference in place, so later stop
		/// paths call Stop on the same instance again.
		/// </summary>
		private LiveTalkingHeartrateKeeper _liveTalkingHeartrateKeeper;

		#endregion

		#region Property

		/// <summary>
		/// 开播摄像头预览
		/// </summary>
		public PushLive CameraPreviewLive { get; }

		/// <summary>
		/// 开播自己镜头的播放器
		/// </summary>
		public PushLive SelfCameraLive { get; }

		/// <summary>
		/// 开播对方镜头的播放器
		/// </summary>
		public ChatPlayLive OtherCameraLive { get; }

		public LiveTalkingInfo CurrentLiveTalking
		{
			get => _currentLiveTalking;
			private set
			{
				// Reference comparison, so assigning null to an already null record raises no
				// CurrentLiveTalkingChanged; clearing a call twice notifies once.
				if (_currentLiveTalking != value)
				{
					_currentLiveTalking = value;
					CurrentLiveTalkingChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		#endregion

		#region Event

		/// <summary>
		/// Carries the chat table id of a call this account has just accepted.
		/// </summary>
		public event EventHandler<string> ChatLiveStarted;

		public event EventHandler CurrentLiveTalkingChanged;

		public event EventHandler<LiveTalkingInfo> StartLiveTalkingReceived;

		public event EventHandler<LiveTalkingInfo> AcceptLiveTalkingReceived;

		/// <summary>
		/// Carries the chat table id of the call that ended, whether cancelled, rejected,
		/// disconnected or ended by log-off.
		/// </summary>
		public event EventHandler<string> CancelLiveTalkingReceived;

		public event EventHandler<string> StartLiveTalkingFailed;

		#endregion

		/// <summary>
		/// Serialises the notification handlers and the Task.Run bodies of the public start,
		/// cancel, reject and accept methods around the current call record.
		/// </summary>
		private readonly object _currentLiveTalkingLocker = new object();

		public LiveTalkingManager()
		{
			_platformManager = AppManager.Instance.GetManager<IPlatformManager>();

			var systemManager = AppManager.Instance.GetManager<ISystemManager>();
			// Parameters are looked up by name and can be null; the branch below tests only the
			// camera parameter.
			var systemMicParameter = systemManager.GetParameter<EnumStringParameter>("SystemMIC");
			_systemCameraParameter = systemManager.GetParameter<StringParameter>("SystemCamera");
			var systemMicAutSetAensitivityP = systemManager.GetParameter<BoolParameter>("SystemMICAutSetAensitivity");


			var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
			_deviceManager = platformManager.DeviceManager;

			SelfCameraLive = new PushLive { ShowVideoState = false };
			OtherCameraLive = new ChatPlayLive();
			CameraPreviewLive = new PushLive();
			// With a camera parameter both push lives get configurations that differ only in the
			// last flag; without one, only the own push gets a configuration, with no mic,
			// sensitivity or camera parameters, and the preview live gets none.
			if (_systemCameraParameter != null)
			{
				_pushConfiguration = new SmartDevicePushConfiguration(PushSourceModule.Chat, systemMicParameter, null, systemMicAutSetAensitivityP, _systemCameraParameter, false);
				SelfCameraLive.SetPushConfiguration(_pushConfiguration);
				CameraPreviewLive.SetPushConfiguration(new SmartDevicePushConfiguration(PushSourceModule.Chat, systemMicParameter, null, systemMicAutSetAensitivityP, _systemCameraParameter, true));
			}
			else
			{
				_pushConfiguration = new SmartDevicePushConfiguration(PushSourceModule.Chat, null, null, null, null, false);
				SelfCameraLive.SetPushConfiguration(_pushConfiguration);
			}


			// 得到相关的管理类
			_vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

			_accountManager = AppManager.Instance.GetManager<IAccountManager>();
			// Call summary lines built by AddLocalLiveTalkingChatMessage are added to this message
			// center.
			_messageCenter = _vCloudClientManager.MessageCenter;
			// A call this phone starts is the chat room's initiator's (ChatLiveManager); its answers reach the
			// sender page through this manager's events.
			_chatInitiator = AppManager.Instance.GetManager<IChatLiveManager>().Initiator;
			_chatInitiator.JoinChatNotifyArrived += OnJoinChatNotifyArrived;
			// A reject for any room is treated as a cancel of that room;
			// OnCancelLiveTalkingReceived ignores it unless it matches the current call.
			_chatInitiator.RejectChatNotifyArrived += (sender, e) => OnCancelLiveTalkingReceived(sender, new CancelLiveTalkingEventArgs(e.RoomId, e.Id));
			// A disconnect cancels whatever call is current; with no current call the id is null
			// and the cancel handler does nothing.
			_chatInitiator.Disconnected += (sender, e) => OnCancelLiveTalkingReceived(sender, new CancelLiveTalkingEventArgs(CurrentLiveTalking?.ChatTableId, null));
		}

		/// <summary>
		/// The recipient joined: the call goes on in the chat page's room, so the ringing call of this manager ends
		/// as accepted.
		/// </summary>
		private void OnJoinChatNotifyArrived(object sender, CurrentChatInfo e)
		{
			lock (_currentLiveTalkingLocker)
			{
				var accepted = CurrentLiveTalking;
				// Joins for other rooms, or arriving when no call is ringing, are dropped.
				if (accepted == null || accepted.ChatTableId != e.RoomId)
					return;
				accepted.State = LiveTalkingState.Accepted;
				// The record is cleared first, so CurrentLiveTalkingChanged fires before
				// AcceptLiveTalkingReceived, which still receives the captured record marked
				// Accepted.
				CurrentLiveTalking = null;
				AcceptLiveTalkingReceived?.Invoke(this, accepted);
			}
		}

		private void OnStartLiveTalkingFailed(object sender, string e)
		{
			StartLiveTalkingFailed?.Invoke(this, e);
		}

		/// <summary>
		/// 添加本地视讯消息
		/// </summary>
		private void AddLocalLiveTalkingChatMessage(string senderId)
		{
			// The prefix depends on whether the sender is the signed-in account.
			// CurrentLiveTalking must be non-null here, and both callers check that first.
			var isMyMessage = senderId == _accountManager.CurrentAccountDetail.Id;
			string message;
			var sendMessagePrefix = isMyMessage ? "SENDLIVETALKING:" : "LIVETALKING:";
			// An UnAccepted call never started, so the summary says HasCancelled instead of a talk
			// time.
			if (CurrentLiveTalking.State == LiveTalkingState.UnAccepted)
			{
				// 还没有开始视讯，说明被拒绝了
				message = $"{sendMessagePrefix}{CurrentLiveTalking.LiveTalkingMode.ToString()}:HasCancelled";
			}
			else
			{
				var timeSpan = DateTime.UtcNow - CurrentLiveTalking.StartedTime;
				// Hours are shown only when present: 1 h 5 min 3 s gives "01:05:03", while 4 min 7
				// s gives "04:07".
				var timeSpanTemplate = timeSpan.Hours > 0 ? @"hh\:mm\:ss" : @"mm\:ss";
				message = $"{sendMessagePrefix}{CurrentLiveTalking.LiveTalkingMode.ToString()}:TalkTime {timeSpan.ToString(timeSpanTemplate)}";
			}

			// The built text holds no ';', so the split returns one element and lastMessage equals
			// the whole message, for example "SENDLIVETALKING:Video:TalkTime 04:07".
			var lastMessage = message.Split(';').LastOrDefault();
			var liveTalkingChatMessage = new LiveTalkingChatMessage(IdHelper.Generate<string>(), CurrentLiveTalking.ChatTableId, senderId,
				message,
				lastMessage, DateTime.UtcNow, isMyMessage);
			_messageCenter.AddChatMessage(liveTalkingChatMessage);
		}

		/// <summary>
		/// 当登出的时候进行停止视讯
		/// </summary>
		public void StopLivetalkingWhenLogOff()
		{
			// The heartbeat is stopped before taking the lock, so it halts even while another
			// handler holds the lock.
			StopLiveTalkingHeartrateKeeper();
			lock (_currentLiveTalkingLocker)
			{
				try
				{
					if (CurrentLiveTalking != null)
					{
						StopLives();
						// Listeners are told first, then the summary is stored with the own
						// account as sender; both happen while the record is still set.
						CancelLiveTalkingReceived?.Invoke(this, CurrentLiveTalking.ChatTableId);
						AddLocalLiveTalkingChatMessage(_accountManager.CurrentAccountDetail.Id);
					}
				}
				catch (Exception e)
				{
					Logger.WriteLineError($"StopLivetalkingWhenLogOff error {e}");
				}
				finally
				{
					// The record is cleared even when stopping the streams or writing the summary
					// throws.
					CurrentLiveTalking = null;
				}
			}
		}

		/// <summary>
		/// 处理视讯已经接受的消息
		/// </summary>
		private void OnAcceptLiveTalkingReceived(object sender, LiveTalkingInfo e)
		{
			lock (_currentLiveTalkingLocker)
			{
				try
				{
					// An accept for a call this account started, but answered from a different
					// login source, only clears the record and forwards the notice; no streams are
					// touched.
					if (e.IsFromSelf && e.AnsweredSource != _platformManager.LoginSource)
					{
						// 自己发出邀请的一端忽略自己发出的接受通知
						CurrentLiveTalking = null;
						AcceptLiveTalkingReceived?.Invoke(this, e);
						return;
					}

					// 取消呼叫管理类中的RTC会议
					var rtcChatLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
					// A running RTC meeting is left and its request cancelled, so that the meeting
					// and this call do not share the devices.
					if (rtcChatLiveManager.ChatVideos.Count > 0)
					{
						rtcChatLiveManager.ExitChat(true);
						_vCloudClientManager.LiveTalking.CancelRequestRtcChat(e.ChatTableId, string.Empty, string.Empty, true);
					}

					// Only an accept matching the current call copies the participants, mode and
					// both stream URLs into the record; StartLive reads these URLs.
					if (CurrentLiveTalking != null && e.ChatTableId == CurrentLiveTalking.ChatTableId)
					{
						CurrentLiveTalking.SenderId = e.SenderId;
						CurrentLiveTalking.TargetId = e.TargetId;
						CurrentLiveTalking.LiveTalkingMode = e.LiveTalkingMode;
						CurrentLiveTalking.State = LiveTalkingState.Accepted;
						CurrentLiveTalking.OtherCameraUrl = e.OtherCameraUrl;
						CurrentLiveTalking.SelfCameralUrl = e.SelfCameralUrl;
						AcceptLiveTalkingReceived?.Invoke(this, CurrentLiveTalking);
						_deviceManager?.UpdateLiveTalkingDevices();
						// Only a PersonalComputer login starts its streams inside this handler;
						// other sources get only the event.
						if (_platformManager.LoginSource == LoginSource.PersonalComputer)
						{
							// 网令端收到后自己开播和拉流
							StartLive();
						}
					}
				}
				catch (Exception ex)
				{
					Logger.WriteLineError($"Handle accept live talking message error {ex}");
				}
			}
		}

		public void StartLive()
		{
			try
			{
				// The Accepted and not-yet-started guard makes repeated calls do nothing.
				// StartedTime set here is the base of the talk time in the summary message.
				if (CurrentLiveTalking?.State == LiveTalkingState.Accepted && CurrentLiveTalking.IsStarted == false)
				{
					CurrentLiveTalking.StartedTime = DateTime.UtcNow;
					CurrentLiveTalking.IsStarted = true;
					// Speech pushes audio only, and every other mode pushes video; the remote
					// player is told whether to expect video.
					var pushMode = CurrentLiveTalking.LiveTalkingMode == LiveTalkingMode.Speech
						? Common.Interfaces.PushMode.Audio
						: Common.Interfaces.PushMode.Video;
					if (_pushConfiguration != null)
					{
						_pushConfiguration.PushMode = pushMode;
					}
					SelfCameraLive.LiveUrl = CurrentLiveTalking.SelfCameralUrl;
					OtherCameraLive.LiveUrl = CurrentLiveTalking.OtherCameraUrl;
					OtherCameraLive.ContainsVideo = pushMode == Common.Interfaces.PushMode.Video;

					SelfCameraLive.IsLive = true;

					OtherCameraLive.IsLive = true;

					// The heartbeat uses a freshly created client for this chat table and account
					// and runs until StopLiveTalkingHeartrateKeeper is called.
					_liveTalkingHeartrateKeeper =
						new LiveTalkingHeartrateKeeper(_vCloudClientManager.LiveTalking.CreateLiveTalkingClientLeaf(),
							CurrentLiveTalking.ChatTableId, _accountManager.CurrentAccountDetail.Id);
					_liveTalkingHeartrateKeeper.Start();
				}
			}
			catch (Exception e)
			{
				Logger.WriteLineError($"Start chat live error {e}");
			}
		}

		/// <summary>
		/// 视讯开始的消息
		/// </summary>
		private void OnStartLiveTalkingReceived(object sender, LiveTalkingInfo e)
		{
			lock (_currentLiveTalkingLocker)
			{
				try
				{
					_deviceManager?.UpdateLiveTalkingDevices();
					// Only calls aimed at this account are taken. StartLiveTalkingReceived is
					// raised before the new record is stored, so its handlers still see the
					// previous CurrentLiveTalking.
					if (e.TargetId == _accountManager.CurrentAccountDetail.Id)
					{
						StartLiveTalkingReceived?.Invoke(this, e);
						CurrentLiveTalking = new LiveTalkingInfo(e.ChatTableId,
							e.LiveTalkingMode,
							e.SenderId,
							e.TargetId,
							e.IsFromSelf,
							e.SelfCameralUrl,
							e.OtherCameraUrl);
					}
					else
					{
						Logger.WriteLineInfo("Live talking target id " + e.TargetId +
						                          " is not account id " + _accountManager.CurrentAccountDetail.Id);
					}
				}
				catch (Exception ex)
				{
					Logger.WriteLineError($"Handle start live talking message error {ex}");
				}
			}
		}

		/// <summary>
		/// 视讯取消的消息
		/// </summary>
		private void OnCancelLiveTalkingReceived(object sender, CancelLiveTalkingEventArgs e)
		{
			lock (_currentLiveTalkingLocker)
			{
				try
				{
					// Heartbeat and streams are stopped and the current call cleared only when the
					// cancel matches the current chat table.
					if (CurrentLiveTalking != null && CurrentLiveTalking.ChatTableId == e.ChatTableId)
					{
						StopLiveTalkingHeartrateKeeper();
						// 停止视讯的流
						StopLives();
						CurrentLiveTalking = null;
						CancelLiveTalkingReceived?.Invoke(this, e.ChatTableId);
					}
				}
				catch (Exception ex)
				{
					Logger.WriteLineError($"Handle cancel live talking message error {ex}");
				}
				finally
				{
					// Reached after an exception as well, so a matching call is cleared even if
					// stopping the streams failed.
					if (CurrentLiveTalking != null && CurrentLiveTalking.ChatTableId == e.ChatTableId)
						CurrentLiveTalking = null;
				}
			}
		}

		/// <summary>
		/// 开始视讯
		/// </summary>
		/// <param name="chatTableId"></param>
		/// <param name="senderId"></param>
		/// <param name="targetId"></param>
		/// <param name="liveTalkingMode"></param>
		/// <returns></returns>
		public async Task<bool> StartLiveTalking(string chatTableId, string senderId, string targetId, LiveTalkingMode liveTalkingMode)
		{
			// Runs on the thread pool, so the caller is not blocked while it waits for the lock.
			return await Task.Run<bool>(() =>
			{
				lock (_currentLiveTalkingLocker)
				{
					try
					{
						_deviceManager?.UpdateLiveTalkingDevices();
						// The record starts without stream URLs; the accept handler fills them in
						// later from the accept notice.
						CurrentLiveTalking = new LiveTalkingInfo(chatTableId,
							liveTalkingMode,
							senderId,
							targetId,
							false,
							null,
							null);
						var chatTable = AppManager.Instance.GetManager<IMessageManager>().CreateChatTable(chatTableId);
						chatTable.TableMembers = AppManager.Instance.GetManager<ILocalDataManager>().GetMany<LocalTableMember>(m => m.TableId == chatTableId);
						// True only when RequestChat returns a result whose State is OK; a null
						// result or an exception gives false, but the new record stays set.
						return _chatInitiator.RequestChat(chatTable, FeatureSource.ChatPage, null, liveTalkingMode)?.State == LiveStates.OK;
					}
					catch (Exception e)
					{
						Logger.WriteLineError($"Start live talking error {e}");
                        return false;
                    }
				}
			});
		}

		/// <summary>
		/// 取消视讯
		/// </summary>
		public async Task CancelLiveTalking(string chatTableId, string senderId)
		{
			// The record is cleared before the streams are stopped and the initiator's request is
			// cancelled; chatTableId and senderId are not read.
			StopLiveTalkingHeartrateKeeper();
			await Task.Run(() =>
			{
				lock (_currentLiveTalkingLocker)
				{
					try
					{
						CurrentLiveTalking = null;
						StopLives();
						_chatInitiator.CancelChatRequest();
					}
					catch (Exception e)
					{
						Logger.WriteLineError($"Cancel live talking error {e}");
					}
					finally
					{
						CurrentLiveTalking = null;
					}
				}
			});
		}
		/// <summary>
		/// 取消当前视讯
		/// </summary>
		public async Task CancelCurrentLiveTalking()
		{
			StopLiveTalkingHeartrateKeeper();
			await Task.Run(() =>
			{
				lock (_currentLiveTalkingLocker)
				{
					try
					{
						if (CurrentLiveTalking == null)
						{
							return;
						}
						// The id is read before the record is cleared, because the server-side
						// cancel needs it afterwards.
						var chatTableId= CurrentLiveTalking.ChatTableId;//赋值后置null
							CurrentLiveTalking = null;
							StopLives();
							_vCloudClientManager.LiveTalking.CancelLiveTalking(chatTableId);
					}
					catch (Exception e)
					{
						Logger.WriteLineError($"Cancel current live talking error {e}");
					}
					finally
					{
						CurrentLiveTalking = null;
					}
				}
			});
		}

		/// <summary>
		/// 拒绝视讯
		/// </summary>
		public async Task RejectLiveTalking(string chatTableId)
		{
			StopLiveTalkingHeartrateKeeper();
			await Task.Run(() =>
			{
				lock (_currentLiveTalkingLocker)
				{
					try
					{
						StopLives();
						// The record is cleared in finally even if this reject call throws.
						_vCloudClientManager.LiveTalking.RejectChat(chatTableId);
					}
					catch (Exception e)
					{
						Logger.WriteLineError($"Reject live talking error {e}");
					}
					finally
					{
						CurrentLiveTalking = null;
					}
				}
			});
		}

		public async Task AcceptLiveTalking(string chatTableId)
		{
			await Task.Run(() =>
			{
				lock (_currentLiveTalkingLocker)
				{
					try
					{
						// With no ringing call, nothing is sent. The accept uses the given id, not
						// the record's table id.
						if (CurrentLiveTalking == null)
							return;
						_vCloudClientManager.LiveTalking.AcceptChat(chatTableId);
						CurrentLiveTalking.State = LiveTalkingState.Accepted;
						// 取消呼叫管理类中的RTC会议
						var rtcChatLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
						if (rtcChatLiveManager.ChatVideos.Count > 0)
						{
							_vCloudClientManager.LiveTalking.CancelRequestRtcChat(chatTableId, string.Empty, string.Empty, true);
							rtcChatLiveManager.ExitChat(true);
						}

						// AcceptLiveTalkingReceived fires before ChatLiveStarted. This path does
						// not call StartLive.
						AcceptLiveTalkingReceived?.Invoke(this, CurrentLiveTalking);
						ChatLiveStarted?.Invoke(this,CurrentLiveTalking?.ChatTableId);
						Logger.WriteLineInfo("SelfUrl:" + CurrentLiveTalking.SelfCameralUrl);
						Logger.WriteLineInfo("OtherUrl:" + CurrentLiveTalking.OtherCameraUrl);
					}
					catch (Exception e)
					{
						Logger.WriteLineError($"Accept {chatTableId} live talking error {e}");
					}
				}
			});
		}

		/// <summary>
		/// 启用摄像头预览
		/// </summary>
		/// <param name="enablePreview"></param>
		public void EnableCameraPreview(bool enablePreview)
		{
			CameraPreviewLive.EnablePreview = enablePreview;
		}

		private void StopLives()
		{
			SelfCameraLive.IsLive = false;
			// 当断开的时候需要释放远端推流器
			OtherCameraLive.IsLive = false;
			// The own push is only switched off, while the remote player is also disposed.
			OtherCameraLive.Dispose();
		}

		protected override void OnDisposeManagedResource()
		{
			StopLiveTalkingHeartrateKeeper();
		}

		/// <summary>
		/// 切换摄像头
		/// </summary>
		public void SwitchCamera()
		{
			// The camera is switched through the platform camera helper and not through
			// SelfCameraLive.
			if (SelfCameraLive != null)
				_platformManager?.CameraHelper?.SwitchCamera();
		}

		/// <summary>
		/// 设置静音
		/// </summary>
		public void SetMute()
		{
			if (SelfCameraLive != null)
				SelfCameraLive.IsMute = !SelfCameraLive.IsMute;
		}

		private void StopLiveTalkingHeartrateKeeper()
		{
			// Does nothing if no call has started yet.
			_liveTalkingHeartrateKeeper?.Stop();
		}
	}
}
