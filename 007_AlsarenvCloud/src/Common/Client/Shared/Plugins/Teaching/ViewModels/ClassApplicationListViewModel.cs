using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// Lists pending class applications, paged 20 at a time. Finished is raised when the page
    /// closes.
    /// </summary>
    public class ClassApplicationListViewModel : ModalPageViewModel, IClassApplicationListViewModel, IPageViewModel, IViewModel, IDisposable
    {
        #region fields
        const int _pageSize = 20;
        readonly ITeachingManager _teachingManager;
        readonly IUIManager _uiManager;
        public event EventHandler Finished;
        #endregion

        #region prop
        public ButtonCommand AgreeCommand { get; set; }
        public ButtonCommand RefuseCommand { get; set; }
        public ButtonCommand ShowMoreCommand { get; set; }
        public ObservableCollection<TeachingStudentInfo> Students { get; set; }
        #endregion

        #region constructers
        public ClassApplicationListViewModel(List<TeachingStudentInfo> students)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            Students = new ObservableCollection<TeachingStudentInfo>(students);
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore);
            AgreeCommand = new ButtonCommand(OnAgree);
            RefuseCommand = new ButtonCommand(OnRefuse);
        }
        #endregion

        #region private method
        private async void OnExecuteShowMore(object obj)
        {
            IsBusy = true;
            try
            {
                // The current count is used as the offset, so entries removed after approval shift
                // the next page.
                var infos = await _teachingManager.GetAppliedStudentInfos(Students.Count, _pageSize);
                foreach (var item in infos)
                {
                    // Entries are compared by StudentId, which skips students already shown when
                    // pages overlap.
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
        /// The IsBusy guard blocks a second approve or refuse while one is in flight. If the call
        /// throws, the failure is logged and IsBusy is reset.
        /// </summary>
        private async void OnAgree(object obj)
        {
            if (obj is TeachingStudentInfo student && !IsBusy)
            {
                IsBusy = true;
                try
                {
                    if (await _teachingManager.ApprovalStudentApplication(student.ClassId, student.StudentId, true))
                    {
                        _uiManager.ShowHintMessage(nameof(Texts.BeenAdded));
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
        private async void OnRefuse(object obj)
        {
            if (obj is TeachingStudentInfo student && !IsBusy)
            {
                IsBusy = true;
                try
                {
                    if (await _teachingManager.ApprovalStudentApplication(student.ClassId, student.StudentId, false))
                    {
                        _uiManager.ShowHintMessage(nameof(Texts.Rejected));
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
        /// The removed student shifts the server paging. Dropping from a full page of 20 to 19
        /// fetches more, so the list refills.
        /// </summary>
        private void OnCompleted(TeachingStudentInfo student)
        {
            Students.Remove(student);
            if (Students.Count == _pageSize - 1)
            {
                //manual load more
                OnExecuteShowMore(null);
            }

            // When the last application is handled, the page closes, which also raises Finished.
            if (Students.Count == 0)
            {
                OnClosedRequest();
            }
        }
        #endregion

        /// <summary>
        /// Finished is raised before the base close, so listeners run while the page is still open.
        /// </summary>
        protected override void OnClosedRequest()
        {
            Finished?.Invoke(this, null);
            base.OnClosedRequest();
        }
    }

}
