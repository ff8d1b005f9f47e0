/*
 * Describes one stored file of an exam image by its token string and image quality, kept as a
 * local database model.
 */
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ExamDataFileInfo : LocalDbModelBase
    {
        /// <summary>
        /// Rebuilt from FileTokenString on each read, so change the string to change the token.
        /// </summary>
        [CustomIgnore]
        public FileToken FileToken => new FileToken(this.FileTokenString);

        public string FileTokenString { get; set; }

        public ImageQuality ImageQuality { get; set; }
    }
}
