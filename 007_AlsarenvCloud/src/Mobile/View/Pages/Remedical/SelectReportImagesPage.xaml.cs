/*
 * Builds a selectable list of report images that mixes local exam images with remote exam data,
 * grouped under translated local and remote headings. Setup waits for a modal push while the
 * binding context is a ReportImageTabControlViewModel. Local images then go in one per row, and
 * the remote exam data of the first group two per row, into one shared collection; handlers keep
 * that collection in step with later additions and regrouping. A snapshot of what was selected at
 * setup drives both the check-all box and the back button. The _skip flag keeps the check-all box
 * and the per-item selection handlers from triggering one another.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Syncfusion.ListView.XForms;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Remedical;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectReportImagesPage : PrimaryContentPage
    {
        private Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section.LocalImageTabItemViewModel _localImagesViewModel;
        private RemoteImageTabItemViewModel _remoteImageTabItemViewModel;
        /// <summary>
        /// Flat list bound to ExamImagesList: each local image is its own entry, and remote exam
        /// data are wrapped in two-column rows.
        /// </summary>
        private readonly ObservableCollection<IShowDataContainer> _allImagesViewModel;
        /// <summary>
        /// Exam data of the first remote group currently listed; null until a non-empty group has
        /// been set up.
        /// </summary>
        private ObservableCollection<ExamDataViewModel> _serverExamDatas;
        /// <summary>
        /// Local image names and remote exam ids that were selected when they were first listed. It
        /// is compared against the row total for the check-all state and consulted by the back
        /// button.
        /// </summary>
        private List<string> _selectedImages;
        /// <summary>
        /// Re-entry guard, set while the check-all box or all item selections are being changed in
        /// code.
        /// </summary>
        private bool _skip;
        public SelectReportImagesPage()
        {
            InitializeComponent();
            _allImagesViewModel = new ObservableCollection<IShowDataContainer>();
            _selectedImages = new List<string>();
            // Setup is deferred to OnModalPushed, so nothing is listed until a modal push happens.
            Application.Current.ModalPushed += OnModalPushed;
            // Headings come from the item type, not from the property name: standalone
            // ExamImageViewModel entries go under the local heading, and every two-column remote
            // row falls to the remote heading.
            ExamImagesList.DataSource.GroupDescriptors.Add(new Syncfusion.DataSource.GroupDescriptor()
            {
                PropertyName = "IsLocalImage",
                KeySelector = (object obj) =>
                {
                    string result = TranslateHelper.Translate("RemoteImages");
                    if (obj is ExamImageViewModel)
                    {
                        result = TranslateHelper.Translate("LocalImages");
                    }
                    return result;
                }
            });
        }

        private void OnModalPushed(object sender, ModalPushedEventArgs e)
        {
            // Runs setup at most once. Pushes made while BindingContext is some other type are
            // ignored, and a later push retries.
            if (_localImagesViewModel == null)
            {
                if (BindingContext is ReportImageTabControlViewModel)
                {
                    var reportImagesViewModel = (ReportImageTabControlViewModel)BindingContext;
                    _localImagesViewModel = reportImagesViewModel.LocalImages;
                    _localImagesViewModel.Images.CollectionChanged += OnImagesCollectionChanged;
                    _remoteImageTabItemViewModel = reportImagesViewModel.RemoteImages;
                    _remoteImageTabItemViewModel.PropertyChanged += OnPropertyChanged;
                    InitializeLocalImages(_localImagesViewModel.Images);
                    InitializeRemoteImages(_remoteImageTabItemViewModel.Groups);
                }
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Groups is raised after each batch of remote exams, off the UI thread. When the first
            // group is not the one listed (there was none at setup, or Groups was cleared and
            // filled again), its exam data replaces the listed remote rows and is watched.
            if (e.PropertyName == "Groups")
            {
                // Groups can be replaced wholesale by a refresh, so the handler reads the sender
                // rather than a stored group.
                RemoteImageTabItemViewModel tab = sender as RemoteImageTabItemViewModel;
                Logger.WriteLineError(string.Format("Enter Group Property  {0}",tab.Groups.Count));
                AppManager.Instance.GetManager<IPlatformManager>().MainDispatcher.Invoke(() =>
                {
                    // The reference comparison skips batches that only grew the collection already
                    // being watched; those additions reach OnExamDatasCollectionChanged instead.
                    if (tab.Groups.Count < 1 || tab.Groups[0].ExamDatas == _serverExamDatas)
                        return;
                    if (_serverExamDatas != null)
                    {
                        // Unhooks the old collection and drops its ids from the snapshot, so stale
                        // selections don't inflate the check-all count.
                        _serverExamDatas.CollectionChanged -= OnExamDatasCollectionChanged;
                        _serverExamDatas.ForEach(examData =>
                        {
                            examData.PropertyChanged -= OnRemoteExamPropertyChanged;
                            _selectedImages.Remove(examData.Id);
                        });
                    }
                    // Only remote rows are removed, and local entries stay. ToList copies the
                    // matches first so the collection isn't changed while it is enumerated.
                    _allImagesViewModel.Where(item => item is ImageTwoColumnsViewModel<ExamDataViewModel>).ToList().ForEach(item => _allImagesViewModel.Remove(item));
                    InitializeRemoteImages(tab.Groups);
                });
            }

        }

        private void OnImagesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions are handled; removals or replacements in the local collection leave
            // the list unchanged.
            if(e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object newItem in e.NewItems)
                {
                    ExamImageViewModel examImage = newItem as ExamImageViewModel;
                    if (examImage != null)
                    {
                        examImage.PropertyChanged += OnExamImagePropertyChanged;
                        // New local images go to the top of the list and are not added to the
                        // selection snapshot. The check-all box is cleared and then re-evaluated
                        // by SetExamImages.
                        _allImagesViewModel.Insert(0, examImage);
                    }
                }
                SetCheckAllState(false);
                SetExamImages();
            }
        }

        private void InitializeLocalImages(ObservableCollection<ExamImageViewModel> images)
        {
            // Existing local images keep their order, and any already selected are recorded in the
            // snapshot by name.
            images.ToList().ForEach(examImage =>
            {
                if (examImage.IsSelected)
                {
                    _selectedImages.Add(examImage.Name);
                }
                examImage.PropertyChanged += OnExamImagePropertyChanged;
                _allImagesViewModel.Add(examImage);
            });
        }

        private void OnExamImagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var examImage = sender as ExamImageViewModel;
            if (examImage != null)
            {
                if (e.PropertyName == "IsSelected")
                {
                    // One deselection is enough to uncheck the box. A selection only checks it
                    // after both sources are scanned and nothing unselected remains; a missing
                    // remote list counts as fully selected.
                    if (!examImage.IsSelected)
                    {
                        SetCheckAllState(false);
                    }
                    else
                    {
                        var localExamImages = _localImagesViewModel.Images.ToList().Where(localImage => !localImage.IsSelected);
                        var serverExamImages = _serverExamDatas?.Where(examData => !examData.IsSelected);
                        if (localExamImages.ToList().Count <= 0 && (serverExamImages == null || !serverExamImages.Any()))
                        {
                            SetCheckAllState(true);
                        }

                    }
                }
            }
        }

        private void InitializeRemoteImages(ObservableCollection<ExamDataGroupViewModel> groups)
        {
            // With no remote group there is nothing to watch, but the list is still bound so the
            // local images appear.
            if (groups.Count < 1)
            {
                SetExamImages();
                return;
            }
            _serverExamDatas = groups[0].ExamDatas;
            _serverExamDatas.CollectionChanged += OnExamDatasCollectionChanged;

            List<ExamDataViewModel> examDatas = _serverExamDatas?.ToList();
            // Pairs items by stepping two at a time. For example, 5 exam data give rows (0,1),
            // (2,3) and (4, empty right column).
            for (int index = 0; index <= examDatas.Count - 1; index += 2)
            {
                bool twoColumns = index + 1 < examDatas.Count;
                ExamDataViewModel left = examDatas[index];
                ExamDataViewModel right = twoColumns ? examDatas[index + 1] : null;
                if (left != null)
                {
                    left.PropertyChanged += OnRemoteExamPropertyChanged;
                    if (left.IsSelected)
                    {
                        _selectedImages.Add(left.Id);
                    }
                }
                if (right != null)
                {
                    right.PropertyChanged += OnRemoteExamPropertyChanged;
                    if (right.IsSelected)
                    {
                        _selectedImages.Add(right.Id);
                    }
                }
                // Every pair becomes one row, and each exam datum in it is watched for selection
                // changes.
                _allImagesViewModel.Add(new ImageTwoColumnsViewModel<ExamDataViewModel>(left, right));
            }
            SetExamImages();
        }

        private void OnRemoteExamPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var examData = sender as ExamDataViewModel;
            if (examData != null)
            {
                if (e.PropertyName == "IsSelected")
                {
                    // Mirrors OnExamImagePropertyChanged, but here _serverExamDatas is used
                    // without a null check.
                    if (!examData.IsSelected)
                    {
                        SetCheckAllState(false);
                    }
                    else
                    {
                        var localExamImages = _localImagesViewModel.Images.ToList().Where(examImage => !examImage.IsSelected);
                        var serverExamImages = _serverExamDatas.Where(data => !data.IsSelected);
                        if (localExamImages.ToList().Count <= 0 && !serverExamImages.Any())
                        {
                            SetCheckAllState(true);
                        }

                    }
                }
            }
        }

        private void OnExamDatasCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Additions are appended as rows. A half-filled last row is completed first. For
                // example, with a last row (4, empty) and new items a, b, c, item a fills the
                // right column and b, c form a new row.
                if (e.NewItems.Count < 1)
                {
                    return;
                }
                int startIndex = 0;
                // If the last entry is a local image or the list is empty, the cast gives null and
                // all new items start fresh rows.
                var lastImage = _allImagesViewModel.LastOrDefault() as ImageTwoColumnsViewModel<ExamDataViewModel>;
                if (lastImage != null)
                {
                    if (!lastImage.IsRightColumnExists)
                    {
                        startIndex = 1;
                        lastImage.RightColumn = e.NewItems[0] as ExamDataViewModel;
                        // Writing the row back into its own slot raises a replace notification, so
                        // the list redraws the newly filled column.
                        _allImagesViewModel[_allImagesViewModel.Count - 1] = lastImage;
                        if (lastImage.RightColumn != null)
                        {
                            lastImage.RightColumn.PropertyChanged += OnRemoteExamPropertyChanged;
                        }
                    }
                }

                // Newly added exam data are watched, but they are not added to the selection
                // snapshot.
                for (int index = startIndex; index <= e.NewItems.Count - 1; index = index + 2)
                {
                    ExamDataViewModel left = e.NewItems[index] as ExamDataViewModel;
                    ExamDataViewModel right = index + 1 < e.NewItems.Count ? e.NewItems[index + 1] as ExamDataViewModel : null;
                    if (left != null)
                    {       
                        left.PropertyChanged += OnRemoteExamPropertyChanged;
                    }

                    if (right != null)
                    {
                        right.PropertyChanged += OnRemoteExamPropertyChanged;
                    }
                    _allImagesViewModel.Add(new ImageTwoColumnsViewModel<ExamDataViewModel>(left, right));
                }
            }
        }

        private void SetExamImages()
        {
            int examDataCount = 0;
            int examImagesCount = 0;
            // A full row counts as two items and a half row as one. For example, 3 local images
            // plus rows (a,b) and (c) give a count of 6.
            foreach (IShowDataContainer container in _allImagesViewModel)
            {
                var imagesVm = container as ImageTwoColumnsViewModel<ExamDataViewModel>;
                if (imagesVm != null)
                {
                    if (imagesVm.IsRightColumnExists)
                    {
                        examDataCount = examDataCount + 2;
                    }
                    else
                    {
                        examDataCount++;
                    }
                }

                if (container is ExamImageViewModel)
                {
                    examImagesCount++;
                }
            }

            int count = examImagesCount + examDataCount;
            // Only ever sets the box to checked. A mismatch leaves it in whatever state it is
            // already in.
            if (_selectedImages.Count == count)
            {
                SetCheckAllState(true);
            }
            ExamImagesList.IsBusy = false;
            // Assigned on every call. The same collection instance is bound each time, and IsBusy
            // is cleared once the data is in place.
            ExamImagesList.ItemsSource = _allImagesViewModel;
        }

        private void OnFinishClick(object sender, System.EventArgs e)
        {
            // Finishing reuses the back-button path, keeping the current selections.
            SendBackButtonPressed();
        }

        private void OnBackButtonClick(object sender, System.EventArgs e)
        {
            try
            {
                // Any selection not in the snapshot is cleared, whether it was added by hand or by
                // the check-all box. This only deselects: items in the snapshot keep whatever
                // state they have now.
                _localImagesViewModel?.Images?.ToList().ForEach(examImage =>
                {
                    if (!_selectedImages.Contains(examImage.Name))
                    {
                        examImage.IsSelected = false;
                    }
                });
                _serverExamDatas?.ForEach(examData =>
                {
                    if (!_selectedImages.Contains(examData.Id))
                    {
                        examData.IsSelected = false;
                    }
                });
            }
            catch (System.Exception exception)
            {
                Logger.WriteLineError($"Select Report Page Back button pressed error：{exception}");
            }
            
        }

        private void SetCheckAllState(bool isChecked)
        {
            // Returns early while a check-all change is being applied, so the per-item handlers
            // don't flip the box partway through the loop.
            if (_skip)
                return;
            // With _skip set, the box's own state-change handler returns early instead of pushing
            // this value back onto every item.
            _skip = true;
            CheckAllBox.IsChecked = isChecked;
            _skip = false;
        }

        private void CheckAllBox_StateChanged(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (_skip) return;
            _skip = true;
            // An indeterminate box (null IsChecked) is treated as unchecked and clears every
            // selection.
            _localImagesViewModel?.Images?.ToList().ForEach(examImage => examImage.IsSelected = e.IsChecked.GetValueOrDefault());
            _serverExamDatas?.ForEach(examData => examData.IsSelected = e.IsChecked.GetValueOrDefault());
            _skip = false;
        }
        public override void Dispose()
        {
           
            // Unhooks the item and collection handlers that setup attached, then clears the
            // references so later events and handlers find nothing to act on.
            _localImagesViewModel?.Images?.ToList().ForEach(examImage => examImage.PropertyChanged -= OnExamImagePropertyChanged);
            _serverExamDatas?.ForEach(examData => examData.PropertyChanged -= OnRemoteExamPropertyChanged);
            Application.Current.ModalPushed -= OnModalPushed;
            if (_remoteImageTabItemViewModel != null)
            {
                _remoteImageTabItemViewModel.PropertyChanged -= OnPropertyChanged;
            }
            if (_localImagesViewModel?.Images != null)
            {
                _localImagesViewModel.Images.CollectionChanged -= OnImagesCollectionChanged;
            }
            if (_serverExamDatas != null)
            {
                _serverExamDatas.CollectionChanged -= OnExamDatasCollectionChanged;
            }
            _localImagesViewModel = null;
            _selectedImages = null;
            _serverExamDatas = null;
            base.Dispose();
        }

        private void SfPullToRefresh_OnRefreshing(object sender, System.EventArgs e)
        {
            // The refreshed groups arrive through the Groups property change handled in
            // OnPropertyChanged, which rebuilds the remote rows.
            _remoteImageTabItemViewModel?.RefreshCommand.Execute(null);
        }
    }
}
