/*
 * Base image record with id, raw bytes and file extension; the signature, logo, remote and local
 * exam image types build on it.
 */
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class ImageModel : IFileStorage
    {
        #region definitions

        public string Id { get; set; }

        public byte[] ImageBytes { get; set; }

        public string FileExtension { get; set; }

        #endregion

        #region ctors

        public ImageModel()
        {
        }

        #endregion
    }
}
