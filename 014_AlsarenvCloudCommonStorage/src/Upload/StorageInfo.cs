/*
 * Holds one storage endpoint's type, URL and JSON configuration. Assigning Config parses the JSON
 * into a StorageConfig and copies its upload settings, node list and two server flags onto this
 * object, so those properties follow the last Config that parsed to a non-null result.
 */
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Storage.Upload
{
    using System.Collections.Generic;

    public class StorageInfo
    {
        public StorageType StorageType { get; set; }

        public string Url { get; set; }

        private string _config;
        public string Config
        {
            get
            {
                return _config;
            }
            set
            {
                // Assigning the same text again skips parsing. _config is stored before parsing,
                // so a parse that throws leaves the new text in place while the derived properties
                // keep their earlier values.
                if (_config != value)
                {
                    _config = value;
                    var sc = Newtonsoft.Json.JsonConvert.DeserializeObject<Alsaren.vCloud.Common.Storage.ObjectStorageInfo.StorageConfig>(_config);
                    if (sc != null)
                    {
                        StorageUploadConfig = sc.StorageUploadConfig;
                        StorageNodeItems = sc.StorageNodeItems;
                        IsUCloudServer = sc.IsTencentServer;
                        IsInteralServer = sc.IsInteralServer;
                    }
                }
            }
        }

        public StorageUploadConfig StorageUploadConfig { get; private set; }

        public IList<StorageNodeItem> StorageNodeItems { get; private set; }

        public bool IsUCloudServer { get; set; }

        public bool IsInteralServer { get; set; }

        public override string ToString()
        {
            return string.Format("s:{0},u:{1},c:{2} ", this.StorageType, this.Url, this.Config);
        }
    }
}
