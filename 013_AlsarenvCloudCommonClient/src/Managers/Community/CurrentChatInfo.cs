/*
 * Holds the state of one live chat session: who the remote user is, this side's role, the room
 * identifiers, the stream URLs, and the terminal and camera details. Most of these are filled in
 * by callers after construction. RoomId cannot be set directly; it follows the ChatTable property,
 * so assigning a chat table is the way to set the room. TrainingCurrentChatInfo adds training-only
 * data on top, such as the remote user's training role and the local user id.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class CurrentChatInfo
    {
        #region Field
        /// <summary>
        /// Backing field for ChatTable. It stays null until a table is assigned, and RoomId is
        /// derived from it.
        /// </summary>
        private LocalChatTable _chatTable;
        #endregion

        #region Property
        /// <summary>
        /// 互動功能
        /// </summary>
        public FeatureSource Feature { get; set; }
        /// <summary>
        /// 互動協定
        /// </summary>
        public LiveProtocol LiveProtocol { get; set; }
        /// <summary>
        /// 互動房間Id
        /// </summary>
        public string RoomId { get; private set; }
        /// <summary>
        /// 主播或遠端用戶
        /// </summary>
        public ChatRole ChatRole { get; }
        /// <summary>
        /// 發起者觀察者或被觀察者
        /// </summary>
        public LiveTalkingMode ChatMode { get; set; }
        /// <summary>
        /// 數字的互動房間Id
        /// </summary>
        public int IntegerRoomId { get; set; }
        /// <summary>
        /// 用戶簽名
        /// </summary>
        public string UserSign { get; set; }
        /// <summary>
        /// Push推流Url
        /// </summary>
        public string PushUrl { get; set; }
        /// <summary>
        /// 遠端Pull拉流Url
        /// </summary>
        public string PullUrl { get; set; }
        /// <summary>
        /// 專家拉流
        /// </summary>
        public string PullExpertUrl { get; set; }
        /// <summary>
        /// 管理者拉流
        /// </summary>
        public string PullAdminUrl { get; set; }
        /// <summary>
        /// 互動專案Id
        /// </summary>
        public int AppId { get; set; }

        /// <summary>
        /// 終端房間Id
        /// </summary>
        public int TerminalIntegerRoomId { get; set; }
        /// <summary>
        /// 終端房間編號
        /// </summary>
        public string TerminalRoomId { get; set; }

        /// <summary>
        /// 終端連線狀態
        /// </summary>
        public LiveStates TerminalLivingStatus { get; set; }

        /// <summary>
        /// 本地之聊天房訊息
        /// </summary>
        public LocalChatTable ChatTable
        {
            get
            {
                return _chatTable;
            }
            set
            {
                // Reassigning the same reference does nothing, so RoomId is left untouched.
                if (_chatTable != value)
                {
                    // Cleared first so that assigning null leaves RoomId empty instead of keeping
                    // the previous table's Id.
                    RoomId = string.Empty;

                    _chatTable = value;

                    if (_chatTable != null)
                    {
                        // Example: switching from a table with Id "A" to one with Id "B" makes
                        // RoomId "B"; switching to null makes it empty.
                        RoomId = _chatTable.Id;
                    }
                }
            }
        }

        /// <summary>
        /// 本地終端設備資訊
        /// </summary>
        public TerminalInfo TerminalInfo { get; set; }

        /// <summary>
        /// 聊天對象Id
        /// </summary>
        public string RemoteChatUserId { get; }

        /// <summary>
        /// Only code inside this assembly can set this, unlike most other properties, which any
        /// caller may set.
        /// </summary>
        public string TerminalUrl { get; internal set; }

        public string CameraUrl { get; internal set; }

        public LiveProtocol TerminalLiveProtocol { get; set; }

        public string TerminalUserId { get; set; }
        public string CameraUserId { get; set; }
        #endregion

        #region Contructor
        /// <summary>
        /// 聯絡人Ctor
        /// </summary>
        /// <param name="role"></param>
        /// <param name="remoteChatUserId"></param>
        public CurrentChatInfo(ChatRole role, string remoteChatUserId)
        {
            // ChatRole and RemoteChatUserId are get-only, so they are fixed for the lifetime of
            // the object.
            this.ChatRole = role;

            this.RemoteChatUserId = remoteChatUserId;
        }
        #endregion
    }

    /// <summary>
    /// 培訓課程專用
    /// </summary>
    public class TrainingCurrentChatInfo : CurrentChatInfo
    {
        #region Property
        /// <summary>
        /// 中繼房聊對象類型
        /// </summary>
        public TrainningRoleTypeInChatting RemoteChatTrainingRoleType { get; set; }
        /// <summary>
        /// 學生觀察老師
        /// </summary>
        public string GuestTrainingPushUrl { get; set; }
        public string LocalUserId { get; set; }
        /// <summary>
        /// This property is separate from the inherited ChatMode; setting one does not change the
        /// other.
        /// </summary>
        public LiveTalkingMode LiveTalkingMode { get; set; }
        #endregion

        #region Contructor
        /// <summary>
        /// Passes role and remote user to the base constructor, then records the training role and
        /// the local user id.
        /// </summary>
        public TrainingCurrentChatInfo(ChatRole role, string remoteChatUserId, TrainningRoleTypeInChatting trainningRoleTypeInChatting, string localUesrId)
               : base(role, remoteChatUserId)
        {
            this.RemoteChatTrainingRoleType = trainningRoleTypeInChatting;

            this.LocalUserId = localUesrId;
        }
        #endregion
    }
}
