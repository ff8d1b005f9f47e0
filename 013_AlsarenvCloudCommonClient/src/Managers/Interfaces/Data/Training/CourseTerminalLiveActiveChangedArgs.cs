/*
 * Reports a change in whether a course's terminal live source is active, naming the course, the
 * LiveDataSourceType and the terminal. IsSwitchTerminal marks whether the change came from
 * switching the live terminal, as its own comment explains. All values are set once in the
 * constructor, and the type does not derive from EventArgs.
 */
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CourseTerminalLiveActiveChangedArgs
    {
        /// <summary>
        /// 課程
        /// </summary>
        public string CourseId { get; }

        /// <summary>
        /// 直播模式
        /// </summary>
        public LiveDataSourceType LiveDataSourceType { get; }

        /// <summary>
        /// 終端機
        /// </summary>
        public string TerminalId { get; }

        /// <summary>
        /// 是否有啟用
        /// </summary>
        public bool IsActive { get; }

        /// <summary>
        /// 是否為切換直播終端
        /// 若要透過是否關閉webrtc案鈕操作需特別紀錄是何原因導致webrtc關閉
        /// 變成如果不為切換直播關閉是由webrtc關閉時觸發所以直接回傳
        /// 若是切換直播終端則發射事件
        /// </summary>
        public bool IsSwitchTerminal { get; }

        public CourseTerminalLiveActiveChangedArgs(string courseId, LiveDataSourceType liveDataSourceType,
            string terminalId, bool isActive, bool isSwitchTerminal)
        {
            this.CourseId = courseId;
            this.LiveDataSourceType = liveDataSourceType;
            this.TerminalId = terminalId;
            this.IsActive = isActive;
            this.IsSwitchTerminal = isSwitchTerminal;
        }
    }
}
