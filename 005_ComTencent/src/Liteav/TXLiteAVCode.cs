/*
 * Exposes the numeric error, event and warning codes of a bound Java class as C# constants, so
 * managed code can compare the integer codes it receives against named values. Each constant has a
 * Register attribute naming the matching Java static field, but its value is a C# const literal:
 * it is fixed when a using assembly is compiled and is never read from Java at run time. ERR_
 * values are negative, except ErrNull at 0, while EVT_ and WARNING_ values are positive. The
 * members after the constants bind the type to its Java class through one shared JniPeerMembers
 * instance, which the class-handle properties and the no-argument constructor all read.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Tencent.Liteav {
	/// <summary>
	/// Binds this managed type to the named Java class. DoNotGenerateAcw=true means no Android
	/// Callable Wrapper is produced, because the Java class already exists and this type only wraps
	/// it.
	/// </summary>
	[Register ("com/tencent/liteav/TXLiteAVCode", DoNotGenerateAcw=true)]
	public class TXLiteAVCode : Java.Lang.Object {
		/// <summary>
		/// Constants are listed by their Java field names, not by value, so neighbouring lines can
		/// come from unrelated numeric ranges. Here -3331 belongs to the -3301 to -3336 group,
		/// while the next line, -1304, belongs to the -13xx group.
		/// </summary>
		[Register ("ERR_ACCIP_LIST_EMPTY")]
		public const int ErrAccipListEmpty = -3331;
		/// <summary>
		/// The -13xx errors in this class run from -1301 to -1309 and from -1313 to -1328, with no
		/// values in between. Their names cover camera, microphone, speaker, encoding, screen
		/// capture and RTMP push.
		/// </summary>
		[Register ("ERR_AUDIO_ENCODE_FAIL")]
		public const int ErrAudioEncodeFail = -1304;
		[Register ("ERR_BUFFER_TYPE_UNSUPPORTED")]
		public const int ErrBufferTypeUnsupported = -1328;
		[Register ("ERR_CAMERA_NOT_AUTHORIZED")]
		public const int ErrCameraNotAuthorized = -1314;
		[Register ("ERR_CAMERA_OCCUPY")]
		public const int ErrCameraOccupy = -1316;
		[Register ("ERR_CAMERA_SET_PARAM_FAIL")]
		public const int ErrCameraSetParamFail = -1315;
		[Register ("ERR_CAMERA_START_FAIL")]
		public const int ErrCameraStartFail = -1301;
		[Register ("ERR_CLOUD_MIX_TRANSCODING_REQUEST_TIME_OUT")]
		public const int ErrCloudMixTranscodingRequestTimeOut = -3322;
		[Register ("ERR_CLOUD_MIX_TRANSCODING_SERVER_FAILED")]
		public const int ErrCloudMixTranscodingServerFailed = -3324;
		[Register ("ERR_CONNECT_OTHER_ROOM_AS_AUDIENCE")]
		public const int ErrConnectOtherRoomAsAudience = -3330;
		/// <summary>
		/// Only five errors, -4001 to -4005, use the -400x range. They are spread across the
		/// alphabetical list: here, at ErrMixParamInvalid, at ErrRequestAccByHostIp, at
		/// ErrRequestQueryConfigTimeout and at ErrUserDefineRecordIdInvalid.
		/// </summary>
		[Register ("ERR_CUSTOM_STREAM_INVALID")]
		public const int ErrCustomStreamInvalid = -4002;
		[Register ("ERR_ENTER_ROOM_PARAM_NULL")]
		public const int ErrEnterRoomParamNull = -3316;
		/// <summary>
		/// The -23xx group runs without gaps from -2301 to -2309. For example, ErrFileNotFound is
		/// -2303 and ErrRtmpAccFetchStreamFail is -2309.
		/// </summary>
		[Register ("ERR_FILE_NOT_FOUND")]
		public const int ErrFileNotFound = -2303;
		[Register ("ERR_GET_RTMP_ACC_URL_FAIL")]
		public const int ErrGetRtmpAccUrlFail = -2302;
		[Register ("ERR_GET_VODFILE_MEDIAINFO_FAIL")]
		public const int ErrGetVodfileMediainfoFail = -2306;
		[Register ("ERR_HEVC_DECODE_FAIL")]
		public const int ErrHevcDecodeFail = -2304;
		[Register ("ERR_MIC_NOT_AUTHORIZED")]
		public const int ErrMicNotAuthorized = -1317;
		[Register ("ERR_MIC_OCCUPY")]
		public const int ErrMicOccupy = -1319;
		[Register ("ERR_MIC_SET_PARAM_FAIL")]
		public const int ErrMicSetParamFail = -1318;
		[Register ("ERR_MIC_START_FAIL")]
		public const int ErrMicStartFail = -1302;
		[Register ("ERR_MIC_STOP_FAIL")]
		public const int ErrMicStopFail = -1320;
		[Register ("ERR_MIX_PARAM_INVALID")]
		public const int ErrMixParamInvalid = -4004;
		/// <summary>
		/// ErrNull is the only ERR_ constant that is not negative. A caller that treats `code &lt;
		/// 0` as failure will therefore read 0 as success, and a switch over error codes needs this
		/// case only if 0 is actually delivered.
		/// </summary>
		[Register ("ERR_NULL")]
		public const int ErrNull = 0;
		[Register ("ERR_PIXEL_FORMAT_UNSUPPORTED")]
		public const int ErrPixelFormatUnsupported = -1327;
		/// <summary>
		/// -2301, -2307 and -2308 all relate to playing a live stream, even though alphabetical
		/// order puts them next to each other only by chance of naming.
		/// </summary>
		[Register ("ERR_PLAY_LIVE_STREAM_NET_DISCONNECT")]
		public const int ErrPlayLiveStreamNetDisconnect = -2301;
		[Register ("ERR_PLAY_LIVE_STREAM_SERVER_REFUSE")]
		public const int ErrPlayLiveStreamServerRefuse = -2308;
		[Register ("ERR_PLAY_LIVE_STREAM_SWITCH_FAIL")]
		public const int ErrPlayLiveStreamSwitchFail = -2307;
		/// <summary>
		/// -3321 to -3324 share a pattern. Request time-outs for CDN publishing and cloud mix
		/// transcoding are -3321 and -3322, and server failures for the same two are -3323 and
		/// -3324.
		/// </summary>
		[Register ("ERR_PUBLISH_CDN_STREAM_REQUEST_TIME_OUT")]
		public const int ErrPublishCdnStreamRequestTimeOut = -3321;
		[Register ("ERR_PUBLISH_CDN_STREAM_SERVER_FAILED")]
		public const int ErrPublishCdnStreamServerFailed = -3323;
		[Register ("ERR_REQUEST_ACC_BY_HOST_IP")]
		public const int ErrRequestAccByHostIp = -4005;
		[Register ("ERR_REQUEST_QUERY_CONFIG_TIMEOUT")]
		public const int ErrRequestQueryConfigTimeout = -4001;
		[Register ("ERR_ROOM_CONNECT_FAIL")]
		public const int ErrRoomConnectFail = -3304;
		/// <summary>
		/// The -33xx room errors run from -3301 to -3336 with no gaps. For example,
		/// ErrRoomEnterFail is -3301, ErrRoomHeartbeatFail is -3302 and the highest,
		/// ErrRoomRequestStopPublishingError, is -3336.
		/// </summary>
		[Register ("ERR_ROOM_ENTER_FAIL")]
		public const int ErrRoomEnterFail = -3301;
		[Register ("ERR_ROOM_HEARTBEAT_FAIL")]
		public const int ErrRoomHeartbeatFail = -3302;
		[Register ("ERR_ROOM_ID_INVALID")]
		public const int ErrRoomIdInvalid = -3318;
		/// <summary>
		/// -3329 sits among the room request errors by value. Its name sorts it after
		/// ErrRoomIdInvalid (-3318), which shows that name order and value order differ inside this
		/// group.
		/// </summary>
		[Register ("ERR_ROOM_REQUEST_AES_TOKEN_RETURN_ERROR")]
		public const int ErrRoomRequestAesTokenReturnError = -3329;
		[Register ("ERR_ROOM_REQUEST_AVSEAT_FAIL")]
		public const int ErrRoomRequestAvseatFail = -3305;
		[Register ("ERR_ROOM_REQUEST_CHANGE_ABILITY_TIMEOUT")]
		public const int ErrRoomRequestChangeAbilityTimeout = -3311;
		[Register ("ERR_ROOM_REQUEST_CLOSE_VIDEO_TIMEOUT")]
		public const int ErrRoomRequestCloseVideoTimeout = -3313;
		[Register ("ERR_ROOM_REQUEST_CONN_ROOM_INVALID_PARAM")]
		public const int ErrRoomRequestConnRoomInvalidParam = -3328;
		[Register ("ERR_ROOM_REQUEST_CONN_ROOM_TIMEOUT")]
		public const int ErrRoomRequestConnRoomTimeout = -3326;
		[Register ("ERR_ROOM_REQUEST_DISCONN_ROOM_TIMEOUT")]
		public const int ErrRoomRequestDisconnRoomTimeout = -3327;
		[Register ("ERR_ROOM_REQUEST_ENTER_ROOM_TIMEOUT")]
		public const int ErrRoomRequestEnterRoomTimeout = -3308;
		[Register ("ERR_ROOM_REQUEST_IP_FAIL")]
		public const int ErrRoomRequestIpFail = -3303;
		[Register ("ERR_ROOM_REQUEST_IP_TIMEOUT")]
		public const int ErrRoomRequestIpTimeout = -3307;
		[Register ("ERR_ROOM_REQUEST_QUIT_ROOM_TIMEOUT")]
		public const int ErrRoomRequestQuitRoomTimeout = -3325;
		[Register ("ERR_ROOM_REQUEST_SEND_JSON_CMD_TIMEOUT")]
		public const int ErrRoomRequestSendJsonCmdTimeout = -3332;
		[Register ("ERR_ROOM_REQUEST_SET_RECEIVE_TIMEOUT")]
		public const int ErrRoomRequestSetReceiveTimeout = -3314;
		/// <summary>
		/// Start and stop publishing each have a time-out/error pair. Start uses -3333 and -3334,
		/// and stop uses -3335 and -3336.
		/// </summary>
		[Register ("ERR_ROOM_REQUEST_START_PUBLISHING_ERROR")]
		public const int ErrRoomRequestStartPublishingError = -3334;
		[Register ("ERR_ROOM_REQUEST_START_PUBLISHING_TIMEOUT")]
		public const int ErrRoomRequestStartPublishingTimeout = -3333;
		[Register ("ERR_ROOM_REQUEST_STATUS_REPORT_TIMEOUT")]
		public const int ErrRoomRequestStatusReportTimeout = -3312;
		[Register ("ERR_ROOM_REQUEST_STOP_PUBLISHING_ERROR")]
		public const int ErrRoomRequestStopPublishingError = -3336;
		[Register ("ERR_ROOM_REQUEST_STOP_PUBLISHING_TIMEOUT")]
		public const int ErrRoomRequestStopPublishingTimeout = -3335;
		[Register ("ERR_ROOM_REQUEST_TOKEN_HTTPS_TIMEOUT")]
		public const int ErrRoomRequestTokenHttpsTimeout = -3306;
		[Register ("ERR_ROOM_REQUEST_TOKEN_INVALID_PARAMETER")]
		public const int ErrRoomRequestTokenInvalidParameter = -3315;
		[Register ("ERR_ROOM_REQUEST_VIDEO_DATA_ROOM_TIMEOUT")]
		public const int ErrRoomRequestVideoDataRoomTimeout = -3310;
		[Register ("ERR_ROOM_REQUEST_VIDEO_FLAG_TIMEOUT")]
		public const int ErrRoomRequestVideoFlagTimeout = -3309;
		[Register ("ERR_RTMP_ACC_FETCH_STREAM_FAIL")]
		public const int ErrRtmpAccFetchStreamFail = -2309;
		[Register ("ERR_RTMP_PUSH_INVALID_ADDRESS")]
		public const int ErrRtmpPushInvalidAddress = -1313;
		[Register ("ERR_RTMP_PUSH_NET_ALLADDRESS_FAIL")]
		public const int ErrRtmpPushNetAlladdressFail = -1324;
		[Register ("ERR_RTMP_PUSH_NET_DISCONNECT")]
		public const int ErrRtmpPushNetDisconnect = -1307;
		[Register ("ERR_RTMP_PUSH_NO_NETWORK")]
		public const int ErrRtmpPushNoNetwork = -1325;
		[Register ("ERR_RTMP_PUSH_SERVER_REFUSE")]
		public const int ErrRtmpPushServerRefuse = -1326;
		[Register ("ERR_SCREEN_CAPTURE_START_FAIL")]
		public const int ErrScreenCaptureStartFail = -1308;
		/// <summary>
		/// -7001 is the only ERR_ value in the -7xxx range. WarningAudioRecordingWriteFail is
		/// +7001, so the sign alone tells the two apart; comparing codes by absolute value would
		/// merge them.
		/// </summary>
		[Register ("ERR_SCREEN_CAPTURE_STOPPED")]
		public const int ErrScreenCaptureStopped = -7001;
		[Register ("ERR_SCREEN_CAPTURE_UNSURPORT")]
		public const int ErrScreenCaptureUnsurport = -1309;
		[Register ("ERR_SDK_APPID_INVALID")]
		public const int ErrSdkAppidInvalid = -3317;
		/// <summary>
		/// The -1010xx group holds seven values, -101000 to -101006. ErrServerAccTokenTimeout,
		/// listed last, is the lowest magnitude, -101000.
		/// </summary>
		[Register ("ERR_SERVER_ACC_LOCATIONID")]
		public const int ErrServerAccLocationid = -101005;
		[Register ("ERR_SERVER_ACC_ROOMID")]
		public const int ErrServerAccRoomid = -101004;
		[Register ("ERR_SERVER_ACC_ROOM_NOT_EXIST")]
		public const int ErrServerAccRoomNotExist = -101003;
		[Register ("ERR_SERVER_ACC_SIGN_ERROR")]
		public const int ErrServerAccSignError = -101001;
		[Register ("ERR_SERVER_ACC_SIGN_TIMEOUT")]
		public const int ErrServerAccSignTimeout = -101002;
		[Register ("ERR_SERVER_ACC_TOKEN_EORROR")]
		public const int ErrServerAccTokenEorror = -101006;
		[Register ("ERR_SERVER_ACC_TOKEN_TIMEOUT")]
		public const int ErrServerAccTokenTimeout = -101000;
		/// <summary>
		/// The -1020xx group runs from -102000 (ErrServerCenterSystemError) to -102058
		/// (ErrServerCenterPbSerialize), with every value in that range used once.
		/// </summary>
		[Register ("ERR_SERVER_CENTER_ADD_USER_FAILED")]
		public const int ErrServerCenterAddUserFailed = -102006;
		[Register ("ERR_SERVER_CENTER_ANOTHER_USER_PUSH_SUB_VIDEO")]
		public const int ErrServerCenterAnotherUserPushSubVideo = -102016;
		/// <summary>
		/// The CONN_ROOM constants fill -102031 through -102051 without gaps. For example,
		/// ErrServerCenterConnRoomNotSupport is -102031 and ErrServerCenterConnRoomInvalidSeq is
		/// -102051.
		/// </summary>
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_CANCEL_FAILED")]
		public const int ErrServerCenterConnRoomCancelFailed = -102045;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_CONNED_REACH_MAX_ROOM")]
		public const int ErrServerCenterConnRoomConnedReachMaxRoom = -102047;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_CONNED_ROOM_NOT_EXIST")]
		public const int ErrServerCenterConnRoomConnedRoomNotExist = -102046;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_CONNED_USER_DELETED")]
		public const int ErrServerCenterConnRoomConnedUserDeleted = -102049;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_CONNED_USER_FULL")]
		public const int ErrServerCenterConnRoomConnedUserFull = -102050;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_CONNED_USER_NOT_EXIST")]
		public const int ErrServerCenterConnRoomConnedUserNotExist = -102048;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_DECRYPT_SIG")]
		public const int ErrServerCenterConnRoomDecryptSig = -102037;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_FAILED")]
		public const int ErrServerCenterConnRoomFailed = -102044;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_INVALID_SEQ")]
		public const int ErrServerCenterConnRoomInvalidSeq = -102051;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_INVALID_SIG_TIME")]
		public const int ErrServerCenterConnRoomInvalidSigTime = -102040;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_NOT_CONNED")]
		public const int ErrServerCenterConnRoomNotConned = -102042;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_NOT_SUPPORT")]
		public const int ErrServerCenterConnRoomNotSupport = -102031;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_NO_KEY")]
		public const int ErrServerCenterConnRoomNoKey = -102038;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_NO_SIG")]
		public const int ErrServerCenterConnRoomNoSig = -102036;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_PARSE_SIG")]
		public const int ErrServerCenterConnRoomParseSig = -102039;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_REACH_MAX_NUM")]
		public const int ErrServerCenterConnRoomReachMaxNum = -102032;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_REACH_MAX_RETRY_TIMES")]
		public const int ErrServerCenterConnRoomReachMaxRetryTimes = -102033;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_REQ")]
		public const int ErrServerCenterConnRoomReq = -102035;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_REQ_TIMEOUT")]
		public const int ErrServerCenterConnRoomReqTimeout = -102034;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_SIG_GROUPID")]
		public const int ErrServerCenterConnRoomSigGroupid = -102041;
		[Register ("ERR_SERVER_CENTER_CONN_ROOM_USER_NOT_CONNED")]
		public const int ErrServerCenterConnRoomUserNotConned = -102043;
		[Register ("ERR_SERVER_CENTER_CREATE_ROOM_FAILED")]
		public const int ErrServerCenterCreateRoomFailed = -102002;
		[Register ("ERR_SERVER_CENTER_DECODE_JSON_FAIL")]
		public const int ErrServerCenterDecodeJsonFail = -102053;
		[Register ("ERR_SERVER_CENTER_FIND_USER_FAILED")]
		public const int ErrServerCenterFindUserFailed = -102007;
		[Register ("ERR_SERVER_CENTER_INVALID_PARAMETER")]
		public const int ErrServerCenterInvalidParameter = -102023;
		[Register ("ERR_SERVER_CENTER_INVALID_PARAMETER_SUB_VIDEO")]
		public const int ErrServerCenterInvalidParameterSubVideo = -102012;
		[Register ("ERR_SERVER_CENTER_INVALID_ROLE")]
		public const int ErrServerCenterInvalidRole = -102055;
		/// <summary>
		/// Two names differ only by an underscore: ErrServerCenterInvalidRoomid is -102001 and
		/// ErrServerCenterInvalidRoomId is -102029. They are separate codes, so matching one does
		/// not match the other.
		/// </summary>
		[Register ("ERR_SERVER_CENTER_INVALID_ROOMID")]
		public const int ErrServerCenterInvalidRoomid = -102001;
		[Register ("ERR_SERVER_CENTER_INVALID_ROOM_ID")]
		public const int ErrServerCenterInvalidRoomId = -102029;
		/// <summary>
		/// The I_FRAME constants are the consecutive values -102024 to -102028.
		/// ErrServerCenterIFrameUnknowType, listed last of the five, holds the lowest magnitude.
		/// </summary>
		[Register ("ERR_SERVER_CENTER_I_FRAME_DEST_USER_NOT_EXIST")]
		public const int ErrServerCenterIFrameDestUserNotExist = -102026;
		[Register ("ERR_SERVER_CENTER_I_FRAME_INVALID_PACKET")]
		public const int ErrServerCenterIFrameInvalidPacket = -102025;
		[Register ("ERR_SERVER_CENTER_I_FRAME_ROOM_TOO_BIG")]
		public const int ErrServerCenterIFrameRoomTooBig = -102027;
		[Register ("ERR_SERVER_CENTER_I_FRAME_RPS_INVALID_PARAMETER")]
		public const int ErrServerCenterIFrameRpsInvalidParameter = -102028;
		[Register ("ERR_SERVER_CENTER_I_FRAME_UNKNOW_TYPE")]
		public const int ErrServerCenterIFrameUnknowType = -102024;
		[Register ("ERR_SERVER_CENTER_LOCATION_NOT_EXIST")]
		public const int ErrServerCenterLocationNotExist = -102009;
		[Register ("ERR_SERVER_CENTER_NOT_PUSH_SUB_VIDEO")]
		public const int ErrServerCenterNotPushSubVideo = -102017;
		[Register ("ERR_SERVER_CENTER_NO_PRIVILEDGE_CREATE_ROOM")]
		public const int ErrServerCenterNoPriviledgeCreateRoom = -102010;
		[Register ("ERR_SERVER_CENTER_NO_PRIVILEDGE_ENTER_ROOM")]
		public const int ErrServerCenterNoPriviledgeEnterRoom = -102011;
		[Register ("ERR_SERVER_CENTER_NO_PRIVILEDGE_PUSH_SUB_VIDEO")]
		public const int ErrServerCenterNoPriviledgePushSubVideo = -102015;
		[Register ("ERR_SERVER_CENTER_NO_PRIVILEDGE_PUSH_VIDEO")]
		public const int ErrServerCenterNoPriviledgePushVideo = -102013;
		[Register ("ERR_SERVER_CENTER_NO_PRIVILEDGE_REQUEST_VIDEO")]
		public const int ErrServerCenterNoPriviledgeRequestVideo = -102019;
		[Register ("ERR_SERVER_CENTER_PB_SERIALIZE")]
		public const int ErrServerCenterPbSerialize = -102058;
		[Register ("ERR_SERVER_CENTER_REACH_PROXY_MAX")]
		public const int ErrServerCenterReachProxyMax = -102056;
		[Register ("ERR_SERVER_CENTER_RECORDID_STORE")]
		public const int ErrServerCenterRecordidStore = -102057;
		[Register ("ERR_SERVER_CENTER_ROOM_FULL")]
		public const int ErrServerCenterRoomFull = -102052;
		[Register ("ERR_SERVER_CENTER_ROOM_ID_TOO_LONG")]
		public const int ErrServerCenterRoomIdTooLong = -102030;
		[Register ("ERR_SERVER_CENTER_ROOM_NOT_EXIST")]
		public const int ErrServerCenterRoomNotExist = -102005;
		[Register ("ERR_SERVER_CENTER_ROUTE_TABLE_ERROR")]
		public const int ErrServerCenterRouteTableError = -102014;
		[Register ("ERR_SERVER_CENTER_SIGN_ERROR")]
		public const int ErrServerCenterSignError = -102003;
		[Register ("ERR_SERVER_CENTER_SIGN_TIMEOUT")]
		public const int ErrServerCenterSignTimeout = -102004;
		[Register ("ERR_SERVER_CENTER_SWITCH_TERMINATION_FREQUENTLY")]
		public const int ErrServerCenterSwitchTerminationFrequently = -102008;
		[Register ("ERR_SERVER_CENTER_SYSTEM_ERROR")]
		public const int ErrServerCenterSystemError = -102000;
		[Register ("ERR_SERVER_CENTER_UNKNOWN_SUB_CMD")]
		public const int ErrServerCenterUnknownSubCmd = -102054;
		[Register ("ERR_SERVER_CENTER_USER_WAS_DELETED")]
		public const int ErrServerCenterUserWasDeleted = -102018;
		/// <summary>
		/// The -1000xx group covers -100000 (ErrServerInfoUnpackingError) to -100018
		/// (ErrServerInfoEcdhGetTinyid), and each value in that range appears once.
		/// </summary>
		[Register ("ERR_SERVER_INFO_ALLOCATE_ACCESS_FAILED")]
		public const int ErrServerInfoAllocateAccessFailed = -100002;
		[Register ("ERR_SERVER_INFO_BAD_ROOMID")]
		public const int ErrServerInfoBadRoomid = -100010;
		[Register ("ERR_SERVER_INFO_BAD_SCENE_OR_ROLE")]
		public const int ErrServerInfoBadSceneOrRole = -100011;
		[Register ("ERR_SERVER_INFO_DATABASE")]
		public const int ErrServerInfoDatabase = -100009;
		[Register ("ERR_SERVER_INFO_ECDH_GET_KEY")]
		public const int ErrServerInfoEcdhGetKey = -100017;
		[Register ("ERR_SERVER_INFO_ECDH_GET_TINYID")]
		public const int ErrServerInfoEcdhGetTinyid = -100018;
		[Register ("ERR_SERVER_INFO_GENERATE_KEN_ERROR")]
		public const int ErrServerInfoGenerateKenError = -100007;
		[Register ("ERR_SERVER_INFO_GENERATE_SIGN_FAILED")]
		public const int ErrServerInfoGenerateSignFailed = -100003;
		[Register ("ERR_SERVER_INFO_GENERATE_TOKEN_ERROR")]
		public const int ErrServerInfoGenerateTokenError = -100008;
		[Register ("ERR_SERVER_INFO_INVALID")]
		public const int ErrServerInfoInvalid = -100016;
		[Register ("ERR_SERVER_INFO_INVALID_COMMAND")]
		public const int ErrServerInfoInvalidCommand = -100005;
		[Register ("ERR_SERVER_INFO_LACK_SDKAPPID")]
		public const int ErrServerInfoLackSdkappid = -100015;
		[Register ("ERR_SERVER_INFO_PRIVILEGE_FLAG_ERROR")]
		public const int ErrServerInfoPrivilegeFlagError = -100006;
		[Register ("ERR_SERVER_INFO_ROOMID_EXCHANGE_FAILED")]
		public const int ErrServerInfoRoomidExchangeFailed = -100012;
		[Register ("ERR_SERVER_INFO_SERVICE_SUSPENDED")]
		public const int ErrServerInfoServiceSuspended = -100013;
		[Register ("ERR_SERVER_INFO_STRGROUP_HAS_INVALID_CHARS")]
		public const int ErrServerInfoStrgroupHasInvalidChars = -100014;
		[Register ("ERR_SERVER_INFO_TOKEN_ERROR")]
		public const int ErrServerInfoTokenError = -100001;
		[Register ("ERR_SERVER_INFO_TOKEN_TIMEOUT")]
		public const int ErrServerInfoTokenTimeout = -100004;
		[Register ("ERR_SERVER_INFO_UNPACKING_ERROR")]
		public const int ErrServerInfoUnpackingError = -100000;
		/// <summary>
		/// The -70xxx group, unlike the others, is sparse. Its values range from -70001 to -70500
		/// with large gaps, for example -70020 and then -70051, so it cannot be treated as a
		/// contiguous range.
		/// </summary>
		[Register ("ERR_SERVER_SSO_ACCOUNT_EXCEED_PURCHASES")]
		public const int ErrServerSsoAccountExceedPurchases = -70398;
		[Register ("ERR_SERVER_SSO_ACCOUNT_IN_BLACKLIST")]
		public const int ErrServerSsoAccountInBlacklist = -70051;
		[Register ("ERR_SERVER_SSO_APPID_ERROR")]
		public const int ErrServerSsoAppidError = -70252;
		[Register ("ERR_SERVER_SSO_APPID_NOT_FOUND")]
		public const int ErrServerSsoAppidNotFound = -70020;
		[Register ("ERR_SERVER_SSO_APPID_NOT_MATCH")]
		public const int ErrServerSsoAppidNotMatch = -70014;
		[Register ("ERR_SERVER_SSO_INTERNAL_ERROR")]
		public const int ErrServerSsoInternalError = -70500;
		[Register ("ERR_SERVER_SSO_INVALID_LOGIN_STATUS")]
		public const int ErrServerSsoInvalidLoginStatus = -70221;
		[Register ("ERR_SERVER_SSO_LIMITED_BY_SECURITY")]
		public const int ErrServerSsoLimitedBySecurity = -70114;
		[Register ("ERR_SERVER_SSO_SIG_EXPIRED")]
		public const int ErrServerSsoSigExpired = -70001;
		[Register ("ERR_SERVER_SSO_SIG_INVALID")]
		public const int ErrServerSsoSigInvalid = -70052;
		/// <summary>
		/// The eight numbered signature-verification failures map in order onto -70003 through
		/// -70010. For example, suffix 5 gives -70007 and suffix 8 gives -70010.
		/// </summary>
		[Register ("ERR_SERVER_SSO_SIG_VERIFICATION_FAILED_1")]
		public const int ErrServerSsoSigVerificationFailed1 = -70003;
		[Register ("ERR_SERVER_SSO_SIG_VERIFICATION_FAILED_2")]
		public const int ErrServerSsoSigVerificationFailed2 = -70004;
		[Register ("ERR_SERVER_SSO_SIG_VERIFICATION_FAILED_3")]
		public const int ErrServerSsoSigVerificationFailed3 = -70005;
		[Register ("ERR_SERVER_SSO_SIG_VERIFICATION_FAILED_4")]
		public const int ErrServerSsoSigVerificationFailed4 = -70006;
		[Register ("ERR_SERVER_SSO_SIG_VERIFICATION_FAILED_5")]
		public const int ErrServerSsoSigVerificationFailed5 = -70007;
		[Register ("ERR_SERVER_SSO_SIG_VERIFICATION_FAILED_6")]
		public const int ErrServerSsoSigVerificationFailed6 = -70008;
		[Register ("ERR_SERVER_SSO_SIG_VERIFICATION_FAILED_7")]
		public const int ErrServerSsoSigVerificationFailed7 = -70009;
		[Register ("ERR_SERVER_SSO_SIG_VERIFICATION_FAILED_8")]
		public const int ErrServerSsoSigVerificationFailed8 = -70010;
		/// <summary>
		/// -70013 and -70014 sit just after the numbered verification failures, and -70017 and
		/// -70018 follow further on. Only -70011, -70012, -70015 and -70016 are unused between
		/// -70003 and -70018.
		/// </summary>
		[Register ("ERR_SERVER_SSO_SIG_VERIFICATION_ID_NOT_MATCH")]
		public const int ErrServerSsoSigVerificationIdNotMatch = -70013;
		[Register ("ERR_SERVER_SSO_TICKET_EXPIRED")]
		public const int ErrServerSsoTicketExpired = -70347;
		[Register ("ERR_SERVER_SSO_TICKET_VERIFICATION_FAILED")]
		public const int ErrServerSsoTicketVerificationFailed = -70346;
		[Register ("ERR_SERVER_SSO_VERIFICATION_EXPIRED")]
		public const int ErrServerSsoVerificationExpired = -70017;
		[Register ("ERR_SERVER_SSO_VERIFICATION_FAILED")]
		public const int ErrServerSsoVerificationFailed = -70018;
		/// <summary>
		/// The speaker errors are -1321 to -1323. They fill the gap between the microphone errors,
		/// which end at -1320, and the RTMP push errors at -1324 to -1326.
		/// </summary>
		[Register ("ERR_SPEAKER_SET_PARAM_FAIL")]
		public const int ErrSpeakerSetParamFail = -1322;
		[Register ("ERR_SPEAKER_START_FAIL")]
		public const int ErrSpeakerStartFail = -1321;
		[Register ("ERR_SPEAKER_STOP_FAIL")]
		public const int ErrSpeakerStopFail = -1323;
		/// <summary>
		/// -1305 and -1306 sit between the encode failures (-1303, -1304) and
		/// ErrRtmpPushNetDisconnect (-1307) in value order.
		/// </summary>
		[Register ("ERR_UNSUPPORTED_RESOLUTION")]
		public const int ErrUnsupportedResolution = -1305;
		[Register ("ERR_UNSUPPORTED_SAMPLERATE")]
		public const int ErrUnsupportedSamplerate = -1306;
		[Register ("ERR_USER_DEFINE_RECORD_ID_INVALID")]
		public const int ErrUserDefineRecordIdInvalid = -4003;
		[Register ("ERR_USER_ID_INVALID")]
		public const int ErrUserIdInvalid = -3319;
		[Register ("ERR_USER_SIG_INVALID")]
		public const int ErrUserSigInvalid = -3320;
		[Register ("ERR_VIDEO_ENCODE_FAIL")]
		public const int ErrVideoEncodeFail = -1303;
		[Register ("ERR_VOD_DECRYPT_FAIL")]
		public const int ErrVodDecryptFail = -2305;
		/// <summary>
		/// EVT_ constants start here, and all of them are positive. The 10xx, 20xx and 80xx
		/// prefixes group them, and 2030 and 2031 are the highest values in the 20xx group.
		/// </summary>
		[Register ("EVT_AUDIO_DEVICE_ROUTE_CHANGED")]
		public const int EvtAudioDeviceRouteChanged = 2030;
		[Register ("EVT_AUDIO_JITTER_STATE_FIRST_LOADING")]
		public const int EvtAudioJitterStateFirstLoading = 2023;
		[Register ("EVT_AUDIO_JITTER_STATE_FIRST_PLAY")]
		public const int EvtAudioJitterStateFirstPlay = 2026;
		[Register ("EVT_AUDIO_JITTER_STATE_LOADING")]
		public const int EvtAudioJitterStateLoading = 2024;
		[Register ("EVT_AUDIO_JITTER_STATE_PLAYING")]
		public const int EvtAudioJitterStatePlaying = 2025;
		/// <summary>
		/// The camera events 1023 to 1025 sit near the room events by value, not near
		/// EvtCameraStartSucc, which is 1003.
		/// </summary>
		[Register ("EVT_CAMERA_AVAILABLE")]
		public const int EvtCameraAvailable = 1024;
		[Register ("EVT_CAMERA_CLOSE")]
		public const int EvtCameraClose = 1025;
		[Register ("EVT_CAMERA_REMOVED")]
		public const int EvtCameraRemoved = 1023;
		[Register ("EVT_CAMERA_START_SUCC")]
		public const int EvtCameraStartSucc = 1003;
		/// <summary>
		/// The 20xx events run from 2001 to 2031. Play-side names such as
		/// EvtPlayLiveStreamConnectSucc (2001) and EvtVodPlayPrepared (2013) share this range.
		/// </summary>
		[Register ("EVT_DOWN_CHANGE_RESOLUTION")]
		public const int EvtDownChangeResolution = 2009;
		[Register ("EVT_FIRST_FRAME_AVAILABLE")]
		public const int EvtFirstFrameAvailable = 1007;
		[Register ("EVT_GET_VODFILE_MEDIAINFO_SUCC")]
		public const int EvtGetVodfileMediainfoSucc = 2010;
		[Register ("EVT_HW_DECODER_START_SUCC")]
		public const int EvtHwDecoderStartSucc = 2021;
		[Register ("EVT_HW_ENCODER_START_SUCC")]
		public const int EvtHwEncoderStartSucc = 1027;
		[Register ("EVT_LOCAL_RECORD_PROGRESS")]
		public const int EvtLocalRecordProgress = 1030;
		[Register ("EVT_LOCAL_RECORD_RESULT")]
		public const int EvtLocalRecordResult = 1029;
		[Register ("EVT_MIC_RELEASE_SUCC")]
		public const int EvtMicReleaseSucc = 2029;
		[Register ("EVT_MIC_START_SUCC")]
		public const int EvtMicStartSucc = 2027;
		[Register ("EVT_PLAY_GET_FLVSESSIONKEY")]
		public const int EvtPlayGetFlvsessionkey = 2031;
		[Register ("EVT_PLAY_GET_MESSAGE")]
		public const int EvtPlayGetMessage = 2012;
		[Register ("EVT_PLAY_GET_METADATA")]
		public const int EvtPlayGetMetadata = 2028;
		[Register ("EVT_PLAY_LIVE_STREAM_BEGIN")]
		public const int EvtPlayLiveStreamBegin = 2002;
		[Register ("EVT_PLAY_LIVE_STREAM_CONNECT_SUCC")]
		public const int EvtPlayLiveStreamConnectSucc = 2001;
		[Register ("EVT_PLAY_LIVE_STREAM_SWITCH_SUCC")]
		public const int EvtPlayLiveStreamSwitchSucc = 2015;
		[Register ("EVT_RENDER_FIRST_I_FRAME")]
		public const int EvtRenderFirstIFrame = 2003;
		/// <summary>
		/// Only three events use the 800x range: 8001, 8002 and 8003. Their names describe IP
		/// request, connection and AV seat steps.
		/// </summary>
		[Register ("EVT_ROOM_CONNECT_SUCC")]
		public const int EvtRoomConnectSucc = 8002;
		[Register ("EVT_ROOM_ENTER")]
		public const int EvtRoomEnter = 1018;
		/// <summary>
		/// EvtRoomEnterFailed and EvtSnapshotComplete below both equal 1022. A code of 1022 cannot
		/// be told apart by value alone, and a C# switch cannot list both as separate case labels
		/// because duplicate case values do not compile.
		/// </summary>
		[Register ("EVT_ROOM_ENTER_FAILED")]
		public const int EvtRoomEnterFailed = 1022;
		[Register ("EVT_ROOM_EXIT")]
		public const int EvtRoomExit = 1019;
		[Register ("EVT_ROOM_NEED_REENTER")]
		public const int EvtRoomNeedReenter = 1021;
		[Register ("EVT_ROOM_REQUEST_AVSEAT_SUCC")]
		public const int EvtRoomRequestAvseatSucc = 8003;
		[Register ("EVT_ROOM_REQUEST_IP_SUCC")]
		public const int EvtRoomRequestIpSucc = 8001;
		/// <summary>
		/// The room events are 1018 to 1022 and 1031 to 1034. EvtRoomUserlist (1020) and
		/// EvtRoomUserAudioState (1034) fall in different runs despite similar names.
		/// </summary>
		[Register ("EVT_ROOM_USERLIST")]
		public const int EvtRoomUserlist = 1020;
		[Register ("EVT_ROOM_USER_AUDIO_STATE")]
		public const int EvtRoomUserAudioState = 1034;
		[Register ("EVT_ROOM_USER_ENTER")]
		public const int EvtRoomUserEnter = 1031;
		[Register ("EVT_ROOM_USER_EXIT")]
		public const int EvtRoomUserExit = 1032;
		[Register ("EVT_ROOM_USER_VIDEO_STATE")]
		public const int EvtRoomUserVideoState = 1033;
		[Register ("EVT_RTMP_PUSH_BEGIN")]
		public const int EvtRtmpPushBegin = 1002;
		[Register ("EVT_RTMP_PUSH_CONNECT_SUCC")]
		public const int EvtRtmpPushConnectSucc = 1001;
		[Register ("EVT_RTMP_PUSH_PUBLISH_START")]
		public const int EvtRtmpPushPublishStart = 1026;
		[Register ("EVT_SCREEN_CAPTURE_SUCC")]
		public const int EvtScreenCaptureSucc = 1004;
		/// <summary>
		/// Same value as EvtRoomEnterFailed above (1022). Code that maps 1022 to a name will get
		/// whichever of the two it checks first.
		/// </summary>
		[Register ("EVT_SNAPSHOT_COMPLETE")]
		public const int EvtSnapshotComplete = 1022;
		[Register ("EVT_START_VIDEO_DECODER")]
		public const int EvtStartVideoDecoder = 2008;
		[Register ("EVT_START_VIDEO_ENCODER")]
		public const int EvtStartVideoEncoder = 1008;
		[Register ("EVT_SW_DECODER_START_SUCC")]
		public const int EvtSwDecoderStartSucc = 2022;
		[Register ("EVT_SW_ENCODER_START_SUCC")]
		public const int EvtSwEncoderStartSucc = 1028;
		/// <summary>
		/// 1005 and 1006 are adjacent, but the resolution change (1005) comes before the bitrate
		/// change (1006) in value, the reverse of the name order.
		/// </summary>
		[Register ("EVT_UP_CHANGE_BITRATE")]
		public const int EvtUpChangeBitrate = 1006;
		[Register ("EVT_UP_CHANGE_RESOLUTION")]
		public const int EvtUpChangeResolution = 1005;
		[Register ("EVT_VIDEO_CHANGE_ROTATION")]
		public const int EvtVideoChangeRotation = 2011;
		[Register ("EVT_VIDEO_DECODER_CACHE_TOO_MANY_FRAMES")]
		public const int EvtVideoDecoderCacheTooManyFrames = 2020;
		[Register ("EVT_VIDEO_PLAY_BEGIN")]
		public const int EvtVideoPlayBegin = 2004;
		[Register ("EVT_VIDEO_PLAY_END")]
		public const int EvtVideoPlayEnd = 2006;
		[Register ("EVT_VIDEO_PLAY_LOADING")]
		public const int EvtVideoPlayLoading = 2007;
		[Register ("EVT_VIDEO_PLAY_PROGRESS")]
		public const int EvtVideoPlayProgress = 2005;
		[Register ("EVT_VOD_PLAY_DNS_RESOLVED")]
		public const int EvtVodPlayDnsResolved = 2018;
		[Register ("EVT_VOD_PLAY_FIRST_VIDEO_PACKET")]
		public const int EvtVodPlayFirstVideoPacket = 2017;
		[Register ("EVT_VOD_PLAY_LOADING_END")]
		public const int EvtVodPlayLoadingEnd = 2014;
		[Register ("EVT_VOD_PLAY_PREPARED")]
		public const int EvtVodPlayPrepared = 2013;
		[Register ("EVT_VOD_PLAY_SEEK_COMPLETE")]
		public const int EvtVodPlaySeekComplete = 2019;
		[Register ("EVT_VOD_PLAY_TCP_CONNECT_SUCC")]
		public const int EvtVodPlayTcpConnectSucc = 2016;
		/// <summary>
		/// WARNING_ constants start here, and all of them are positive. They fall in the 11xx,
		/// 12xx, 21xx, 30xx and 51xx runs, plus the single values 4000, 6001 and 7001.
		/// </summary>
		[Register ("WARNING_AUDIO_FRAME_DECODE_FAIL")]
		public const int WarningAudioFrameDecodeFail = 2102;
		/// <summary>
		/// +7001 matches ErrScreenCaptureStopped (-7001) in magnitude. Only the sign separates
		/// them.
		/// </summary>
		[Register ("WARNING_AUDIO_RECORDING_WRITE_FAIL")]
		public const int WarningAudioRecordingWriteFail = 7001;
		[Register ("WARNING_CAMERA_DEVICE_EMPTY")]
		public const int WarningCameraDeviceEmpty = 1111;
		[Register ("WARNING_HW_DECODER_START_FAIL")]
		public const int WarningHwDecoderStartFail = 2106;
		[Register ("WARNING_HW_ENCODER_START_FAIL")]
		public const int WarningHwEncoderStartFail = 1103;
		/// <summary>
		/// 6001 is the only warning in the 6xxx range.
		/// </summary>
		[Register ("WARNING_IGNORE_UPSTREAM_FOR_AUDIENCE")]
		public const int WarningIgnoreUpstreamForAudience = 6001;
		[Register ("WARNING_INSUFFICIENT_CAPTURE_FPS")]
		public const int WarningInsufficientCaptureFps = 1108;
		[Register ("WARNING_LIVE_STREAM_SERVER_RECONNECT")]
		public const int WarningLiveStreamServerReconnect = 2103;
		[Register ("WARNING_MICROPHONE_DEVICE_ABNORMAL")]
		public const int WarningMicrophoneDeviceAbnormal = 1204;
		[Register ("WARNING_MICROPHONE_DEVICE_EMPTY")]
		public const int WarningMicrophoneDeviceEmpty = 1201;
		[Register ("WARNING_MICROPHONE_NOT_AUTHORIZED")]
		public const int WarningMicrophoneNotAuthorized = 1203;
		[Register ("WARNING_NET_BUSY")]
		public const int WarningNetBusy = 1101;
		/// <summary>
		/// 3009 and 3010 end the 30xx run, which starts at WarningRtmpDnsFail (3001) and contains
		/// every value from 3001 to 3010.
		/// </summary>
		[Register ("WARNING_NO_STEAM_SOURCE_FAIL")]
		public const int WarningNoSteamSourceFail = 3010;
		[Register ("WARNING_PLAY_LIVE_STREAM_INFO_CONNECT_FAIL")]
		public const int WarningPlayLiveStreamInfoConnectFail = 3009;
		[Register ("WARNING_RECV_DATA_LAG")]
		public const int WarningRecvDataLag = 2104;
		[Register ("WARNING_REDUCE_CAPTURE_RESOLUTION")]
		public const int WarningReduceCaptureResolution = 1110;
		/// <summary>
		/// The 51xx warnings are 5101 to 5103. Reconnect is 5102, between disconnect (5101) and net
		/// busy (5103).
		/// </summary>
		[Register ("WARNING_ROOM_DISCONNECT")]
		public const int WarningRoomDisconnect = 5101;
		[Register ("WARNING_ROOM_NET_BUSY")]
		public const int WarningRoomNetBusy = 5103;
		[Register ("WARNING_ROOM_RECONNECT")]
		public const int WarningRoomReconnect = 5102;
		[Register ("WARNING_RTMP_DNS_FAIL")]
		public const int WarningRtmpDnsFail = 3001;
		[Register ("WARNING_RTMP_NO_DATA")]
		public const int WarningRtmpNoData = 3008;
		[Register ("WARNING_RTMP_READ_FAIL")]
		public const int WarningRtmpReadFail = 3007;
		[Register ("WARNING_RTMP_READ_WRITE_FAIL")]
		public const int WarningRtmpReadWriteFail = 3005;
		[Register ("WARNING_RTMP_SERVER_BREAK_CONNECT")]
		public const int WarningRtmpServerBreakConnect = 3004;
		/// <summary>
		/// This reconnect warning is 1102, in the 11xx run, while WarningLiveStreamServerReconnect
		/// is 2103 in the 21xx run. They are separate codes despite similar names.
		/// </summary>
		[Register ("WARNING_RTMP_SERVER_RECONNECT")]
		public const int WarningRtmpServerReconnect = 1102;
		[Register ("WARNING_RTMP_SEVER_CONN_FAIL")]
		public const int WarningRtmpSeverConnFail = 3002;
		[Register ("WARNING_RTMP_SHAKE_FAIL")]
		public const int WarningRtmpShakeFail = 3003;
		[Register ("WARNING_RTMP_WRITE_FAIL")]
		public const int WarningRtmpWriteFail = 3006;
		[Register ("WARNING_SPEAKER_DEVICE_ABNORMAL")]
		public const int WarningSpeakerDeviceAbnormal = 1205;
		[Register ("WARNING_SPEAKER_DEVICE_EMPTY")]
		public const int WarningSpeakerDeviceEmpty = 1202;
		/// <summary>
		/// 4000 is the only warning in the 4xxx range, and it is the only warning value ending in
		/// three zeros.
		/// </summary>
		[Register ("WARNING_START_CAPTURE_IGNORED")]
		public const int WarningStartCaptureIgnored = 4000;
		[Register ("WARNING_SW_DECODER_START_FAIL")]
		public const int WarningSwDecoderStartFail = 2109;
		[Register ("WARNING_SW_ENCODER_START_FAIL")]
		public const int WarningSwEncoderStartFail = 1109;
		/// <summary>
		/// The 21xx run has no 2107. It goes from 2106 (WarningHwDecoderStartFail) to 2108 (this
		/// one).
		/// </summary>
		[Register ("WARNING_VIDEO_DECODER_HW_TO_SW")]
		public const int WarningVideoDecoderHwToSw = 2108;
		[Register ("WARNING_VIDEO_ENCODER_SW_TO_HW")]
		public const int WarningVideoEncoderSwToHw = 1107;
		[Register ("WARNING_VIDEO_FRAME_DECODE_FAIL")]
		public const int WarningVideoFrameDecodeFail = 2101;
		[Register ("WARNING_VIDEO_PLAY_LAG")]
		public const int WarningVideoPlayLag = 2105;
		[Register ("WARNING_VIDEO_RENDER_FAIL")]
		public const int WarningVideoRenderFail = 2110;
		/// <summary>
		/// One shared JniPeerMembers instance, created once per type, resolves the Java class by
		/// its JNI name. Every property below and the constructor's instance calls go through it,
		/// so the name here must match the Register attribute on the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/tencent/liteav/TXLiteAVCode", typeof (TXLiteAVCode));
		/// <summary>
		/// Returns the raw JNI handle of the Java class, taken from the peer type held by _members.
		/// It yields the same value as ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hidden from the debugger and from code completion, because these properties serve the
		/// Java interop layer rather than callers of the code constants.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the same Java class handle as class_ref, read from _members on every call
		/// instead of being cached in a field.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the managed type recorded in _members, which is TXLiteAVCode because of the
		/// typeof argument passed when _members was created.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer argument tells the base class
		/// whether to take over, and later release, the incoming JNI reference or to leave it with
		/// the caller.
		/// </summary>
		protected TXLiteAVCode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <summary>
		/// Marks this constructor as the managed side of the Java no-argument constructor, whose
		/// JNI signature is ()V.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe TXLiteAVCode () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call starts with no handle, so a non-zero Handle here means a Java object
			// is already attached to this instance. Returning then avoids creating a second Java
			// object for the same wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Allocates the Java object. Passing GetType() rather than a fixed type lets a
				// managed subclass get a Java instance of its own registered class.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle must be set before FinishCreateInstance runs, because that call
				// passes this as the target. TransferLocalRef gives the wrapper ownership of the
				// returned local reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java ()V constructor on the object that is now attached. This completes
				// the two-step create started by StartCreateInstance.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

	}
}
