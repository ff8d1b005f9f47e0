/*
 * Tab that lists students of the classes selected in the teaching manager and flags pending join
 * requests. InitData asks the manager for class details of the selected ids and keeps the applied
 * students from the result. The only code that adds or removes rows in Students is the handler for
 * TeachingUserInfosCollectionChanged, which runs on the main dispatcher. Adding a class, finishing
 * the application list, or a student row's removal complaint all rerun InitData. The manager
 * subscription made in the constructor is released in DoDispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ClassManageViewModel : AbstractTeachingTabItemViewModel
    {
        #region Private Fields
        /// <summary>
        /// Shared page size for the class details request and for each ShowMore page.
        /// </summary>
        private const int _pageSize = 200;
        private bool _isAssistant;
        private bool _isContainApplication;
        private ClassOptionViewModel _selectedClass;
        /// <summary>
        /// Pending applications from the last successful InitData, handed to the application list
        /// dialog. It is null until InitData gets a result.
        /// </summary>
        private List<TeachingStudentInfo> _appliedStudents;
        #endregion

        #region Props
        public ObservableCollection<ClassOptionViewModel> Classes { get; set; }
        public ObservableCollection<StudentInfoViewModel> Students { get; set; }
        public ButtonCommand ShowMoreCommand { get; set; }
        public ButtonCommand RefreshCommand { get; set; }
        public ButtonCommand AddNewClassCommand { get; set; }
        public ButtonCommand ShowApplicationListCommand { get; set; }
        /// <summary>
        /// Plain auto-property, so assigning it raises no change notification.
        /// </summary>
        public ClassOptionViewModel SelectedClass { get; set; }
        /// <summary>
        /// This setter raises a change on every assignment, even when the value is unchanged;
        /// IsContainApplication below behaves the same way.
        /// </summary>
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
        #endregion

        #region Ctor
        public ClassManageViewModel(string actionDescription, bool isAssistant = false) : base(actionDescription)
        {
            // Written straight to the field, so construction raises no change notification.
            _isAssistant = isAssistant;
            Classes = new ObservableCollection<ClassOptionViewModel>();
            Students = new ObservableCollection<StudentInfoViewModel>();
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore, TranslateHelper.Translate("ShowMoreMessage")) ;
            RefreshCommand = new ButtonCommand(OnRefresh, TranslateHelper.Translate("Refresh"));
            AddNewClassCommand = new ButtonCommand(OnAddNewClass, TranslateHelper.Translate("AddNewClass"));
            ShowApplicationListCommand = new ButtonCommand(OnShowApplicationList, TranslateHelper.Translate("ApplicationList"));

            if (TeachingManager != null)
            {
                // DoDispose removes this subscription again, so the manager stops calling into
                // this tab.
                TeachingManager.TeachingUserInfosCollectionChanged += OnStudentsInfoCollectionChanged;
            }
            SelectedClass = TeachingManager.SelectedClass;
        }
        #endregion

        #region (Event Handler)
        /// <summary>
        /// async void override, so callers such as OnRefresh cannot await it. Errors are logged,
        /// not rethrown.
        /// </summary>
        public async override void InitData()
        {
            try
            {
                // IsBusy changes are sent to the main dispatcher, both here and in finally.
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = true;
                });
                // Existing rows are dropped before the request. Any new rows arrive only through
                // OnStudentsInfoCollectionChanged.
                Students.Clear();
                var classIds = TeachingManager.SelectedClassIds;
                SelectedClass = TeachingManager.SelectedClass;
                var classDetails = await TeachingManager.GetUserClassDetails(classIds, _pageSize);
                if (classDetails != null)
                {
                    _appliedStudents = classDetails.AppliedStudents;
                    // A result whose AppliedStudents is null throws here and ends in the catch. In
                    // that case IsContainApplication keeps its previous value.
                    IsContainApplication = classDetails.AppliedStudents.Count > 0;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetAllStudents failed, ex:{ex}");
            }
            finally
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = false;
                });
            }
        }
        private void OnRefresh(object obj)
        {
            InitData();
        }
        /// <summary>
        /// Event overload shared by the edit dialog, the application list and the student rows. A
        /// refresh coming from EditClassInfoViewModel first clears SelectedClass, and InitData then
        /// reads it again from the manager.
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
            var vm = new EditClassInfoViewModel(string.Empty, string.Empty);
            // When the dialog raises SubmitComplaint, InitData reruns with SelectedClass reset.
            vm.SubmitComplaint += OnRefresh;
            UIManager.ShowPageAsync<IEditClassInfoViewModel>(vm);
        }
        private void OnShowApplicationList(object obj)
        {
            var vm = new ClassApplicationListViewModel(_appliedStudents);
            // Finished reruns InitData, so IsContainApplication and the pending list reflect the
            // decisions just made.
            vm.Finished += OnRefresh;
            UIManager.ShowPageAsync<IClassApplicationListViewModel>(vm);
        }
        private void OnStudentsInfoCollectionChanged(object sender, CollectionChangedArgs<TeachingUserInfoMessage> args)
        {
            // The whole update runs on the main dispatcher because it changes the bound Students
            // collection.
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                if (args.RemovedItems != null)
                {
                    foreach (var item in args.RemovedItems)
                    {
                        // Rows are matched by StudentId against the message Id. A removed row's
                        // complaint handler is unhooked so it can no longer trigger refreshes.
                        var vm = Students.FirstOrDefault(a => a.StudentId == item.Id);
                        if (vm != null)
                        {
                            vm.RemoveStudentComplaint -= OnRefresh;
                            Students.Remove(vm);
                        }
                    }
                }

                if (args.AddedItems != null)
                {
                    foreach (var item in args.AddedItems)
                    {
                        // Each added row receives the selected class's assistants and is hooked to
                        // OnRefresh.
                        var vm = new StudentInfoViewModel(item, TeachingManager.SelectedClassAssistants);
                        vm.RemoveStudentComplaint += OnRefresh;
                        Students.Add(vm);
                    }
                }
            });
        }
        /// <summary>
        /// Asks for the selected class's next page, starting at the current row count. The result
        /// is not used here; rows reach Students through the collection-changed event. If no class
        /// is selected, nothing is requested.
        /// </summary>
        private async void OnExecuteShowMore(object obj)
        {
            try
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = true;
                });
                if (SelectedClass != null)
                {
                    await TeachingManager.GetStudentInfoByClassId(SelectedClass.Id, Students.Count, _pageSize);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetMoreStudents failed, ex:{ex}");
            }
            finally
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = false;
                });
            }
        }
        #endregion

        protected override void DoDispose()
        {
            if (TeachingManager != null)
            {
                TeachingManager.TeachingUserInfosCollectionChanged -= OnStudentsInfoCollectionChanged;
            }
        }

        public override void Clear()
        {
            // Rows are cleared before the base Clear runs.
            Students.Clear();
            base.Clear();
        }
    }
}
