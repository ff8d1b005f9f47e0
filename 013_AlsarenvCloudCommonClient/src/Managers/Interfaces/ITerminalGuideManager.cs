/*
 * Holds a settable TerminalGuideConfig, answers synchronously through NeedShowGuide whether the
 * user guide should show, and asynchronously adds a demo terminal, reporting the outcome as an
 * AssignResult.
 */
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Guide;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ITerminalGuideManager : IClientManager
    {
        /// <summary>
        /// 用户引导配置
        /// </summary>
        TerminalGuideConfig GuideConfig { set; get; }

        /// <summary>
        /// 判断用户是否需要引导
        /// </summary>
        /// <returns></returns>
        bool NeedShowGuide();

        /// <summary>
        /// 添加demo终端
        /// </summary>
        /// <returns></returns>
        Task<AssignResult> AddDemoTerminal();
    }
}
