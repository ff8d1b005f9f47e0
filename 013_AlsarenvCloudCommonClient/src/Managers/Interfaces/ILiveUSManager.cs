/*
 * Declares a disposable client manager for terminal live video. It exposes a read-only Terminals
 * list together with IsRefreshingTerminals, an asynchronous refresh by search word, paging through
 * ShowMoreTerminals and three terminal events. It also covers terminal video sharing, cover
 * images, network state, RTC and RTMP test info, a previewer and end-of-live recording.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ILiveUSManager : IClientManager, IDisposable
    {
        /// <summary>
        /// TerminalsChanged carries an int, while TerminalsAdd and TerminalsRemove carry the single
        /// TerminalInfo involved.
        /// </summary>
        event EventHandler<int> TerminalsChanged;
        event EventHandler<TerminalInfo> TerminalsAdd;
        event EventHandler<TerminalInfo> TerminalsRemove;// 用于值班室监看

        /// <summary>
        /// This is a plain Action of two strings rather than an EventHandler, so handlers get no
        /// sender. It has the same shape as the folder path and start time taken by
        /// EndRecordingAtTheEndOfLive.
        /// </summary>
        event Action<string, string> EndRecordingAtTheEndOfLiveEventHandler;

        IReadOnlyList<TerminalInfo> Terminals { get; }
        IUltrasonicMachineLive UltrasonicMachineLive { get; }

        /// <summary>
        /// This member indicates whether is requesting for terminal data or not.
        /// </summary>
        bool IsRefreshingTerminals { get; }

        /// <summary>
        /// This member is the video exported file path.
        /// </summary>
        string ExportFilePath { get; set; }

        /// <summary>
        /// Get the camera video previewer.
        /// </summary>
        TerminalPreviewer TerminalPreviewer { get; }

        /// <summary>
        /// changed defaults to false, so a plain search passes only the search word. The task
        /// yields a bool.
        /// </summary>
        Task<bool> RefreshTerminalsAsync(string searchWord, bool changed = false);
        void ShareTerminalVideo(ISharedTarget sharedTarget, string text, string terminalId);

        Task<byte[]> GetCoverImage(string fileToken, bool isThumb);

        int ShowMoreTerminals(int pageIndex, int pageSize);

        TerminalInfo GetTerminalLiveInfo(string terminalId);
        LiveProtocol GetNetworkState();

        void SetNetworkState();

        RtcTestInfo GetRtcTestInfo();
        RtmpTestInfo GetRtmpTestInfo();
        List<string> GetUrlFromRequest(string UserId, string TerminalId, LoginSource Source, FeatureSource FeatureSource);

        void EndRecordingAtTheEndOfLive(string recordFolderCachePath, string startRecordTime);
    }
}
