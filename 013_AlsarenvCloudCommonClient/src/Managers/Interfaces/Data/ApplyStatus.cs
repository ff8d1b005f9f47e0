/*
 * States of an application: not yet handled, accepted or rejected.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 申请状态
    /// </summary>
    public enum ApplyStatus
    {
        Unhandle,
        Accept,
        Reject
    }
}
