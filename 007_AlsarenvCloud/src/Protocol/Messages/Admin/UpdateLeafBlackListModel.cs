/*
 * Three update modes with implicit values counting up from zero.
 */
namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// 修改黑名单的模式
    /// </summary>
    public enum UpdateLeafBlackListModel
    {
        Add,

        Delete,

        Clear
    }
}
