/*
 * Declares a client manager with a settable TerminalGuideConfig, a bool check for showing the
 * guide, and a Task-based call that adds a demo terminal and yields an AssignResult.
 */
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Guide;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ITerminalGuideManager : IClientManager
    {
        TerminalGuideConfig GuideConfig { get; set; }

        bool NeedShowGuide();
        Task<AssignResult> AddDemoTerminal();
    }
}
