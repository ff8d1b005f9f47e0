/*
 * Declares the live ultrasound manager. It keeps a read-only terminal list, refreshes it by search
 * word, pages in more terminals, shares a terminal's video with a target and fetches cover images
 * by file token.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ILiveUSManager : IClientManager
    {
        /// <summary>
        /// TerminalsChanged carries only an int, while TerminalsAdd and TerminalsRemove carry the
        /// single terminal involved.
        /// </summary>
        event EventHandler<int> TerminalsChanged;
        event EventHandler<TerminalInfo> TerminalsAdd;
        event EventHandler<TerminalInfo> TerminalsRemove;

        /// <summary>
        /// 获取终端信息列表
        /// </summary>
        IReadOnlyList<TerminalInfo> Terminals { get; }

        IUltrasonicMachineLive UltrasonicMachineLive { get; }

        /// <summary>
        /// Read-only flag for whether a refresh is running. The refresh task's bool result reports
        /// whether the refresh completed.
        /// </summary>
        bool IsRefreshingTerminals { get; }

        /// <summary>
        /// 刷新终端列表
        /// </summary>
        /// <returns>是否刷新完成</returns>
        Task<bool> RefreshTerminalsAsync(string searchWord, bool changed = false);

        void ShareTerminalVideo(ISharedTarget sharedTarget, string text, string terminalId);

        Task<byte[]> GetCoverImage(string fileToken, bool isThumb);

        int ShowMoreTerminals(int pageIndex, int pageSize);

        TerminalInfo GetTerminalLiveInfo(string terminalId);
    }
}
