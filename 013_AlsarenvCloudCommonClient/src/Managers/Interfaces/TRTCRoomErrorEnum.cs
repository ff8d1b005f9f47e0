namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 房间错误类型
    /// </summary>
    public enum TRTCRoomErrorEnum
    {
        /// <summary>
        /// Zero value, meaning no room error.
        /// </summary>
        None,
        /// <summary>
        /// 进入房间失败
        /// </summary>
        EnterRoomFailed,
        /// <summary>
        /// 连接其他房间失败
        /// </summary>
        ConnectToOtherRoomFailed
    }
}
