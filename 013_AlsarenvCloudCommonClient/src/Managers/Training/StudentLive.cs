/*
 * Keeps an observer's screen channel in step with the current course through two overridden hooks
 * of RecorderLive: one shuts down the old course's screen and clears the selected view, the other
 * copies the course's screen channel state and pull url onto Screen.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    /// <summary>
    /// 观摩者的实时直播控制器
    /// </summary>
    public class StudentLive : RecorderLive
    {
        private CoursePlayLive _selectedLive;

        public StudentLive(ITraining training) : base(training)
        {

        }

        /// <summary>
        /// 选择的播放模式，用于切换当前主画面是视频/屏幕/终端画面
        /// </summary>
        public CoursePlayLive SelectedLive
        {
            get { return _selectedLive; }
            set
            {
                if (_selectedLive != value)
                {
                    _selectedLive = value;
                }
            }
        }
       
        /// <summary>
        /// Acts only while a course is set: the screen goes off live before disposal, and the
        /// selected view is cleared so it does not carry over.
        /// </summary>
        protected override void OnCurrentCourseChanging()
        {
            if (CurrentCourse != null)
            {
                Screen.IsLive = false;

                Screen.Dispose();

                if (_selectedLive != null)
                {
                    _selectedLive = null;
                }
            }
        }

        /// <summary>
        /// IsEnabled and IsLive both follow ScreenChannel.IsActive, with LiveUrl assigned before
        /// IsLive is switched.
        /// </summary>
        protected override void ChangeUrls()
        {
            if (CurrentCourse != null)
            {
                Screen.IsEnabled = CurrentCourse.ScreenChannel.IsActive;
                Screen.LiveUrl = CurrentCourse.ScreenChannel.PullUrl;
                Screen.IsLive = CurrentCourse.ScreenChannel.IsActive;
            }
        }

        
    }
}
