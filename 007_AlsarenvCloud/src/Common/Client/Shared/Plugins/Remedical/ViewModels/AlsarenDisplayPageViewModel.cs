using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
#if false // second copy: part 013's AlsarenDisplayPageViewModel is built
    /// <summary>
    /// View model for the image viewer. It covers image quality choice, grading of the current
    /// channel's exam and the AI findings box.
    /// </summary>
    public class AlsarenDisplayPageViewModel : BasePageViewModel, IAlsarenDisplayPageViewModel
    {
        protected readonly IDisplayChannelManager ChannelManager;
        private readonly IUIManager _uiManager;
        private readonly IPlatformManager _platformManager;
        private ImageQuality _selectedImageQuality;

        /// <summary>
        /// Lists every ImageQuality enum value in declaration order, so a new enum member appears
        /// in the picker without further changes.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<ImageQuality> AvailableImageQualities { get; }

        public ImageQuality SelectedImageQuality
        {
            get
            {
                return _selectedImageQuality;
            }
            set
            {
                // The quality change is sent to the channel manager only when the value differs.
                // Setting the same quality again does nothing.
                if (_selectedImageQuality != value)
                {
                    _selectedImageQuality = value;
                    OnPropertyChanged(() => SelectedImageQuality);
                    OnSelectedImageQualityChanged();
                }
            }
        }

        public ButtonCommand ImageGradeCommand { get; }
        public AbstractExamDatasViewModel ExamDatasViewModel { get; protected set; }
        public bool IsAlsarenImage { get; set; } = false;
        public VAidDiagnosisViewModel VAidDiagnosis { get; }

        public AlsarenDisplayPageViewModel(AbstractExamDatasViewModel examDatasViewModel = null)
        {
            // The findings box starts hidden and is shown by whatever feeds it descriptions.
            VAidDiagnosis = new VAidDiagnosisViewModel { IsVisible = false };
            ExamDatasViewModel = examDatasViewModel;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            ImageGradeCommand = new ButtonCommand(OnExecuteGrade, "Grade");
            ChannelManager = AppManager.Instance.GetManager<IDisplayChannelManager>();
            // The manager comes from the app-wide manager lookup, and its event keeps this view
            // model reachable until DoDispose unsubscribes.
            ChannelManager.IsLoagingStateChanged += OnIsLoagingStateChanged;

            List<ImageQuality> qualityList = new List<ImageQuality>();
            foreach (var value in Enum.GetValues(typeof(ImageQuality)))
            {
                qualityList.Add((ImageQuality)value);
            }
            AvailableImageQualities = qualityList;

            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            var imageProcessingPriorType = systemManager.GetValue<string>("ImageProcessingPriorType");

            // This writes the field, not the property, so the starting quality does not trigger a
            // quality change on the channel manager. Only a case-insensitive "Speed" selects
            // Speed, and a missing or other setting gives Preferred.
            _selectedImageQuality = (imageProcessingPriorType?.Equals("Speed", StringComparison.OrdinalIgnoreCase) == true)
                ? ImageQuality.Speed
                : ImageQuality.Preferred;
        }

        ~AlsarenDisplayPageViewModel()
        {
            ChannelManager.IsLoagingStateChanged -= OnIsLoagingStateChanged;
        }

        /// <summary>
        /// The loading event may come from a background thread, so IsBusy is set on the main
        /// dispatcher for binding.
        /// </summary>
        private void OnIsLoagingStateChanged(object sender, bool isLoading)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                IsBusy = isLoading;
            });
        }

        /// <summary>
        /// async void as a command handler: every exception has to be caught here, or it would
        /// escape to the synchronization context.
        /// </summary>
        private async void OnExecuteGrade(object o)
        {
            try
            {
                var currentDisplayChannel = ChannelManager.CurrentDisplayChannel;
                // With no current display channel, the grade command silently does nothing.
                if (currentDisplayChannel != null)
                {
                    var viewModel = new ImageGradePageViewModel(currentDisplayChannel.ExamData);
                    await _uiManager.ShowPageAsync<IImageGradePageViewModel>(viewModel, false, true, null);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnExecuteGrade ex :{ex}");
            }
        }

        /// <summary>
        /// This is fire-and-forget from the property setter. Fast repeated changes can leave
        /// several quality requests in flight at once.
        /// </summary>
        private async void OnSelectedImageQualityChanged()
        {
            try
            {
                await ChannelManager.ChangeImageQulityAsync(SelectedImageQuality);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"OnSelectedImageQualityChanged ex:{e}");
            }
        }

        protected override void OnExecuteClose(object o)
        {
            Logger.WriteLineInfo("OnExecuteClose DispalyWindow");
            base.OnExecuteClose(o);
        }

        protected override void DoDispose()
        {
            ChannelManager.IsLoagingStateChanged -= OnIsLoagingStateChanged;
            base.DoDispose();
            ExamDatasViewModel?.Dispose();
        }

        /// <summary>
        /// 更新VAid描述框
        /// </summary>
        public void UpdateVaidDescription(Dictionary<int, DetectedObjectInfo> dicDescription, double lengthPerPixe = 1f)
        {
            VAidDiagnosis?.UpdateDescription(dicDescription, lengthPerPixe);
        }
    }
