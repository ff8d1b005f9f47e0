/*
 * Binds a microphone picker to a string parameter that stores the selected device's Id. Mics
 * starts as a copy of the device manager's microphone list and is kept in step through
 * MicCollectionChanged. SelectedMic writes the chosen device's Id, or an empty string for no
 * device, into Value. Parameter changes made elsewhere re-select the matching mic through
 * UpdateValue. Both event subscriptions are removed on dispose.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class MicOptionViewModel : EnumStringOptionViewModel
    {
        readonly IDeviceManager _deviceManager;
        AudioDeviceInfo _selectedMic;

        public ObservableCollection<AudioDeviceInfo> Mics { get; }

        public AudioDeviceInfo SelectedMic
        {
            get => _selectedMic;
            set
            {
                if (_selectedMic != value)
                {
                    _selectedMic = value;
                    // A null selection is stored as an empty string, not as null.
                    Value = _selectedMic == null ? string.Empty : _selectedMic.Id;
                    OnPropertyChanged(()=>SelectedMic);
                }
            }
        }

        public MicOptionViewModel(EnumStringParameter parameter) : base(parameter)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _deviceManager = platformManager.DeviceManager;
            Mics = new ObservableCollection<AudioDeviceInfo>(_deviceManager.MicDevices);
            // The field is set directly rather than through SelectedMic, so a saved Id with no
            // connected device stays in Value instead of being overwritten with an empty string.
            _selectedMic = Mics.FirstOrDefault(m => m.Id == Value);
            _deviceManager.MicCollectionChanged += OnMicCollectionChanged;

            Parameter.ValueChanged += OnValueChanged;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            UpdateValue();
        }

        public  void UpdateValue()
        {
            // If no mic in Mics has the parameter's Id, SelectedMic becomes null, and the setter
            // then writes an empty string into Value.
            SelectedMic = Mics.FirstOrDefault(m => m.Id == Parameter.Value);
        }

        public override void SetToSavedValue()
        {
            base.SetToSavedValue();
            // As in the constructor, this bypasses the setter so the restored Value is not
            // rewritten, and raises the change notification by hand.
            _selectedMic = Mics.FirstOrDefault(m => m.Id == Value);
            OnPropertyChanged(() => SelectedMic);
        }
        protected override void DoDispose()
        {
            base.DoDispose();
            Parameter.ValueChanged -= OnValueChanged;
            _deviceManager.MicCollectionChanged -= OnMicCollectionChanged;
        }

       private void OnMicCollectionChanged(object sender,CollectionChangedArgs<AudioDeviceInfo> e)
        {
            // Removals are applied before additions, so the positions used below line up more
            // closely with the device manager's list.
            foreach (var mic in e.RemovedItems)
            {
                if (Mics.Contains(mic))
                {
                    Mics.Remove(mic);
                }
            }

            foreach (var mic in e.AddedItems)
            {
                if (!Mics.Contains(mic))
                {
                    // Inserting at the device manager's position keeps Mics in the same order as
                    // MicDevices. For example, a mic at index 2 there is inserted at index 2 here.
                    var insertIndex = _deviceManager.MicDevices.IndexOf(mic);
                    Mics.Insert(insertIndex,mic);
                }
            }
        }
    }
}
