/*
 * Holds storage disk entries as a named parameter and tracks whether they differ from a loaded
 * baseline. ChangeParameterValue copies entries from another instance and records their count.
 * AddStorageDiskParameter and RemoveStorageDiskParameter edit the list in place. IsChanged
 * compares against that baseline, and GetValue finds a disk by account id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter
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

        [DataMember]
        public List<StorageDiskInfo> StorageDiskInfos
        {
            get { return _storageDisks; }
            set
            {
                // List does not override Equals, so this is a reference check; ValueChanged fires
                // only when a different list is assigned, not on Add or Remove.
                if (object.Equals(_storageDisks, value)) return;
                _storageDisks = value;
                OnValueChanged();
            }
        }

        public bool IsChanged
        {
            // Example: with a baseline of 2 and one entry removed, Count is 1, so this is true
            // even if no entry reports a change.
            get { return StorageDiskInfos.Any(m => m.IsChanged) || StorageDiskInfos.Count != _initializeCount || _isChanged; }
        }

        public EnumStorageDiskParametrer()
        {
            StorageDiskInfos = new List<StorageDiskInfo>();
        }

        public void ChangeInitialValue()
        {
            return;
        }

        public void ChangeSavedValue()
        {
            return;
        }

        public void ChangeParameterValue(object value)
        {
            if (!(value is EnumStorageDiskParametrer target))
                return;

            // Creates a new list holding the same entries, so later Add or Remove here leaves the
            // source list untouched.
            StorageDiskInfos = new List<StorageDiskInfo>(target.StorageDiskInfos);
            _initializeCount = StorageDiskInfos.Count;
            // Once set, this keeps IsChanged true for the rest of the instance's life.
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
        public string GetValue(string accountId)
        {
            // Returns null when no entry matches; with duplicate account ids, the first match
            // wins.
            return StorageDiskInfos.FirstOrDefault(d => d.AccountId == accountId)?.Disk;
        }
    }
}
