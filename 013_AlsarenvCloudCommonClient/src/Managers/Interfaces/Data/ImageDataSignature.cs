/*
 * An ImageData subtype with no members of its own, usable as a separate type.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    class ImageDataSignature : ImageData
    {
    }
}
