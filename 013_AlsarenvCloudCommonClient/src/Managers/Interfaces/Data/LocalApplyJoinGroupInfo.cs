namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 申请加入群组的信息
    /// </summary>
    public class LocalApplyJoinGroupInfo : ApplyInfoBase
    {
        /// <summary>
        /// 申请加入的群组ID
        /// </summary>
        public string GroupId { get; set; }
    }
}
