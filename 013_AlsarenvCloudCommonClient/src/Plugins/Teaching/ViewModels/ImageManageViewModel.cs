/*
 * Shows student terminal images as thumbnails kept in step with the teaching manager. InitData and
 * ShowMore only request data, with the current count as paging offset. ImageList is filled from
 * the manager's StudentTerminalImageDatasChanged event. Double-clicking a thumbnail opens a
 * preview page.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ImageManageViewModel : AbstractTeachingTabItemViewModel
    {
        #region Events
        /// <summary>
        /// Raised with null args whenever ImageList is emptied by InitData or Clear.
        /// </summary>
        public event EventHandler DataCleared;
        #endregion

        #region Properties
        public ObservableCollection<ImageThumbnailViewModel> ImageList { get; }

        public ButtonCommand RefreshCommand { get; set; }
        public ButtonCommand ShowMoreCommand { get; set; }
        #endregion

        #region Constructors

        public ImageManageViewModel(string actionDescription) : base(actionDescription)
        {
            ImageList = new ObservableCollection<ImageThumbnailViewModel>();
            RefreshCommand = new ButtonCommand(OnRefresh);
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore);
            if (TeachingManager != null)
            {
                TeachingManager.StudentTerminalImageDatasChanged += OnStudentTerminalImageDatasChanged;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Empties the list and notifies before fetching from offset 0, so the event refills it
        /// from scratch; base.InitData runs only after the fetch completes.
        /// </summary>
        public override async void InitData()
        {
            IsBusy = true;
            ImageList.Clear();
            DataCleared?.Invoke(this, null);
            await TeachingManager.GetTerminalImageDatas(false, 0);
            base.InitData();
            IsBusy = false;
        }

        private void OnStudentTerminalImageDatasChanged(object sender, CollectionChangedArgs<Managers.Interfaces.Data.Teaching.TeachingTerminalImageData> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    // Missing ids give null, and Remove(null) just returns false.
                    ImageList.Remove(ImageList.FirstOrDefault(a => a.ImageData.Id == item.Id));
                }
            }
            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    // Items already present by Id are skipped, so repeated pages add no
                    // duplicates; new ones are appended in arrival order with the double-click
                    // callback attached.
                    if (ImageList.FirstOrDefault(x => x.ImageData.Id == item.Id) == null)
                    {
                        ImageList.Add(new ImageThumbnailViewModel(item, null, OnImageDoubleClick));
                    }
                }
            }
        }

        public void OnRefresh(object o)
        {
            InitData();
        }

        async void OnExecuteShowMore(object obj)
        {
            IsBusy = true;
            // The count of loaded thumbnails is the offset for the next page.
            await TeachingManager.GetTerminalImageDatas(false, ImageList.Count);
            IsBusy = false;
        }

        private void OnImageDoubleClick(object obj)
        {
            // Parameters that are not image data are ignored.
            var data = obj as Managers.Interfaces.Data.Teaching.TeachingTerminalImageData;
            if (data != null)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                ImagePreviewViewModel imageVM = new ImagePreviewViewModel(data);
                uiManager.ShowPageAsync<IImagePreviewViewModel>(imageVM, false);
            }
        }

        public override void Clear()
        {
            // The local list is emptied and listeners notified before base.Clear runs.
            ImageList.Clear();
            DataCleared?.Invoke(this, null);
            base.Clear();
        }
        #endregion
    }
}
