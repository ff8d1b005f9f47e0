/*
 * Contract for controlling a vBox from the client: terminal identity, DICOM port and its mapping,
 * ultrasound assignment, IP changes, searching for the machine and rebooting it. Events report
 * changes to the URL, ultrasound status and port mapping, and an int code when the vBox page
 * loads.
 */
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IVBoxControlManager : IClientManager
    {
        /// <summary>
        /// TerminalName is the only settable property; all the others are read-only.
        /// </summary>
        string TerminalName { get; set; }

        string TerminalId { get; }

        string UniqueId { get; }

        int DicomPort { get; }

        bool PortIsMapped { get; }

        bool IsUltrasoundAssigned { get; }

        string VBoxUrl { get; }

        string VBoxIp { get; }

        int ShareNetworkFailedTime { get; }

        /// <summary>
        /// These three events carry a string payload; VBoxPageLoadSuccess carries an int.
        /// </summary>
        event System.EventHandler<string> VBoxUrlChanged;
        event System.EventHandler<string> UltrasoundStatusChanged;
        event System.EventHandler<string> MapPortStatusChanged;
        event System.EventHandler<int> VBoxPageLoadSuccess;

        Task<UltrasoundContent> GetUltrasoundUniqueIdAsync();
        Task<DicomContent> GetDicomPortAsync();

        //将Dicom服务器设置到端口上
        void SetPortMapped(DicomContent content);

        /// <summary>
        /// 指定超声给客户端
        /// </summary>
        /// <returns></returns>
        Task AssignUltrasoundToUserAsync(string serverUrl, string uniqueId);

        /// <summary>
        /// 更新ip信息，ip总线修改后的操作
        /// </summary>
        void UpdateIpConfig(string ip);

        /// <summary>
        /// 重新设置ip或者端口掩码前调用
        /// </summary>
        void SetInitialValues();

        /// <summary>
        /// 重新加载完成后，手动回调，方便收集日志
        /// </summary>
        /// <param name="code"></param>
        void RaisePageLoadedSuccess(int code);

        /// <summary>
        /// 搜索机器
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        bool SearchvBox(VBoxSearchMode mode, CancellationToken token, string fixedIp = "");

        /// <summary>
        /// 重启vBox
        /// </summary>
        void RebootVBox();

    }
}
