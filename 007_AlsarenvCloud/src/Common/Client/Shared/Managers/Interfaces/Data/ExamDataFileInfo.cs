using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// term file info
    /// </summary>
    public class ExamDataFileInfo : LocalDbModelBase
    {
        /// <summary>
        /// file token ignore
        /// </summary>
        [CustomIgnore]
        public FileToken FileToken { get => new FileToken(FileTokenString); }

        /// <summary>
        /// file token string
        /// </summary>
        public string FileTokenString { get; set; }

        /// <summary>
        /// files quality
        /// </summary>
        public ImageQuality ImageQuality { get; set; }
    }
}
