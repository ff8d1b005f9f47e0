using System.Runtime.Serialization;
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Global
{
    /// <summary>
    /// Stored privacy consent. Id has a private setter, so only the serializer fills it.
    /// </summary>
    [DataContract]
    public class PrivacyInfo : IFileStorage
    {
        [DataMember]
        public string Id { get; private set; }

        [DataMember]
        public bool AgreePrivacyPolicy { get; set; }

        /// <summary>
        /// Writes this record as JSON to the file (PrivacyStorage; read back with JsonHelper.GetModelFromJsonFile).
        /// </summary>
        public void SaveToJsonFile(string filePath)
        {
            Alsaren.IUS.Common.Utilities.FileHelper.SaveToJsonFile(this, filePath);
        }
    }
}
