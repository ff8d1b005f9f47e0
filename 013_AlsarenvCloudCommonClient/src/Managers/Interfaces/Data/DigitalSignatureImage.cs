/*
 * Adds no members to ImageModel; it gives signature images a type of their own.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class DigitalSignatureImage : ImageModel
    {
        public DigitalSignatureImage() : base()
        {
        }
    }
}
