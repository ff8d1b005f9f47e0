/*
 * Internal contract for a manager of a VBox device. It exposes the device's terminal identity,
 * network addresses, DICOM port and RTSP stream URLs, and raises events when the VBox URL, the
 * ultrasound status or the port mapping changes. Async calls query the ultrasound unique id and
 * the DICOM port, assign the ultrasound to a user, and start or stop VBox live video.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    internal interface IVBoxControlManager : IClientManager
    {
        string TerminalName { get; set; }

        string TerminalId { get; }

        string UniqueId { get; }

        int DicomPort { get; }

        string VBoxLANIp { get; }

        string EthernetIp { get; }

        bool PortIsMapped { get; }

        bool IsUltrasoundAssigned { get; }

        /// <summary>
        /// 地址格式：[https/http]://127.0.0.1:8081(如[https/http]://127.0.0.1:8081/iusService，IIS服务)，最后一般不带斜杠//
        /// 默认：http://127.0.0.1:8081
        /// </summary>
        string VBoxUrl { get; }

        string VBoxIp { get; }

        string TerminalRtspUrl { get; }

        string CameraRtspUrl { get; }

        bool IsAppointment { get; set; }

        event EventHandler<string> VBoxUrlChanged;

        event EventHandler<string> UltrasoundStatusChanged;

        event EventHandler<string> MapPortStatusChanged;

        void GetIpAddresses();

        void SearchvBoxDevices();

        Task<UltrasoundContent> GetUltrasoundUniqueIdAsync();

        Task<DicomContent> GetDicomPortAsync();

        void SetPortMapped(DicomContent content);

        Task AssignUltrasoundToUserAsync(string serverUrl, string uniqueId);

        void UpdateIpConfig(string ip);

        void SetInitialValues();

        Task<VideoContent> RequestPlayVBoxAsync();

        Task StopVBoxLiveAsync();
    }
}
