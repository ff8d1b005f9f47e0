namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid.DownloadArgs
{
    /// <summary>
    /// Only -1 and 100 are named; values in between are not defined here.
    /// </summary>
    public enum Carotid3DDownloadState
    {
        /// <summary>
        /// 失败
        /// </summary>
        Failed = -1,

        /// <summary>
        /// 成功
        /// </summary>
        Success = 100
    }
}
