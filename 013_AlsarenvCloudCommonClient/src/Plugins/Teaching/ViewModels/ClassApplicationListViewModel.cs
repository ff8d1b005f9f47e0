/*
 * Modal list of pending join requests, where each request can be approved or rejected. It starts
 * from the students passed in and loads more pages from the teaching manager on demand. A student
 * is removed once a decision succeeds. When the list drops to 19 it fetches another page, and when
 * it becomes empty it requests close and raises Finished. IsBusy blocks overlapping approve and
 * reject requests.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ClassApplicationListViewModel : ModalPageViewModel, IClassApplicationListViewModel
    {
        #region Private Fields
        /// <summary>
        /// Page size for ShowMore. The current list length is passed as the offset, so with 20
        /// loaded the next call asks for items from position 20 on.
        /// </summary>
        private const int _pageSize = 20;
        private readonly ITeachingManager _teachingManager;
        private readonly IUIManager _uiManager;
        #endregion

        #region Events
        /// <summary>
        /// Raised from OnClosedRequest with null args, before the base close logic runs.
        /// </summary>
        public event EventHandler Finished;
        #endregion

        #region Props
        public ButtonCommand AgreeCommand { get; set; }
        public ButtonCommand RefuseCommand { get; set; }
        public ButtonCommand ShowMoreCommand { get; set; }
        public ObservableCollection<TeachingStudentInfo> Students { get; set; }
        #endregion Props

        #region Ctor
        public ClassApplicationListViewModel(List<TeachingStudentInfo> students)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            Students = new ObservableCollection<TeachingStudentInfo>(students);
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore, TranslateHelper.Translate("ShowMoreMessage"));
            AgreeCommand = new ButtonCommand(OnAgree, TranslateHelper.Translate("BeenAdded"));
            RefuseCommand = new ButtonCommand(OnRefuse, TranslateHelper.Translate("Rejected"));
        }
        #endregion

        /// <summary>
        /// Appends the next page but skips any StudentId already listed, so a page that overlaps
        /// the current items adds no duplicates. Failures are only logged, and IsBusy is cleared in
        /// finally either way.
        /// </summary>
        private async void OnExecuteShowMore(object obj)
        {
            IsBusy = true;
            try
            {
                var students = await _teachingManager.GetAppliedStudentInfos(Students.Count, _pageSize);
                foreach (var item in students)
                {
                    if (Students.FirstOrDefault(x => x.StudentId == item.StudentId) == null)
                    {
                        Students.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetMoreStudents failed, ex:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The IsBusy check ignores clicks while another request is running. The command parameter
        /// must be the row's TeachingStudentInfo, otherwise nothing happens.
        /// </summary>
        private async void OnAgree(object obj)
        {
            if (obj is TeachingStudentInfo student && !IsBusy)
            {
                IsBusy = true;
                try
                {
                    // true means approve. The row is removed only when the manager reports
                    // success; a false result leaves it listed and shows no message.
                    if (await _teachingManager.ApprovalStudentApplication(student.ClassId, student.StudentId, true))
                    {
                        _uiManager.ShowHintMessage("BeenAdded");
                        OnCompleted(student);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"ApprovalStudentApplication failed, ex:{ex}");
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Same flow as OnAgree, but passes false to reject the application.
        /// </summary>
        private async void OnRefuse(object obj)
        {
            if (obj is TeachingStudentInfo student && !IsBusy)
            {
                IsBusy = true;
                try
                {
                    if (await _teachingManager.ApprovalStudentApplication(student.ClassId, student.StudentId, false))
                    {
                        _uiManager.ShowHintMessage("Rejected");
                        OnCompleted(student);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"ApprovalStudentApplication failed, ex:{ex}");
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// The student is removed before the count checks, so both checks see the new count.
        /// </summary>
        private void OnCompleted(TeachingStudentInfo student)
        {
            Students.Remove(student);
            // Only a count of exactly 19 after a removal triggers a refill. For example, a full
            // page of 20 minus one calls ShowMore with offset 19.
            if (Students.Count == 19)
            {
                OnExecuteShowMore(null);
            }
            // An empty list requests close, which also raises Finished through the override below.
            if (Students.Count == 0)
            {
                OnClosedRequest();
            }
        }

        /// <summary>
        /// Finished is raised before the base close, so listeners run first.
        /// </summary>
        protected override void OnClosedRequest()
        {
            Finished?.Invoke(this, null);
            base.OnClosedRequest();
        }
    }
}
