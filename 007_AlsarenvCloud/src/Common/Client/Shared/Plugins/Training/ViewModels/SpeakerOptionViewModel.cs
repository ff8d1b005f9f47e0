/*
 * Binds a speaker picker to a string parameter that stores the selected device's Id. Speakers
 * starts as a copy of the device manager's speaker list and is updated through
 * SpeakerCollectionChanged. SelectedSpeaker writes the chosen device's Id, or an empty string for
 * no device, into Value. Parameter changes made elsewhere re-select through UpdateValue. Both
 * event subscriptions are removed on dispose.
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
    public class SpeakerOptionViewModel : EnumStringOptionViewModel
    {     
        readonly IDeviceManager _deviceManager;
        AudioDeviceInfo _selectedSpeaker;

        public ObservableCollection<AudioDeviceInfo> Speakers { get; }

        public AudioDeviceInfo SelectedSpeaker
        {
            get => _selectedSpeaker;
            set
            {
                if (_selectedSpeaker != value)
                {
                    _selectedSpeaker = value;
                    // Clearing the selection stores an empty string in the parameter, not null.
                    Value = _selectedSpeaker == null ? string.Empty : _selectedSpeaker.Id;
                    OnPropertyChanged(()=>SelectedSpeaker);
                }
            }
        }

        public SpeakerOptionViewModel(EnumStringParameter parameter) : base(parameter)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _deviceManager = platformManager.DeviceManager;
            Speakers = new ObservableCollection<AudioDeviceInfo>(_deviceManager.SpeakerDevices);
            // The field is assigned directly so that an Id with no connected speaker is left in
            // Value rather than replaced with an empty string by the setter.
            _selectedSpeaker = Speakers.FirstOrDefault(s => s.Id == Value);
            _deviceManager.SpeakerCollectionChanged += OnSpeakerCollectionChanged;

            Parameter.ValueChanged += OnValueChanged;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            UpdateValue();
        }

        /// <summary>
        /// This restores the saved value in the base class, then re-selects the matching speaker
        /// without going through the setter and raises the notification by hand.
        /// </summary>
        public override void SetToSavedValue()
        {
            base.SetToSavedValue();
            _selectedSpeaker = Speakers.FirstOrDefault(s => s.Id == Value);
            OnPropertyChanged(() => SelectedSpeaker);
        }

        public  void UpdateValue()
        {
            // This looks up Value. With no matching speaker, SelectedSpeaker becomes null and the
            // setter writes an empty string into Value.
            SelectedSpeaker = Speakers.FirstOrDefault(s => s.Id == Value);
        }
        protected override void DoDispose()
        {
            base.DoDispose();
            _deviceManager.SpeakerCollectionChanged -= OnSpeakerCollectionChanged;
            Parameter.ValueChanged -= OnValueChanged;
        }

        /// <summary>
        /// Removed speakers are dropped first, then new ones are added. Contains checks skip
        /// duplicates and items that are already gone.
        /// </summary>
        private void OnSpeakerCollectionChanged(object sender,CollectionChangedArgs<AudioDeviceInfo> e)
        {
            foreach (var s in e.RemovedItems)
            {
                if (Speakers.Contains(s))
                {
                    Speakers.Remove(s);
                }
            }

            foreach (var s in e.AddedItems)
            {
                if (!Speakers.Contains(s))
                {
                    // New speakers are appended at the end, so after changes Speakers can be in a
                    // different order from the device manager's SpeakerDevices.
                    Speakers.Add(s);
                }
            }
        }
    }
}
