using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using System.Threading;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
	/// <summary>
	/// Interface used to define that what could be used by the message center.
	/// </summary>
	public interface IMessageCenter : IFeature, IDisposable
	{
        /// <summary>
        /// Contract for chat messaging and file upload. Message arrivals and new chat tables are
        /// raised as events.
        /// </summary>
        event EventHandler<LocalChatTable> ChatTableCreated;
		event EventHandler<IEnumerable<IChatMessage>> ChatMessagesArrived;

        /// <summary>
        /// Loads messages that failed to send for the given login source.
        /// </summary>
        void LoadFailedMessages(LoginSource loginSource);

        /// <summary>
        /// Sendmessages the specified parameter.
        /// </summary>
        /// <param name="parameter">Parameter.</param>
        /// <param name="nickName">Nickname.</param>
        MessageContext SendMessage(IMessageContentParameter parameter, string nickName);

	    /// <summary>
	    /// This is the synchronous twin of GetChatTableAsync; it blocks the calling thread.
	    /// </summary>
	    LocalChatTable GetChatTable(string chatTableId);

        Task<LocalChatTable> GetChatTableAsync(string chatTableId);

        IEnumerable<LocalChatTable> GetNewChatTables(IEnumerable<string> chatTableIds);

		/// <summary>
		/// 创建一对一聊天窗口
		/// </summary>
		/// <param name="members">成员</param>
        Task<CreateChatTableOutcome> CreateOneToOneChatAsync(IList<LocalUserAddress> members);

		/// <summary>
		/// 改变会话成员在桌面粘板的发言状态。
		/// </summary>
		/// <param name="tableId"></param>
		/// <param name="state"></param>
		/// <param name="isAllNoSpeaking">是否全体不可发言</param>
		/// <param name="memberId">成员id</param>
		Task<bool> ChangeTableMemberSpeakingState(string tableId, SpeakingState state, bool isAllNoSpeaking, string memberId);

		/// <summary>
		/// 改变会话成员在桌面粘板的发言状态。
		/// </summary>
		/// <param name="tableId"></param>
		/// <param name="state"></param>
		/// <param name="exceptMembers"></param>
		Task<bool> ChangeTableMemberSpeakingState(string tableId, SpeakingState state, List<string> exceptMembers);

	    /// <summary>
	    /// Adds a chat message that already exists on this side, unlike SendMessage which builds
	    /// one from a parameter.
	    /// </summary>
	    void AddChatMessage(IChatMessage chatMessage);

        /// <summary>
        /// 获取消息历史记录
        /// </summary>
        /// <param name="tableId">会话表id</param>
        /// <param name="messageCount">消息数量</param>
        /// <param name="lastMessageTime">上一次历史数据的末尾消息时间</param>
        /// <returns></returns>
        List<LocalMessage> GetMessageFromSever(string tableId, int messageCount, DateTime lastMessageTime);

        /// <summary>
        /// Fetches the friend list in a single blocking call.
        /// </summary>
        GetAddressesResult GetFriends();

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="progress">进度条回调</param>
        /// <param name="cancelTokenSource">取消语柄</param>
        /// <returns></returns>
        string UploadFile(string filePath, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null);

        /// <summary>
        /// 上传一个可能属于大文件的语音/视频文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="progress">进度条回调</param>
        /// <param name="cancelTokenSource">取消语柄</param>
        /// <returns></returns>
        List<string> UploadLargeFile(string filePath, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null);

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="fileData">文件内容</param>
        /// <returns></returns>
        string UploadFile(byte[] fileData);

        /// <summary>
        /// Async form of the byte-array upload, so callers need not block while it runs.
        /// </summary>
        Task<string> UploadFileAsync(byte[] fileData);
    }
}
