/*
 * An ImageModel subtype with no members of its own.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class LogoImage : ImageModel
    {
    }
}
