/*
 * Disk setting for one account. IsChanged becomes true the first time Disk is assigned a value
 * different from the current one, stays true, and is not serialized.
 */
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Parameter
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
                if (_disk == value)
                    return;
                _disk = value;
                IsChanged = true;
            }
        }
    }
}
