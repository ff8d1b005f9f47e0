/*
 * Stored resume state for a file download; each new instance gets its Id from IdHelper.Generate.
 */
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 需要断点下载的数据
    /// </summary>
    public  class DownloadStorageFileInfo : LocalDbModelBase
    {
        public string FilePath { get; set; }

        public string CacheFilePath { get; set; }

        /// <summary>
        /// Both the offset and FileSize are int, so they cap at int.MaxValue (2,147,483,647).
        /// </summary>
        public int FilePosition { get; set; }

        public int FileSize { get; set; }

        public string FileToken { get; set; }

        public DownloadStorageFileInfo()
        {
            Id = IdHelper.Generate<string>();
        }

    }
}
