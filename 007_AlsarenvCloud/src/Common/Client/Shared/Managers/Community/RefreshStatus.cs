using System.ComponentModel;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Community
{
    /// <summary>
    /// 刷新状态
    /// </summary>
    public enum RefreshStatus
    {
        /// <summary>
        /// 不刷新
        /// </summary>
        [Description("None")]
        None,

        /// <summary>
        /// 失败
        /// </summary>
        [Description("Fail")]
        Fail,

        /// <summary>
        /// 成功(然后若是远端列表,重新检索一次服务器上的文件列表)
        /// </summary>
        [Description("Success")]
        Success,

        /// <summary>
        /// 终端下线
        /// </summary>
        [Description("TerminalIsOffline")]
        TerminalIsOffline,

        /// <summary>
        /// 成功-清空刷新
        /// </summary>
        [Description("ClearRefresh")]
        ClearRefresh
    }
}
