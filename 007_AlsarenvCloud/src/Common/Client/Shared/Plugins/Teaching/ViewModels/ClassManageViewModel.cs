/*
 * Tab view model that lists the user's classes and the students of the selected class. InitData
 * fetches class details for the current selection and reconciles Classes in place: it removes
 * classes the server no longer returns, inserts new ones at the server's position and updates the
 * rest. Students is filled only by the TeachingManager StudentInfosCollectionChanged handler,
 * which the constructor subscribes and DoDispose unsubscribes. Show-more asks for the next page,
 * starting at the number of students already loaded. The add-class and application-list pages call
 * back into refresh, so the lists reload after those pages finish.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.Services.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ClassManageViewModel : AbstractTeachingTabItemViewModel
    {
        #region Property

        /// <summary>
        /// Page size for both the initial detail fetch and each show-more request; with 40 students
        /// loaded, the next request starts at offset 40 and asks for 20.
        /// </summary>
        private const int _pageSize = 20;
        private bool _isAssistant;
        private bool _isContainApplication;

        public ObservableCollection<ClassOptionViewModel> Classes { get; set; }

        public ObservableCollection<StudentInfoViewModel> Students { get; set; }

        private ClassOptionViewModel _selectedClass;

        /// <summary>
        /// Pending applications from the last InitData, handed to the application list page.
        /// </summary>
        private List<TeachingStudentInfo> _appliedStudents;

        #endregion

        #region Command

        #region DoQueryCommand

        public ButtonCommand ShowMoreCommand { get; set; }

        #endregion

        #region DoRefreshCommand

        public ButtonCommand RefreshCommand { get; set; }

        #endregion

        #region DoAddNewClassCommand

        public ButtonCommand AddNewClassCommand { get; set; }

        #endregion

        #region 显示加入班级申请

        public ButtonCommand ShowApplicationListCommand { get; set; }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// The collection event is subscribed only when TeachingManager is present at construction,
        /// and DoDispose unsubscribes under the same check.
        /// </summary>
        public ClassManageViewModel(string actionDescription, bool isAssistant = false)
            : base(actionDescription)
        {
            _isAssistant = isAssistant;

            Classes = new ObservableCollection<ClassOptionViewModel>();
            Students = new ObservableCollection<StudentInfoViewModel>();

            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore);
            RefreshCommand = new ButtonCommand(OnRefresh);
            AddNewClassCommand = new ButtonCommand(OnAddNewClass);
            ShowApplicationListCommand = new ButtonCommand(OnShowApplicationList);

            if (TeachingManager != null)
            {
                TeachingManager.StudentInfosCollectionChanged += OnStudentsInfoCollectionChanged;
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Choosing a different, non-null class reloads through InitData; setting null only raises
        /// the change. InitData writes the backing field directly, so choosing a class from server
        /// data does not re-enter it.
        /// </summary>
        public ClassOptionViewModel SelectedClass
        {
            get => _selectedClass;
            set
            {
                if (_selectedClass != value)
                {
                    _selectedClass = value;

                    if (value != null)
                    {
                        InitData();
                    }

                    OnPropertyChanged(() => SelectedClass);
                }
            }
        }

        public bool IsAssistant
        {
            get => _isAssistant;
            set
            {
                _isAssistant = value;
                OnPropertyChanged(() => IsAssistant);
            }
        }

        public bool IsContainApplication
        {
            get => _isContainApplication;
            set
            {
                _isContainApplication = value;
                OnPropertyChanged(() => IsContainApplication);
            }
        }

        /// <summary>
        /// Async void, so failures cannot reach the caller; they are logged, and the finally block
        /// always clears IsBusy through the main dispatcher.
        /// </summary>
        public override async void InitData()
        {
            try
            {
                PlatformManager.MainDispatcher.Invoke(() => IsBusy = true);

                // Cleared before the fetch so the previous class's students do not stay mixed in
                // when the collection events add the new ones.
                Students.Clear();

                // Null when nothing is selected; the manager then gets a null id.
                var selectedClassId = _selectedClass?.Id;

                var data = await TeachingManager.GetUserClassDetails(selectedClassId, _pageSize);

                var newClassIds = data.ClassInfos.Select(x => x.Id);

                // Materialised with ToList first, because removing from Classes while the lazy
                // Where query still enumerates it would throw.
                var removeList = Classes.Where(x => !newClassIds.Contains(x.Id)).ToList();
                foreach (var item in removeList)
                {
                    Classes.Remove(item);
                }

                // Inserting at the server index keeps server order: if the server returns [A,B,C]
                // and Classes holds [A,C] after removal, B goes in at index 1, giving [A,B,C].
                foreach (var item in data.ClassInfos)
                {
                    var oldClass = Classes.FirstOrDefault(x => x.Id == item.Id);
                    if (oldClass == null)
                    {
                        Classes.Insert(data.ClassInfos.IndexOf(item), new ClassOptionViewModel(item));
                    }
                    else
                    {
                        oldClass.Update(item);
                    }
                }

                if (Classes.Count > 0)
                {
                    // The selection follows the server's SelectedClassId and becomes null if no
                    // class in the list has that id.
                    _selectedClass = Classes.FirstOrDefault(x => x.Id == data.SelectedClassId);
                    OnPropertyChanged(() => SelectedClass);
                }

                _appliedStudents = data.AppliedStudents;

                _selectedClass.Assistants = data.SelectedClassAssistants;

                // True when at least one student has applied to join.
                IsContainApplication = data.AppliedStudents.Count > 0;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetAllStudents failed, ex:{e}");
            }
            finally
            {
                PlatformManager.MainDispatcher.Invoke(() => { IsBusy = false; });
            }
        }


        private void OnRefresh(object obj)
        {
            InitData();
        }

        /// <summary>
        /// Event-handler overload used by the child pages. When the edit-class page is the sender,
        /// the selection is cleared first, so InitData sends a null id and the server's
        /// SelectedClassId picks the class. Setting null does not itself call InitData, so it runs
        /// once.
        /// </summary>
        private void OnRefresh(object sender, EventArgs eventArgs)
        {
            if (sender is EditClassInfoViewModel)
            {
                SelectedClass = null;
            }

            InitData();
        }

        private void OnAddNewClass(object obj)
        {
            var viewModel = new EditClassInfoViewModel("", "");
            // Reloads the class list after the new class is submitted.
            viewModel.SubmitComplaint += OnRefresh;
            UIManager.ShowPageAsync<IEditClassInfoViewModel>(viewModel);
        }

        private void OnShowApplicationList(object obj)
        {
            // Passes the list captured by the most recent InitData.
            var viewModel = new ClassApplicationListViewModel(_appliedStudents);
            viewModel.Finished += OnRefresh;
            UIManager.ShowPageAsync<IClassApplicationListViewModel>(viewModel);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Keeps Students in step with the manager's collection. A removed student's refresh
        /// handler is detached before removal, and an added student is wrapped with the manager's
        /// current assistants and refreshes this tab when it raises RemoveStudentComplaint.
        /// </summary>
        private void OnStudentsInfoCollectionChanged(object sender, CollectionChangedArgs<TeachingStudentInfo> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    var remove = Students.FirstOrDefault(a => a.StudentId == item.StudentId);
                    if (remove != null)
                    {
                        remove.RemoveStudentComplaint -= OnRefresh;
                        Students.Remove(remove);       
                    }

                    
                }
            }

            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    var student = new StudentInfoViewModel(item, TeachingManager.SelectedClassAssistants);
                    student.RemoveStudentComplaint += OnRefresh;
                    Students.Add(student);
                }
            }
        }

        #endregion

        #region Internal Method

        /// <summary>
        /// Requests the page after the students already shown; with no class selected it only
        /// toggles IsBusy.
        /// </summary>
        private async void OnExecuteShowMore(object obj)
        {
            try
            {
                PlatformManager.MainDispatcher.Invoke(() => IsBusy = true);

                if (SelectedClass != null)
                {
                    await TeachingManager.GetStudentInfoByClassId(SelectedClass.Id, Students.Count, _pageSize);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetMoreStudents failed, ex:{e}");
            }
            finally
            {
                PlatformManager.MainDispatcher.Invoke(() => { IsBusy = false; });
            }
        }

        #endregion

        protected override void DoDispose()
        {
            if (TeachingManager != null)
            {
                TeachingManager.StudentInfosCollectionChanged -= OnStudentsInfoCollectionChanged;
            }
        }

        /// <summary>
        /// Clears the student list before the base class clears its own state.
        /// </summary>
        public override void Clear()
        {
            Students.Clear();
            base.Clear();
        }
    }
}
