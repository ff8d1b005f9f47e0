/*
 * Keeps three live models of type T for a course's screen, camera and terminal channels and
 * follows the course set in CurrentCourse. Assigning a different course stops and disposes the
 * models of the old course, copies the new channel URLs and active flags onto the models, sets the
 * screen-brightness lock on the main dispatcher and raises CurrentCourseChanged. Assigning another
 * instance with the same Id only refreshes the URLs and flags. The models are not recreated on a
 * change, so the same objects are disposed and then given new URLs.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    public abstract class TrainingLiveBase<T> where T : class, ILiveModel, new()
    {
        private LocalCourse _currentCourse;
        protected readonly ITraining Training;

        /// <summary>
        /// Screen and Camera are created in the constructor, but Terminal is not. A derived class
        /// must set Terminal before any course is assigned, because ChangeUrls and
        /// OnCurrentCourseChanging use it.
        /// </summary>
        public T Screen { get; protected set; }
        public T Camera { get; protected set; }
        public T Terminal { get; protected set; }

        public LocalCourse CurrentCourse
        {
            get => _currentCourse;
            set
            {
                if (_currentCourse == value)
                {
                    return;
                }
                // A different instance with the same Id counts as the same course: its streams are
                // kept, and only the refreshed URLs and live flags are applied.
                if (_currentCourse != null && value != null && _currentCourse.Id == value.Id)
                {
                    _currentCourse = value;
                    ChangeUrls();
                    return;
                }
                // Runs while the old course is still stored, so the null check in
                // OnCurrentCourseChanging looks at the outgoing course.
                OnCurrentCourseChanging();
                _currentCourse = value;
                OnCurrentCourseChanged();
            }
        }

        protected virtual void OnCurrentCourseChanging()
        {
            if (CurrentCourse != null)
            {
                Screen.IsLive = false;
                Camera.IsLive = false;
                Terminal.IsLive = false;

                Screen.Dispose();
                Camera.Dispose();
                Terminal.Dispose();
            }
        }

        /// <summary>
        /// Each model takes its channel's PullUrl and uses the channel's IsActive as its live flag.
        /// When the course is null, nothing is touched.
        /// </summary>
        protected virtual void ChangeUrls()
        {
            if (_currentCourse != null)
            {
                Screen.LiveUrl = _currentCourse.ScreenChannel.PullUrl;
                Screen.IsLive = _currentCourse.ScreenChannel.IsActive;
                Camera.LiveUrl = _currentCourse.CameraChannel.PullUrl;
                Camera.IsLive = _currentCourse.CameraChannel.IsActive;
                Terminal.LiveUrl = _currentCourse.TerminalChannel.PullUrl;
                Terminal.IsLive = _currentCourse.TerminalChannel.IsActive;
            }
        }

        protected TrainingLiveBase(ITraining training)
        {
            Training = training;

            Screen = new T();
            Camera = new T();
        }

        public event EventHandler CurrentCourseChanged;

        protected virtual void OnCurrentCourseChanged()
        {
            ChangeUrls();

            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // The lock is set on the main dispatcher and stays on while a course is set. The event
            // below may be raised before this delegate has run.
            platformManager.MainDispatcher.BeginInvoke(() =>
            {
                if (CurrentCourse != null)
                {
                    platformManager.LockScreenBright = true;
                }
                else
                {
                    platformManager.LockScreenBright = false;
                }
            });

            CurrentCourseChanged?.Invoke(this, EventArgs.Empty);
        }

    }
}
