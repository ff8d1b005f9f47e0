/*
 * Settings parameter holding one disk value per account, with the same change tracking as the
 * report storage parameter: a count recorded by ChangeParameterValue, per-entry flags and a sticky
 * flag. Replacing the whole list through StorageDiskInfos raises ValueChanged.
 * AddStorageDiskParameter and RemoveStorageDiskParameter edit the list in place and do not raise
 * it. GetValue looks up the disk for one account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Parameter
{
    public class EnumStorageDiskParametrer : IParameter
    {
        private List<StorageDiskInfo> _storageDisks;
        private int _initializeCount;
        private bool _isChanged;

        public event EventHandler ValueChanged;
        private void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public string Name { get; set; }
        public string Section { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<StorageDiskInfo> StorageDiskInfos
        {
            get => _storageDisks;
            set
            {
                // List does not override Equals, so this is a reference check. Assigning the same
                // list instance is ignored, and any different instance, even one with equal
                // contents, raises ValueChanged.
                if (Equals(_storageDisks, value))
                    return;
                _storageDisks = value;
                OnValueChanged();
            }
        }

        public bool IsChanged
        {
            get
            {
                return StorageDiskInfos.Any(m => m.IsChanged)
                       || StorageDiskInfos.Count != _initializeCount
                       || _isChanged;
            }
        }

        public EnumStorageDiskParametrer()
        {
            // Goes through the setter, so ValueChanged is raised here too, before any handler can
            // have subscribed.
            StorageDiskInfos = new List<StorageDiskInfo>();
        }

        public void ChangeInitialValue()
        {
        }

        public void ChangeSavedValue()
        {
        }

        public void ChangeParameterValue(object value)
        {
            if (!(value is EnumStorageDiskParametrer enumStorageDiskParameter))
                return;
            // Assigns a fresh copy, which is a new reference and so always raises ValueChanged;
            // the entries themselves are shared with the source.
            StorageDiskInfos = new List<StorageDiskInfo>(enumStorageDiskParameter.StorageDiskInfos);
            _initializeCount = StorageDiskInfos.Count;
            _isChanged = true;
        }

        public void AddStorageDiskParameter(StorageDiskInfo parameter)
        {
            StorageDiskInfos.Add(parameter);
        }

        public void RemoveStorageDiskParameter(StorageDiskInfo parameter)
        {
            StorageDiskInfos.Remove(parameter);
        }

        /// <summary>
        /// Returns the Disk of the first entry whose AccountId equals accountId by ordinal string
        /// comparison, or null when no entry matches.
        /// </summary>
        public string GetValue(string accountId)
        {
            var diskInfo =
                StorageDiskInfos.FirstOrDefault(d => d.AccountId == accountId);
            return diskInfo?.Disk;
        }
    }
}