#endif

    /// <summary>
    /// Groups one set of exam images. Items with a carotid type go into named child groups, matched
    /// case-insensitively on the enum name, and all other items go into ExamDatas.
    /// </summary>
    public class ExamDataGroupViewModel : ViewModel
    {
        private bool _isSelected;
        private int _selectedCarotidGroupIndex;

        public global::System.Collections.ObjectModel.ObservableCollection<ExamDataViewModel> ExamDatas { get; }
        public global::System.Collections.ObjectModel.ObservableCollection<ExamDataChildGroupViewModel> ChildGroups { get; }

        public ExamDataChildGroupViewModel LeftCarotidGroup => ChildGroups.FirstOrDefault(x => string.Compare(x.Description, CarotidScanType.CarotidLeft.ToString(), StringComparison.OrdinalIgnoreCase) == 0);
        public ExamDataChildGroupViewModel RightCarotidGroup => ChildGroups.FirstOrDefault(x => string.Compare(x.Description, CarotidScanType.CarotidRight.ToString(), StringComparison.OrdinalIgnoreCase) == 0);
        public bool GroupVisible => ExamDatas?.Count > 0 || ChildGroups.Count > 0;
        /// <summary>
        /// This is true when either side has at least one image. A group that exists but is empty
        /// does not count.
        /// </summary>
        public bool CarotidGroupVisible => LeftCarotidGroup?.ExamDatas.Count > 0 || RightCarotidGroup?.ExamDatas.Count > 0;

        public int SelectedCarotidGroupIndex
        {
            get { return _selectedCarotidGroupIndex; }
            set
            {
                if (_selectedCarotidGroupIndex != value)
                {
                    _selectedCarotidGroupIndex = value;
                    OnPropertyChanged("SelectedCarotidGroupIndex");
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    if (!_isSelected)
                    {
                        ClearSelectedExamData();
                        ClearSelectedChildGroup();
                    }
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }

        public global::System.Windows.Input.ICommand SelectExamDataGroupCommand { get; }

        private readonly global::System.Action<ExamData> _showDisplayPage;

        /// <summary>Whether the group lists images to open on a display page (013's exam data lists).</summary>
        public bool IsImageDisplay { get; }

        /// <param name="showDisplayPage">opens the display page of an image picked in an image-display group</param>
        public ExamDataGroupViewModel(bool isImageDisplay, global::System.Action<ExamData> showDisplayPage) : this()
        {
            IsImageDisplay = isImageDisplay;
            _showDisplayPage = showDisplayPage;
        }

        public ExamDataGroupViewModel()
        {
            ExamDatas = new global::System.Collections.ObjectModel.ObservableCollection<ExamDataViewModel>();
            ChildGroups = new global::System.Collections.ObjectModel.ObservableCollection<ExamDataChildGroupViewModel>();
            SelectExamDataGroupCommand = new Common.Commands.RelayCommand(OnSelectExamDataGroupCommand);
        }

        public void AddExamData(ExamDataViewModel examDataViewModel)
        {
            // Carotid items go to their side's child group, kept in ascending Index order. For
            // example, with existing indexes 1, 3 and 5, adding index 4 inserts before 5. An item
            // whose Id is already present is ignored.
            if (!string.IsNullOrWhiteSpace(examDataViewModel.CarotidType))
            {
                var childGroup = FindOrCreateChildGroup(examDataViewModel.CarotidType);
                var existExamData = childGroup.ExamDatas.FirstOrDefault(x => x.Id == examDataViewModel.Id);
                if (existExamData == null)
                {
                    var targetExamData = childGroup.ExamDatas.FirstOrDefault(x => x.Index > examDataViewModel.Index);
                    var targetIndex = childGroup.ExamDatas.IndexOf(targetExamData);
                    // IndexOf returns -1 for null, meaning no larger Index exists, so the item is
                    // appended.
                    if (targetIndex >= 0)
                    {
                        childGroup.ExamDatas.Insert(targetIndex, examDataViewModel);
                    }
                    else
                    {
                        childGroup.ExamDatas.Add(examDataViewModel);
                    }
                }
                // The carotid properties are computed from ChildGroups, so they are raised by hand
                // after every change.
                OnPropertyChanged("LeftCarotidGroup");
                OnPropertyChanged("RightCarotidGroup");
                OnPropertyChanged("CarotidGroupVisible");
            }
            else
            {
                var existExamData = ExamDatas.FirstOrDefault(x => x.Id == examDataViewModel.Id);
                if (existExamData != null)
                {
                    return;
                }
                ExamDatas.Add(examDataViewModel);
            }
            OnPropertyChanged("GroupVisible");
        }

        public void RemoveExamData(ExamData examData)
        {
            // Carotid removal runs only while this group is visible: the hidden group of an
            // ungrouped list holds every item, carotid or not, in the flat ExamDatas list.
            if (examData.CarotidInfo != null && this.IsVisible)
            {
                var group = ChildGroups.FirstOrDefault(x => string.Compare(x.Description, examData.CarotidInfo.CarotidScanType.ToString(), StringComparison.OrdinalIgnoreCase) == 0);
                if (group == null) return;
                var examDataViewModel = group.ExamDatas.FirstOrDefault(x => x.Id == examData.Id);
                if (examDataViewModel != null)
                {
                    group.ExamDatas.Remove(examDataViewModel);
                    examDataViewModel.Dispose();
                }
                // A child group left empty is dropped, so FindOrCreateChildGroup will build a new
                // one next time.
                if (group.ExamDatas.Count <= 0)
                {
                    this.ChildGroups.Remove(group);
                }
                OnPropertyChanged("LeftCarotidGroup");
                OnPropertyChanged("RightCarotidGroup");
                OnPropertyChanged("CarotidGroupVisible");
            }
            else
            {
                var examDataViewModel = ExamDatas.FirstOrDefault(x => x.Id == examData.Id);
                if (examDataViewModel != null)
                {
                    ExamDatas.Remove(examDataViewModel);
                    examDataViewModel.Dispose();
                }
            }
            OnPropertyChanged("GroupVisible");
        }

        /// <summary>
        /// Removes an item from the flat list only. Use this when an item has moved into a carotid
        /// child group.
        /// </summary>
        public void RemoveCarotidExamDataFromGroup(ExamData examData)
        {
            var examDataViewModel = ExamDatas.FirstOrDefault(x => x.Id == examData.Id);
            if (examDataViewModel != null)
            {
                ExamDatas.Remove(examDataViewModel);
                examDataViewModel.Dispose();
            }
            OnPropertyChanged("GroupVisible");
        }

        public void SetSelectedChildGroup(CarotidScanType childGroupType)
        {
            // Casts the enum to the tab index, so CarotidScanType's numeric values must line up
            // with the tab order.
            SelectedCarotidGroupIndex = (int)childGroupType;
            // The find call creates the group when it is missing, so the null check after it never
            // takes its return path.
            var examDataChildGroupViewModel = FindOrCreateChildGroup(childGroupType.ToString());
            if (examDataChildGroupViewModel == null)
            {
                return;
            }

            ClearSelectedChildGroup();
            examDataChildGroupViewModel.IsSelected = true;
        }

        public void SetSelectedChildGroupExamData(ExamData selectedExamData)
        {
            // This needs CarotidInfo to be set on the exam data, because it is dereferenced
            // without a check.
            var examDataChildGroupViewModel = FindOrCreateChildGroup(selectedExamData.CarotidInfo.CarotidScanType.ToString());
            if (examDataChildGroupViewModel == null)
            {
                return;
            }

            var examDataViewModel = examDataChildGroupViewModel.ExamDatas.FirstOrDefault(r => r.Id == selectedExamData.Id);
            if (examDataViewModel != null)
            {
                // The clear affects only flat ExamDatas items. Other images already selected in
                // the child groups keep their selection.
                ClearSelectedExamData();
                examDataViewModel.IsSelected = true;
            }
        }

        public void ClearSelectedChildGroup()
        {
            foreach (var childGroup in ChildGroups)
            {
                childGroup.IsSelected = false;
            }
        }

        protected void OnSelectExamDataGroupCommand(object o)
        {
            // Selecting any item first marks the whole group selected. Groups are not cleared
            // here, only the items inside this group.
            IsSelected = true;
            var examData = o as ExamDataViewModel;
            if (examData != null)
            {
                if (string.IsNullOrWhiteSpace(examData.CarotidType))
                {
                    ClearSelectedChildGroup();
                }
                else
                {
                    ClearSelectedExamData();
                    // This reads the scan type from the model's CarotidInfo, which must be set
                    // whenever CarotidType is non-blank.
                    SetSelectedChildGroup(examData.Model.CarotidInfo.CarotidScanType);
                }
                if (IsImageDisplay)
                {
                    _showDisplayPage?.Invoke(examData.Model);
                }
            }
        }

        /// <summary>Empties the group (before a refresh fills it again).</summary>
        public void ClearExamData()
        {
            ExamDatas.ToList().ForEach(d => d.Dispose());
            ExamDatas.Clear();
            OnDispose();
            ChildGroups.Clear();
            OnPropertyChanged("LeftCarotidGroup");
            OnPropertyChanged("RightCarotidGroup");
            OnPropertyChanged("CarotidGroupVisible");
            OnPropertyChanged("GroupVisible");
        }

        public void SelectedAllExamData()
        {
            foreach (var item in ExamDatas)
            {
                item.IsSelected = true;
            }
        }

        /// <summary>Selects the child group of a thyroid position (when the group has one).</summary>
        public void SetSelectedThyroidChildGroup(string position)
        {
            var childGroup = ChildGroups.FirstOrDefault(x => string.Compare(x.Description, position, StringComparison.OrdinalIgnoreCase) == 0);
            if (childGroup != null)
            {
                ClearSelectedChildGroup();
                childGroup.IsSelected = true;
            }
        }

        public void SetSelectedThroidChildGroupExamData(ExamData selectedExamData)
        {
            var position = (selectedExamData.ImageLocation as PositionImageLocationInfo)?.Position;
            var examDataViewModel = ChildGroups.FirstOrDefault(x => string.Compare(x.Description, position, StringComparison.OrdinalIgnoreCase) == 0)
                ?.ExamDatas.FirstOrDefault(r => r.Id == selectedExamData.Id);
            if (examDataViewModel != null)
            {
                ClearSelectedExamData();
                examDataViewModel.IsSelected = true;
            }
        }

        private void ClearSelectedExamData()
        {
            foreach (var item in ExamDatas)
            {
                item.IsSelected = false;
            }
        }

        private ExamDataChildGroupViewModel FindOrCreateChildGroup(string carotidScanType)
        {
            var childGroup = ChildGroups.FirstOrDefault(x => string.Compare(x.Description, carotidScanType, StringComparison.OrdinalIgnoreCase) == 0);
            if (childGroup == null)
            {
                childGroup = new ExamDataChildGroupViewModel { Description = carotidScanType };
                ChildGroups.Add(childGroup);
                // For the first child group, the tab goes to 0 for left and 1 for any other type.
                // Adding a second group always resets it to 0. The check against the left name is
                // case-sensitive, unlike the lookup.
                if (ChildGroups.Count == 1)
                {
                    SelectedCarotidGroupIndex = carotidScanType.Equals(CarotidScanType.CarotidLeft.ToString()) ? 0 : 1;
                }
                else
                {
                    SelectedCarotidGroupIndex = 0;
                }
            }
            return childGroup;
        }

        protected void OnDispose()
        {
            // This disposes only the items in child groups, not those in ExamDatas.
            ChildGroups.SelectMany(g => g.ExamDatas).ToList().ForEach(d => d.Dispose());
        }
    }

}
