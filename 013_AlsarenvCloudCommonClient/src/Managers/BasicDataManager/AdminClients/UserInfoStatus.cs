/*
 * Result codes for user account operations, numbered Ok=0 through UserHasAssignedToClass=5;
 * duplicates are reported separately for name and phone number.
 */
namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    public enum UserInfoStatus
    {
        /// <summary>
        /// 啥事没有
        /// </summary>
        Ok,

        /// <summary>
        /// 已经存在
        /// </summary>
        DuplcatedName,

        DuplcatedPhoneNumber,

        Unknown,

        ExccedMaxLimit,
        UserHasAssignedToClass,
    }
}
