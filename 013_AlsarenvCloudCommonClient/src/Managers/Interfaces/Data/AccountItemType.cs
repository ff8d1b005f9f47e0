/*
 * Names each editable account field, such as avatar, names, gender, region, hospital, department,
 * signature and default template.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 账户信息项
    /// </summary>
    public enum AccountItemType
    {
        SmallAvatar,
        NickName,
        UserName,
        FullName,
        Gender,
        Region,
        Hospital,
        Department,
        SmallSignature,
        DefaultTemplateId,
        Avatar,
    }
}
