/*
 * Records an account's storage disk. The Disk setter marks IsChanged only when the value really
 * changes, and nothing here clears the flag again.
 */
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter
{
    public class StorageDiskInfo
    {
        private string _disk;

        [IgnoreDataMember]
        public bool IsChanged { get; private set; }

        [DataMember]
        public string AccountId { get; set; }

        [DataMember]
        public string Disk
        {
            get => _disk;
            set
            {
                if (_disk != value)
                {
                    _disk = value;
                    IsChanged = true;
                }
            }
        }
    }
}
