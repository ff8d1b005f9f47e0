using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Outcome of assigning a terminal by its unique id; CanEditInfo tells whether its info may be edited.
    /// </summary>
    public class AssignTerminalResult
    {
        public AssignResult Result { get; }
        public bool CanEditInfo { get; }
        public AssignTerminalResult(AssignResult result, bool canEditInfo)
        {
            Result = result;
            CanEditInfo = canEditInfo;
        }
    }
}
