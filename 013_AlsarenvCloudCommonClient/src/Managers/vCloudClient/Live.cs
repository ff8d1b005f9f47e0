/*
 * Handles the live-video requests a client account sends over a ClientLeaf connection: checking
 * terminal status, opening and closing terminal or shared live streams, and fetching RTC, RTMP and
 * URL details. Initialize must run first. It stores the account id and connection, looks up the
 * platform manager for the login source, and subscribes to incoming messages; Dispose unsubscribes
 * and clears them. Each call takes a request from MessagePool inside a using block, fills it,
 * sends it and reads the reply through the matching result type's Convert. Some methods log errors
 * and return a fallback value, while others let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Acquisition;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.vCloud.Protocol.Messages.Rtc;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
	/// <summary>
	/// 交互直播
	/// </summary>
	public class Live : ILive
	{
		/// <summary>
		/// Set by Initialize and read by every request method, so Initialize must run before any
		/// request is sent.
		/// </summary>
		private string _accountId;
		private ClientLeaf _clientLeaf;
		private IPlatformManager _platformManager;

		/// <summary>
		/// AccountId
		/// </summary>
		public string AccountId => _accountId; 

		/// <summary>
		/// 配置
		/// </summary>
		/// <param name="accountId"></param>
		/// <param name="clientLeaf"></param>
		public void Initialize(string accountId, ClientLeaf clientLeaf)
		{
			// The platform manager supplies LoginSource, which the open, close and enter requests
			// copy into their Source or LoginSource field.
			_platformManager = AppManager.Instance.GetManager<IPlatformManager>();
			_accountId = accountId;
			_clientLeaf = clientLeaf;
			// Dispose detaches this same handler; it is the only place the subscription is
			// removed.
			_clientLeaf.MessageArrived += OnMessageArrived;
		}

		/// <summary>
		/// 检查终端在线状态
		/// </summary>
		/// <param name="terminalId"></param>
		/// <returns></returns>
		public async Task<TerminalOnlineStatus> CheckTerminalOnlineStatusAsync( string terminalId)
		{
			// A reply that converts returns the server's status unchanged. A null reply or any
			// exception, which is logged, falls through to Offline.
			try
			{
				using (CheckTerminalOnlineStatusRequest CheckTerminalOnlineStatus = MessagePool.GetMessage<CheckTerminalOnlineStatusRequest>())
				{
					CheckTerminalOnlineStatus.TerminalId = terminalId;

					// The request is disposed at the end of the using block, only after the reply
					// has been awaited and converted.
					Message m = await _clientLeaf?.SendAsync(CheckTerminalOnlineStatus);
					if (m != null)
					{
						var result = CheckTerminalOnlineStatusResult.Convert(m);
						return result.Status;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"Checke Terminal Online State Error:{ex}");
			}

			// Reached both when no reply arrives and after a logged exception, so Offline here
			// also covers a failed request.
			return TerminalOnlineStatus.Offline;
		}

		/// <summary>
		/// 打开终端直播视频
		/// </summary>
		/// <returns></returns>
		public async Task<bool> PlayLiveVideoAsync( string terminalId)
		{
			// A missing reply or a logged exception also ends in false.
			try
			{
				using (OpenVideoRequest OpenLiveVideo = MessagePool.GetMessage<OpenVideoRequest>())
				{
					OpenLiveVideo.UserId = _accountId;
					OpenLiveVideo.TerminalId = terminalId;
                    // The login source from the platform manager tells the server which client
                    // kind is opening the video.
                    OpenLiveVideo.Source = _platformManager.LoginSource;

					Message m = await _clientLeaf?.SendAsync(OpenLiveVideo);
					if (m != null)
					{
						ResultMessage result = ResultMessage.Convert(m);
						// Returns true only for an OK result; a failure result code returns false.
						if (result == CCR.OK)
						{
							return true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"Play Live Video Error:{ex}");
			}

			return false;
		}

		/// <summary>
		/// 关闭终端直播视频
		/// </summary>
		/// <returns></returns>
		public async Task<bool> CloseLiveVideoAsync(string terminalId)
		{
			try
			{
				using (CloseVideoRequest CloseLiveVideo = MessagePool.GetMessage<CloseVideoRequest>())
				{
					CloseLiveVideo.UserId = _accountId;
					CloseLiveVideo.TerminalId = terminalId;
                    CloseLiveVideo.LoginSource = _platformManager.LoginSource;
                    // This call uses the leaf directly, so before Initialize or after Dispose it
                    // throws; the catch below logs that and the method returns false.
                    Message m = await _clientLeaf.SendAsync(CloseLiveVideo);
					if (m != null)
					{
						ResultMessage result = ResultMessage.Convert(m);
						if (result == CCR.OK)
						{
							return true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"Close Live Video async Error:{ex}");
			}

			return false;
		}

		/// <summary>
		/// 关闭终端直播视频
		/// </summary>
		/// <returns></returns>
		public bool CloseLiveVideo(string terminalId)
		{
			try
			{
				// The synchronous close sends an exit-terminal-live request, with the account as
				// visitor, rather than the close-video request used by the async overload. It
				// returns true only on an OK reply, and returns false on no reply, another code or
				// a logged exception.
				using (ExitTerminalLiveRequest exitTerminalLiveRequest = MessagePool.GetMessage<ExitTerminalLiveRequest>())
				{
                    exitTerminalLiveRequest.VisitorId = _accountId;
                    exitTerminalLiveRequest.TerminalId = terminalId;
                    exitTerminalLiveRequest.LoginSource = _platformManager.LoginSource;
					Message m = _clientLeaf.Send(exitTerminalLiveRequest);
					if (m != null)
					{
						ResultMessage result = ResultMessage.Convert(m);
						if (result == CCR.OK)
						{
							return true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"Close Live Video Error:{ex}");
			}

			return false;
		}

        /// <summary>
        /// 检查当前Rtc终端是否直播
        /// </summary>
        public RtcChatTerminalLivingInfo CheckRtcChatTerminalLiving(string termianlId)
        {
            // There is no try block here, so send or conversion errors reach the caller. A null
            // reply, or a reply that does not convert, gives null.
            using (RtcChatTerminalLivingRequest request=MessagePool.GetMessage<RtcChatTerminalLivingRequest>())
            {
                request.TerminalId = termianlId;
                var result = _clientLeaf.Send(request);
                if (result != null)
                {
                    var messageResult = RtcChatTerminalLivingResult.Convert(result);
                    if (messageResult != null)
                    {
                        // The living flag, room id and member list are copied from the result into
                        // the info object as they are.
                        return new RtcChatTerminalLivingInfo(messageResult.IsLiving, messageResult.RoomId,messageResult.Memebers);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 打开终端直播视频
        /// </summary>
        /// <returns></returns>
        public OpenTerminalLiveResultData PlayTerminal(string terminalId,FeatureSource featureSource,string messageId,
            string chatTableId="",bool isTeacher=false,bool isMannuallyRetry=false)
        {
            Logger.WriteLineInfo($"Live PlayTerminal terminalId:{terminalId} FeatureSource:{featureSource},isTeacher:{isTeacher}");
            using (EnterTerminalMultiLiveRequset EnterLiveVideo = MessagePool.GetMessage<EnterTerminalMultiLiveRequset>())
            {
                EnterLiveVideo.UserId = _accountId;
                // Strips the Main and Auxiliary1 markers, so a channel-specific id such as T1Main
                // becomes the bare terminal id T1. Replace removes them anywhere in the string,
                // not only at the end.
                EnterLiveVideo.TerminalId = terminalId.Replace("Main",string.Empty).Replace("Auxiliary1",string.Empty);
                EnterLiveVideo.Source = _platformManager.LoginSource;
                // WorkoutTrend is sent to the server as ExitVisit; every other feature source
                // passes through unchanged.
                EnterLiveVideo.FeatureSource = featureSource == FeatureSource.WorkoutTrend ? FeatureSource.ExitVisit : featureSource;
                EnterLiveVideo.MessageId = messageId;
                EnterLiveVideo.ChatTableId = chatTableId;
                var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                // The current account's display name is read from the account manager on each call
                // and sent with the request.
                EnterLiveVideo.UserName = accountManager.CurrentAccountDetail.Name;
                EnterLiveVideo.IsTeacher = isTeacher;
                EnterLiveVideo.IsManuallyFromRetry = isMannuallyRetry;
                // A null leaf gives a null reply, and the method then returns null without
                // sending.
                Message m = _clientLeaf?.Send(EnterLiveVideo);
                if (m != null)
                {
                    // The reply is first read as a single-result EnterTerminalLiveResult. Only
                    // when that conversion gives null is the same reply read as the multi-channel
                    // result below.
                    EnterTerminalLiveResult liveResult= EnterTerminalLiveResult.Convert(m);
                    if (liveResult != null)
                    {
                        LiveStates state = liveResult.State;
						// On success every stream field is copied. On any other state only State
						// is set, and the other fields keep their defaults.
						if (liveResult.State == LiveStates.Success)
						{
                            return new OpenTerminalLiveResultData()
                            {
                                State = state,
                                IsMergeChannel= liveResult.IsMergeChannel,
                                TerminalUrl= liveResult.TerminalUrl,
                                TerminalLiveEnabled= liveResult.TerminalLiveEnabled,
                                TerminalWidth= liveResult.TerminalWidth,
                                TerminalHeight= liveResult.TerminalHeight,
                                CameraUrl= liveResult.CameraUrl,
                                CameraLiveEnabled= liveResult.CameraLiveEnabled,
                                CameraWidth= liveResult.CameraWidth,
                                CameraHeight= liveResult.CameraHeight,
                                LiveProtocol= liveResult.LiveProtocol,
                                TerminalIntegerRoomId=liveResult.TerminalIntegerRoomId,
                                TerminalLiveStatus=liveResult.TerminalLiveStatus
                            };
						}
						else
						{
                            return new OpenTerminalLiveResultData()
                            {
                                State = state,
                            };
                        }
					}
                    else
                    {
                        // Multi-channel branch: streams arrive as a named channel list instead of
                        // fixed terminal and camera fields.
                        var multiEnterTerminalLiveResult = EnterTerminalMultiLiveResult.Convert(m);
                        if (multiEnterTerminalLiveResult != null)
                        {
                            if (multiEnterTerminalLiveResult.State == LiveStates.Success)
                            {
                                // Channels are matched by name against the enum's string form. A
                                // missing channel leaves its URL and user id null, its width and
                                // height 0, and its enabled flag false.
                                var terminalChannelUrlMessage = multiEnterTerminalLiveResult.Channels.FirstOrDefault(c => c.Name == LiveChannelCategory.Terminal.ToString());
                                var cameraChannelUrlMessage = multiEnterTerminalLiveResult.Channels.FirstOrDefault(c=>c.Name==LiveChannelCategory.Camera.ToString());
                                return new OpenTerminalLiveResultData()
                                {
                                    State = multiEnterTerminalLiveResult.State,
                                    IsMergeChannel = multiEnterTerminalLiveResult.PullDataMode == LiveDataMode.Append,
                                    TerminalUrl = terminalChannelUrlMessage?.RtmpUrl,
                                    TerminalLiveEnabled = terminalChannelUrlMessage!=null,
                                    TerminalWidth = terminalChannelUrlMessage?.Width??0,
                                    TerminalHeight = terminalChannelUrlMessage?.Height??0,
                                    CameraUrl = cameraChannelUrlMessage?.RtmpUrl,
                                    CameraLiveEnabled = cameraChannelUrlMessage!=null,
                                    CameraWidth = cameraChannelUrlMessage?.Width??0,
                                    CameraHeight = cameraChannelUrlMessage?.Height??0,
                                    LiveProtocol = multiEnterTerminalLiveResult.LiveProtocol,
                                    TerminalIntegerRoomId = multiEnterTerminalLiveResult.TerminalIntegerRoomId,
                                    TerminalLiveStatus = multiEnterTerminalLiveResult.TerminalLiveStatus,
                                    TerminalUserId= terminalChannelUrlMessage?.UserId,
                                    CameraUserId = cameraChannelUrlMessage?.UserId
                                };
                            }
                            else
                            {
                                return new OpenTerminalLiveResultData()
                                {
                                    State = multiEnterTerminalLiveResult.State,
                                };
                            }
                        }
                    }
                }
            }
            // Reached when there is no reply or when neither conversion yields a result.
            return null;
        }

		/// <summary>
		/// 播放共享终端直播（1，该设备不支持共享，2，重试过程中跳过，3，正常跳过，4，正常播放）
		/// </summary>
		/// <returns></returns>
		public PlayShareTerminalVideoResult PlayShareTerminal(string terminalId,string messageId,LoginSource source)
		{
			// There are three outcomes. An expired share gives a first argument of true with
			// Offline. At least one usable channel gives Live with the channel list. Anything
			// else, including errors logged below, gives Offline with no channel data.
			try
			{
				using (OpenShareTerminalLiveRequest EnterLiveVideo = MessagePool.GetMessage<OpenShareTerminalLiveRequest>())
				{
					EnterLiveVideo.UserId = _accountId;
                    EnterLiveVideo.TerminalId = terminalId;
                    EnterLiveVideo.MessageId = messageId;
                    EnterLiveVideo.Source = source;

					Message m = _clientLeaf?.Send(EnterLiveVideo);
					if (m != null)
					{
                        var result = ResultMessage.Convert(m);
                        // The expiry check reads the generic result code before the same reply is
                        // parsed again for channels.
                        if (result == CCR.ShareTerminalVideoExpired)
                        {
                            return new PlayShareTerminalVideoResult(true, TerminalOnlineStatus.Offline, false,null);
                        }
                        // The reply is converted a second time, as an OpenTerminalLiveResult, to
                        // pull the stream URLs. An empty list falls through to the Offline result.
                        var channelUrls = ConvertToChannelList(terminalId, m);
						if (channelUrls.Any())
						{
                            return new PlayShareTerminalVideoResult(false, TerminalOnlineStatus.Live,true,new LiveChannelDatas(terminalId,channelUrls,TerminalOnlineStatus.Live));
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.WriteLineError($"Play Live Video Error:{ex}");
			}

            return new PlayShareTerminalVideoResult(false, TerminalOnlineStatus.Offline, false, null);
        }

		/// <summary>
		/// 获取终端直播URL
		/// </summary>
		/// <param name="result"></param>
		/// <returns></returns>
		private List<UrlNotification> ConvertToChannelList(string terminalId, Message result)
		{
			// Returns an empty list, not null, when the reply does not convert or no channel has
			// an OK status and a non-empty URL.
			var channelUrls = new List<UrlNotification>();

			var messageResult = OpenTerminalLiveResult.Convert(result);
			if (messageResult != null)
			{
				// Only the first OK entry of each channel type is used, so the list holds at most
				// two items: terminal first, then camera.
				var infos = messageResult.VideoStatusMessages.ToList();
				//终端流地址
				var terminalInfo = infos.FirstOrDefault(c => c.Status == OpenVideoStatus.Ok && c.Channel.ChannelDescription == ChannelDescription.Terminal);
				//摄像头流地址
				var cameraInfo = infos.FirstOrDefault(c => c.Status == OpenVideoStatus.Ok && c.Channel.ChannelDescription == ChannelDescription.Camera);

				if (terminalInfo != null)
				{
					// The URL is null-checked through the channel, so an entry whose channel has
					// no URL adds nothing.
					var ci = terminalInfo.Channel;
					if (!string.IsNullOrEmpty(ci?.Url))
					{
						var urlNotification = new UrlNotification
						{
							Id = terminalId,
							LiveUrl = ci.Url,
							OpenStatus = terminalInfo.Status,
							Description = ChannelDescription.Terminal,
							TerminalSource = terminalInfo.TerminalSource
						};
						channelUrls.Add(urlNotification);
						Logger.WriteLineInfo("Share LIVE:Terminal URL:" + ci.Url);
					}
				}
				
				if(cameraInfo != null)
				{
					var ci = cameraInfo.Channel;
					if (!string.IsNullOrEmpty(ci?.Url))
					{
						var urlNotification = new UrlNotification
						{
							Id = terminalId,
							LiveUrl = ci.Url,
							OpenStatus = cameraInfo.Status,
							Description = ChannelDescription.Camera,
							TerminalSource = cameraInfo.TerminalSource
						};
						channelUrls.Add(urlNotification);
						Logger.WriteLineInfo("Share LIVE:Camera URL:" + ci.Url);
					}
				}
			}

			return channelUrls;
		}

		private void OnMessageArrived(object sender, Message e)
		{
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			// Clears the account id and connection, so later request calls have no connection to
			// use; the platform manager reference is kept.
			_accountId = string.Empty;

			if (_clientLeaf != null)
			{ 
				// Detaching must happen before the field is cleared, because it needs the leaf
				// that Initialize subscribed to.
				_clientLeaf.MessageArrived -= OnMessageArrived;
			}

			_clientLeaf = null;
		}

        /// <summary>
        /// 获取终端是否在线
        /// </summary>
        public Interfaces.Data.TerminalInfo GetTerminalLiveInfo(string terminalId)
		{
			// A null or empty id skips the request and returns null.
			if (!string.IsNullOrEmpty(terminalId))
			{
				try
				{
					using (GetTerminalLiveInfoResquest3 terminalInfoResquest = MessagePool.GetMessage<GetTerminalLiveInfoResquest3>())
					{
						terminalInfoResquest.TerminalId = terminalId;
						Message m = _clientLeaf?.Send(terminalInfoResquest);
						if (m != null)
						{
							//判断服务不在线
							var result = ResultMessage.Convert(m);
							// SessionUnauthenticated on the reply is raised as
							// TerminalNotOnlineException instead of reading the live info.
							if (result == CCR.SessionUnauthenticated)
							{
								throw new TerminalNotOnlineException();
							}
							var liveResult = GetTerminalLiveInfoResult3.Convert(m);
                            if (liveResult != null)
							{
								// A terminal with neither the terminal stream nor the camera
								// stream enabled is reported the same way, by exception rather
								// than by a null return.
								if (!liveResult.TerminalLiveEnabled && !liveResult.CameraLiveEnabled)
								{
									throw new TerminalNotOnlineException();
								}
                                // Both the RTMP-side sizes and the RTC-side sizes and support flag
                                // are copied, so the caller can size the view for either protocol.
                                return new Interfaces.Data.TerminalInfo()
                                {
                                    TerminalLiveEnabled = liveResult.TerminalLiveEnabled,
                                    CameraLiveEnabled = liveResult.CameraLiveEnabled,
                                    IsMergeChannel = liveResult.IsMergeChannel,
                                    TerminalWidth = liveResult.TerminalWidth,
                                    TerminalHeight = liveResult.TerminalHeight,
                                    CameraWidth = liveResult.CameraWidth,
                                    CameraHeight = liveResult.CameraHeight,
                                    IsSupportRtc = liveResult.IsSupportRtc,
                                    RtcTerminalWidth = liveResult.RtcTerminalWidth,
                                    RtcTerminalHeight = liveResult.RtcTerminalHeight,
                                    RtcCameraWidth = liveResult.RtcCameraWidth,
                                    RtcCameraHeight = liveResult.RtcCameraHeight
                                };
                            }
						}
					}
				}
				catch(TerminalNotOnlineException ex)
				{
					// This exception type reaches the caller. The next handler logs any other
					// exception, and the method then returns null.
					throw ex;
				}
				catch (Exception ex)
				{
                    Logger.WriteLineError($"Checke Terminal Online State Error:{ex}");
				}
			}

            return null;
        }

        /// <summary>
        /// 获取是否是Rtc方式播放
        /// </summary>
        /// <returns></returns>
        public LiveProtocol GetServerLiveProtocol()
        {
            using (GetLiveProtocolRequest1 request=MessagePool.GetMessage<GetLiveProtocolRequest1>())
            {
                request.AccountId = _accountId;
                // Sends this assembly's version string together with the account id.
                request.Version = GetType().Assembly.GetName().Version.ToString();
                var result = _clientLeaf.Send(request);
                var liveProtocolResult = GetLiveProtocolResult.Convert(result);
                if (liveProtocolResult != null)
                {
                    return liveProtocolResult.LiveProtocol;
                }
            }
            // RTMP is the fallback when the reply does not convert; send errors are not caught
            // here.
            return LiveProtocol.RTMP;
        }

        /// <summary>
        /// 获取Rtc测试信息
        /// </summary>
        public RtcTestInfo GetRtcTestInfo()
        {
                using (GetLiveRoomSignRequest request = MessagePool.GetMessage<GetLiveRoomSignRequest>())
                {
                    // The account id is sent as the room id and is passed again to RtcTestInfo
                    // along with the room number, app id and user sign from the reply.
                    request.RoomId = _accountId;
                    var result = _clientLeaf.Send(request);
                    var liveResult = GetLiveRoomSignResult.Convert(result);
                    if (liveResult != null)
                    {
                        int integerRoomId = liveResult.IntegerRoomId;
                        int appId = liveResult.AppId;
                        string userSign = liveResult.UserSign;
                        return new RtcTestInfo(integerRoomId, appId, userSign, _accountId);
                    }
                }
            // Null when the reply does not convert; send errors reach the caller.
            return null;
        }

        /// <summary>
        /// 获取Rtmp测试信息
        /// </summary>
        public RtmpTestInfo GetRtmpTestInfo()
        {
            using (GetTestLiveUrlRequest request=MessagePool.GetMessage<GetTestLiveUrlRequest>())
            {
                // The account id is sent as the terminal name. The reply's upload and pull URLs
                // are returned as a pair, or null if the reply does not convert.
                request.TerminalName = _accountId;
                var result = _clientLeaf.Send(request);
                var liveResult = GetTestLiveUrlResult.Convert(result);
                if (liveResult != null)
                {
                    string upLoadUrl = liveResult.UpLoadUrl;
                    string pullLiveUrl = liveResult.PullLiveUrl;
                    return new RtmpTestInfo(upLoadUrl, pullLiveUrl);
                }
            }
            return null;
        }

        /// <summary>
        /// 获取直播地址
        /// </summary>
        /// <returns></returns>
        public List<string> GetUrl(string UserId, string TerminalId, LoginSource Source, FeatureSource FeatureSource)
        {
            // Sends the account id, terminal, login source and feature source; send errors are not
            // caught here.
            using (GetTerminalLiveUrlsRequest terminalInfoResquest = MessagePool.GetMessage<GetTerminalLiveUrlsRequest>())
            {
                terminalInfoResquest.UserId = _accountId;
                terminalInfoResquest.TerminalId = TerminalId;
                terminalInfoResquest.Source = Source;
                terminalInfoResquest.FeatureSource = FeatureSource;
                var result = _clientLeaf.Send(terminalInfoResquest);
                var liveResult = GetTerminalLiveUrlsResult.Convert(result);
                if (liveResult!=null)
                {
                    var url = liveResult.HttpUrl;
                    // The reply's single HTTP URL is wrapped in a one-item list; the method
                    // returns null when the reply does not convert.
                    return new List<string>() { url };
                }
            }
            return null;
        }
    }
}
