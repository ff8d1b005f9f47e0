/*
 * Local database record for a stored-file download, holding the file and cache paths, a position,
 * a size and the file token.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// 下载存储文件信息
    /// </summary>
    public class DownloadStorageFileInfo : LocalDbModelBase
    {
        public string FilePath { get; set; }
        
        public string CacheFilePath { get; set; }

        public int FilePosition { get; set; }

        public int FileSize { get; set; }

        public string FileToken { get; set; }

        public DownloadStorageFileInfo()
        {
            // Each new instance gets a string Id generated by IdHelper at construction.
            Id = IdHelper.Generate<string>();
        }
    }
}
