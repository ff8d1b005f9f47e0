/*
 * Keeps a screen model of type T in step with the selected training course. Assigning a course
 * with a different Id tells the training chat room, stops and disposes the screen for the previous
 * course, then applies the new course's pull URL and live flag. It then queues a screen-brightness
 * lock change on the main dispatcher and raises CurrentCourseChanged.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    /// <summary>
    /// The new() constraint lets the constructor create Screen itself.
    /// </summary>
    public abstract class TrainingLiveBase<T> where T : class, ILiveModel, new()
    {
        #region Fields

        protected readonly ITraining Training;

        private LocalCourse _currentCourse;
        #endregion

        #region Properties

        public event EventHandler CurrentCourseChanged;

        public T Screen { get; protected set; }

        public LocalCourse CurrentCourse
        {
            get => _currentCourse;
            set
            {
                if (_currentCourse != value)
                {
                    // A different instance with the same Id is treated as the same course, so the
                    // chat room is not told and the stream is kept; only the refreshed URL and
                    // live flag are applied.
                    if (_currentCourse!=null && value!=null && _currentCourse.Id==value.Id)
                    {
                        _currentCourse = value;
                        ChangeUrls();
                        return;
                    }
                    AppManager.Instance.GetManager<ITrainingManager>().TrainingChatRoom.CurrentCourse = value;
                    // This must run before the field is assigned, because OnCurrentCourseChanging
                    // reads CurrentCourse to reach the outgoing course.
                    OnCurrentCourseChanging();

                    _currentCourse = value;
                    OnCurrentCourseChanged();

                }
            }
        }

        protected virtual void OnCurrentCourseChanging()
        {
            // This still refers to the previous course, so nothing is disposed when the first
            // course is set from null.
            if (CurrentCourse != null)
            {
                Screen.IsLive = false;
                // The same Screen instance is kept after disposal and gets its URL and live flag
                // again in ChangeUrls.
                Screen.Dispose();
            }
        }
        protected virtual void ChangeUrls()
        {
            // When the course is cleared to null, the old URL stays on Screen, but IsLive was
            // already set false during the change.
            if (_currentCourse != null)
            {
                Screen.LiveUrl = _currentCourse.ScreenChannel.PullUrl;
                Screen.IsLive = _currentCourse.ScreenChannel.IsActive;
            }
        }
        #endregion

        #region Methods
        protected TrainingLiveBase(ITraining training)
        {
            Training = training;

            Screen = new T();
        }
        protected virtual void OnCurrentCourseChanged()
        {
            ChangeUrls();
           var platformManager= AppManager.Instance.GetManager<IPlatformManager>();

           // BeginInvoke only queues the brightness lock, so the event below can be raised before
           // the lock is applied.
           platformManager.MainDispatcher.BeginInvoke(new Action(() =>
           {
               if (CurrentCourse == null)
               {
                   platformManager.LockScreenBright = false;
               }
               else
               {
                   platformManager.LockScreenBright = true;
               }
           }));
           CurrentCourseChanged?.Invoke(this, EventArgs.Empty);
        }
   

        #endregion
    }
}
