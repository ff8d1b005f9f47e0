namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 申请为好友的信息
    /// </summary>
    public class LocalApplyFriendInfo : ApplyInfoBase
    {
    }
}
