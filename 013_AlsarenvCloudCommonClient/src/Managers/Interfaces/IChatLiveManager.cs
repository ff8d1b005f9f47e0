/*
 * Declares the contract for a live chat session with a terminal. It covers opening, retrying and
 * hanging up the connection, reporting the connection's LiveStates and exchanging interactive
 * whiteboard data. A successful terminal open, the terminal closing, and whiteboard data arriving
 * or being cleared are each pushed to subscribers through events. The video provider, initiator,
 * recipient, camera previewer and current chat info are read-only views of the session.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IChatLiveManager : IClientManager
    {
        /// <summary>
        /// These three are get-only, so only the implementation chooses which objects describe the
        /// session's video and its two parties.
        /// </summary>
        ChatLiveVideoProvider LiveVideoProvider { get; }
        ChatInitiator Initiator { get; }
        ChatRecipient Recipient { get; }
        /// <summary>
        /// Its payload is an OpenTerminalSuccessParameter, which gives subscribers the details of
        /// the opened terminal.
        /// </summary>
        event EventHandler<OpenTerminalSuccessParameter> RequestOpenTerminalSucceed;
        /// <summary>
        /// A plain Action rather than an EventHandler, so subscribers get no sender and no
        /// arguments.
        /// </summary>
        event Action TerminalClosed;
        /// <summary>
        /// Each arriving board is delivered as an InteractiveBoardInfo, the same type held in
        /// InteractiveBoards.
        /// </summary>
        event EventHandler<InteractiveBoardInfo> InteractiveBoardInfoArrived;
        /// <summary>
        /// The string argument is the only data a subscriber receives about which whiteboard to
        /// clear.
        /// </summary>
        event EventHandler<string> ClearInteractiveBoardArrived;
        #region 聊天界面白板
        /// <summary>
        /// Exposes a List directly, so callers receive the collection itself rather than a copy.
        /// </summary>
        List<InteractiveBoardInfo> InteractiveBoards { get; }
        #endregion

        /// <summary>
        ///     发起WebRTC请求
        /// </summary>
        /// <param name="terminalInfo"></param>
        LiveStates OpenTerminal(TerminalInfo terminalInfo, string meesageId, bool isRetry = false);

        /// <summary>
        /// 发送白板数据
        /// </summary>
        /// <param name="data"></param>
        void SendMyInteractiveBoardData(SendInteractiveBoardData data);

        /// <summary>
        /// 清除白板数据
        /// </summary>
        /// <param name="data"></param>
        void ClearInteractiveBoardData(ClearInteractiveBoardData data);

        /// <summary>
        /// 获取对应白板演讲者标准
        /// </summary>
        /// <param name="subscriberId"></param>
        /// <param name="chatSubscriberId"></param>
        InteractiveBoardInfo GetInteractiveBoardInfo(string subscriberId, string chatSubscriberId);

        /// <summary>
        /// 挂断聊天（终端关闭）
        /// </summary>
        /// <param name="onlyCloseTerminal"></param>
        void Hangup(bool onlyCloseTerminal = false);

        /// <summary>
        ///     是否正在聊天
        /// </summary>
        bool IsChatting { get; }

        /// <summary>
        ///     当前聊天信息
        /// </summary>
        CurrentChatInfo CurrentChatInfo { get; }

        /// <summary>
        ///     当前聊天示教视频预览
        /// </summary>
        CameraPreviewer CameraPreviewer { get; }

        /// <summary>
        /// 界面点击重试按钮时调用
        /// </summary>
        /// <param name="terminalInfo"></param>
        LiveStates RetryOpenTerminal(TerminalInfo terminalInfo, bool isManuallyRetry = false);

        /// <summary>
        /// 获取当前连接状态
        /// </summary>
        LiveStates GetCurrentLiveStatus();

        #region 视频下发
        /// <summary>
        /// 手动打开终端
        /// </summary>
        bool IsTerminalOpenedManuualy { get; set; }
        #endregion
    }
}
