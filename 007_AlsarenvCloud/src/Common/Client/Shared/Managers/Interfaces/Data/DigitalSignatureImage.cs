/*
 * Image model subtype for signatures; adds no members of its own.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class DigitalSignatureImage : ImageModel
    {
        public DigitalSignatureImage()
        {
        }
    }
}
