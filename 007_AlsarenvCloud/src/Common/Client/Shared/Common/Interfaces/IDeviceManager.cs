using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    /// <summary>
    /// Owns the microphone, speaker and camera lists and raises the collection events when they
    /// change.
    /// </summary>
    public interface IDeviceManager : IDisposable
    {
        /// <summary>
        /// 音频设备（mic）改变通知
        /// </summary>
        event EventHandler<CollectionChangedArgs<AudioDeviceInfo>> MicCollectionChanged;

        /// <summary>
        /// 音频设备（speaker）改变通知
        /// </summary>
        event EventHandler<CollectionChangedArgs<AudioDeviceInfo>> SpeakerCollectionChanged;

        /// <summary>
        /// 摄像头设备（camera）改变通知
        /// </summary>
        event EventHandler<CollectionChangedArgs<ICameraDeviceInfo>> CameraCollectionChanged;
        
        /// <summary>
        /// Drive helper exposed alongside the audio and video devices.
        /// </summary>
        IDriveHelper DriveHelper { get; }

        /// <summary>
        /// Mic设备信息
        /// </summary>
        IList<AudioDeviceInfo> MicDevices { get; }

        /// <summary>
        /// Speaker设备信息
        /// </summary>
        IList<AudioDeviceInfo> SpeakerDevices { get; }

        /// <summary>
        /// 摄像头设备信息
        /// </summary>
        IList<ICameraDeviceInfo> CameraDevices { get; }

        /// <summary>
        /// 麦克风是否正在检测
        /// </summary>
        bool IsMicTesting { get; set; }

        /// <summary>
        /// 更新训练配置里的Mic和speaker设备信息
        /// </summary>
        void UpdateTrainingDevices();

        /// <summary>
        /// 更新视频会诊配置里的Mic和speaker设备信息
        /// </summary>
        void UpdateLiveTalkingDevices();

        /// <summary>
        /// Re-reads the audio devices. When refreshTrainingDevice is true, the training
        /// configuration is refreshed as well.
        /// </summary>
        void RefreshAudioDevices(bool refreshTrainingDevice);

        /// <summary>
        /// Re-reads the cameras. Listeners receive the CameraCollectionChanged event.
        /// </summary>
        void RefreshVideoDevices();

        /// <summary>
        /// 停止播放Mic音源
        /// </summary>
        /// <param name="micPlaySource"></param>
        /// <param name="force"></param>
        void StopPlayMic(MicPlaySource micPlaySource, bool force = false);

        /// <summary>
        /// 开始播放Mic音源
        /// </summary>
        /// <param name="micPlaySource"></param>
        void StartPlayMic(MicPlaySource micPlaySource);

        /// <summary>
        /// Applies noise elimination to the microphone input.
        /// </summary>
        void EliminateNoise();

        /// <summary>
        /// 设置静音
        /// </summary>
        /// <param name="isMute"></param>
        void SetMicMute(bool isMute);

        /// <summary>
        /// 设置静音
        /// </summary>
        /// <param name="isMute"></param>
        void SetSpeakMute(bool isMute);

        /// <summary>
        /// 获取静音状态
        /// </summary>
        /// <returns></returns>
        bool GetMicMuteState();

        /// <summary>
        /// 获取静音状态
        /// </summary>
        /// <returns></returns>
        bool GetSpeakMuteState();
    }
}
