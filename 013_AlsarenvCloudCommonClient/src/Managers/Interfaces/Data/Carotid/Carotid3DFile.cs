using System.IO;
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// A downloaded carotid 3D file; its Id is the path under the carotid storage folder: exam data id, then token id.
    /// </summary>
    public class Carotid3DFile : IFileStorage
    {
        public string Id { get; }
        public string FilePath { get; set; }
        public Carotid3DFile(string tokenId, string examDataId)
        {
            Id = GetSearchKey(tokenId, examDataId);
        }
        public Carotid3DFile(string filePath)
        {
            FilePath = filePath;
            Id = Path.GetFileName(filePath);
        }
        public static string GetSearchKey(string tokenId, string examDataId)
        {
            return Path.Combine(examDataId, tokenId);
        }
    }
}
