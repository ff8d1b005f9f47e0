/*
 * Two administrator kinds: SystemAdmin (0, the default) and ResoureAdmin (1).
 */
namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    public enum AdminType
    {
        SystemAdmin,
        ResoureAdmin
    }
}
