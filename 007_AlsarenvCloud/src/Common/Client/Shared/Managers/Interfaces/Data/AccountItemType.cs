/*
 * Enumerates account profile fields, with explicit values 0 to 7 fixing each field's number.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum AccountItemType
    {
        SmallAvatar = 0,
        NickName = 1,
        UserName = 2,
        FullName = 3,
        Gender = 4,
        Region = 5,
        Hospital = 6,
        Department = 7
    }
}
