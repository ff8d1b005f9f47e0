/*
 * Presents speaker choice as a string option whose Value holds the chosen device's Id. Speakers
 * begins as a copy of the device manager's speaker list and follows SpeakerCollectionChanged. The
 * selection is resolved by matching Id against Value. A parameter ValueChanged event re-resolves
 * the selection through UpdateValue, and dispose detaches both handlers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class SpeakerOptionViewModel : EnumStringOptionViewModel
    {
        private readonly IDeviceManager _deviceManager;
        private AudioDeviceInfo _selectedSpeaker;

        public ObservableCollection<AudioDeviceInfo> Speakers { get; }

        public AudioDeviceInfo SelectedSpeaker
        {
            get { return _selectedSpeaker; }
            set
            {
                if (_selectedSpeaker != value)
                {
                    _selectedSpeaker = value;
                    // Writing Value keeps the option and the selection in step; a null selection
                    // stores an empty string.
                    Value = _selectedSpeaker == null ? string.Empty : _selectedSpeaker.Id;
                    OnPropertyChanged(() => SelectedSpeaker);
                }
            }
        }

        public SpeakerOptionViewModel(EnumStringParameter parameter) : base(parameter)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _deviceManager = platformManager.DeviceManager;

            Speakers = new ObservableCollection<AudioDeviceInfo>(_deviceManager.SpeakerDevices);
            // The field is set directly, so the constructor neither notifies nor writes Value;
            // when no Id matches, the selection stays null.
            _selectedSpeaker = Speakers.FirstOrDefault(s => s.Id == Value);
            _deviceManager.SpeakerCollectionChanged += OnSpeakerCollectionChanged;
            Parameter.ValueChanged += OnValueChanged;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            UpdateValue();
        }

        public override void SetToSavedValue()
        {
            base.SetToSavedValue();
            // The base call restores Value; the field is then re-matched without the setter, so
            // only the notification is raised.
            _selectedSpeaker = Speakers.FirstOrDefault(s => s.Id == Value);
            OnPropertyChanged(()=>SelectedSpeaker);
        }

        public void UpdateValue()
        {
            // Goes through the setter: when the match differs from the current selection, its Id,
            // or an empty string when none matches, is written to Value.
            SelectedSpeaker = Speakers.FirstOrDefault(s => s.Id == Value);
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            _deviceManager.SpeakerCollectionChanged -= OnSpeakerCollectionChanged;
            Parameter.ValueChanged -= OnValueChanged;
        }

        /// <summary>
        /// Removals are handled before additions, and the Contains checks make a repeated
        /// notification harmless.
        /// </summary>
        private void OnSpeakerCollectionChanged(object sender, CollectionChangedArgs<AudioDeviceInfo> e)
        {
            foreach (var removedItem in e.RemovedItems)
            {
                if (Speakers.Contains(removedItem))
                {
                    Speakers.Remove(removedItem);
                }
            }

            foreach (var addedItem in e.AddedItems)
            {
                if (!Speakers.Contains(addedItem))
                {
                    // New speakers are appended at the end, so the order here can differ from the
                    // device manager's list, unlike the index-based insert used for microphones.
                    Speakers.Add(addedItem);
                }
            }
        }
    }
}
