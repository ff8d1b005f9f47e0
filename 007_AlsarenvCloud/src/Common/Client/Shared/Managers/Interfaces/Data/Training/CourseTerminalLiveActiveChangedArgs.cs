/*
 * Event data for a live source in a course: the source type, the terminal id, whether it is now
 * active, and the IsSwitchTerminal flag. It does not derive from EventArgs, and every value is
 * read-only after construction.
 */
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class CourseTerminalLiveActiveChangedArgs
    {
        public string CourseId { get; }
        public LiveDataSourceType LiveDataSourceType { get; }

        public string TerminalId { get; }
        public bool IsActive { get; }
        public bool IsSwitchTerminal { get; }

        public CourseTerminalLiveActiveChangedArgs(string courseId, LiveDataSourceType liveDataSourceType, string terminalId, bool isActive, bool isSwitchTerminal)
        {
            CourseId = courseId;
            LiveDataSourceType = liveDataSourceType;
            TerminalId = terminalId;
            IsActive = isActive;
            IsSwitchTerminal = isSwitchTerminal;
        }
    }

}
