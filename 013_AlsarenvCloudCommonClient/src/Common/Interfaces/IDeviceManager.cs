/*
 * Contract for the client's audio and video devices. It lists microphones, speakers and cameras,
 * raises a change event for each list, and refreshes the lists on request. It also starts and
 * stops mic playback per MicPlaySource, with an optional force flag on stop, and reads and sets
 * mic and speaker mute. It exposes a mic-testing flag and a drive helper, and updates the device
 * sets used for training and live talking.
 */
using System;
using System.Collections.Generic;

using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IDeviceManager : IDisposable
    {
        event EventHandler<CollectionChangedArgs<AudioDeviceInfo>> MicCollectionChanged;

        event EventHandler<CollectionChangedArgs<AudioDeviceInfo>> SpeakerCollectionChanged;

        event EventHandler<CollectionChangedArgs<ICameraDeviceInfo>> CameraCollectionChanged;

        IList<AudioDeviceInfo> MicDevices { get; }

        IList<AudioDeviceInfo> SpeakerDevices { get; }

        IList<ICameraDeviceInfo> CameraDevices { get; }

        bool IsMicTesting { get; set; }

        void UpdateTrainingDevices();

        void UpdateLiveTalkingDevices();

        void RefreshAudioDevices(bool refreshTrainingDevice);

        void RefreshVideoDevices();

        void StopPlayMic(MicPlaySource micPlaySource, bool force = false);

        void StartPlayMic(MicPlaySource micPlaySource);

        void EliminateNoise();

        void SetMicMute(bool isMute);

        void SetSpeakMute(bool isMute);

        bool GetMicMuteState();

        bool GetSpeakMuteState();

        IDriveHelper DriveHelper { get; }
    }
}
