/*
 * Presents microphone choice as a string option whose Value is the selected device's Id. Mics
 * starts as a copy of the device manager's microphone list and is kept in step through
 * MicCollectionChanged. SelectedMic is resolved by matching Id against the parameter value.
 * Setting SelectedMic writes Value, while an outside change to the parameter flows back through
 * ValueChanged into UpdateValue. Both subscriptions are removed on dispose.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

using System.Collections.Generic;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class MicOptionViewModel:EnumStringOptionViewModel
    {
        private readonly IDeviceManager _deviceManager;
        private AudioDeviceInfo _selectedMic;

        public ObservableCollection<AudioDeviceInfo> Mics { get; }

        public AudioDeviceInfo SelectedMic
        {
            get { return _selectedMic; }
            set
            {
                if (_selectedMic != value)
                {
                    _selectedMic = value;
                    // Clearing the selection stores an empty string as Value.
                    Value = _selectedMic == null ? string.Empty : _selectedMic.Id;
                    OnPropertyChanged(() => SelectedMic);
                }
            }
        }


        public MicOptionViewModel(EnumStringParameter parameter) : base(parameter)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _deviceManager = platformManager.DeviceManager;

            Mics = new ObservableCollection<AudioDeviceInfo>(_deviceManager.MicDevices);
            // Sets the field directly, so construction raises no change notification and does not
            // write Value back; when no Id matches, the selection stays null.
            _selectedMic = Mics.FirstOrDefault(m => m.Id == Value);
            _deviceManager.MicCollectionChanged += OnMicCollectionChanged;
            Parameter.ValueChanged += OnValueChanged;  
        }
        
        private void OnValueChanged(object sender, EventArgs e)
        {
            UpdateValue();
        }

       public void UpdateValue()
        {
            // Goes through the SelectedMic setter, so when the match differs from the current
            // selection its Id is written to Value and a notification is raised; no match sets
            // Value to an empty string.
            SelectedMic = Mics.FirstOrDefault(m => m.Id == Parameter.Value);
        }

        public override void SetToSavedValue()
        {
            base.SetToSavedValue();
            // Bypasses the setter because the base call has just restored Value, so only the
            // notification is needed.
            _selectedMic = Mics.FirstOrDefault(m => m.Id == Value);
            OnPropertyChanged(()=>SelectedMic);
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            Parameter.ValueChanged -= OnValueChanged;
            _deviceManager.MicCollectionChanged -= OnMicCollectionChanged;
        }

        /// <summary>
        /// Applies the device manager's delta. Removed devices are dropped only if present and
        /// added ones inserted only if absent, so a repeated notification does not duplicate
        /// entries.
        /// </summary>
        private void OnMicCollectionChanged(object sender, CollectionChangedArgs<AudioDeviceInfo> e)
        {
            foreach (var removedItem in e.RemovedItems)
            {
                if (Mics.Contains(removedItem))
                {
                    Mics.Remove(removedItem);
                }
            }
            foreach (var addedItem in e.AddedItems)
            {
                if (!Mics.Contains(addedItem))
                {
                    // Inserts each device at its position in the manager's list so Mics keeps the
                    // same order; for example, a device at index 2 there lands at index 2 here.
                    var index = _deviceManager.MicDevices.IndexOf(addedItem);
                    Mics.Insert(index, addedItem);
                }
            }
        }
    }
}
