/*
 * Keeps a thumbnail list of student terminal images in step with the teaching manager. InitData
 * and Refresh clear the list, raise DataCleared and ask the manager for images starting from 0.
 * Show More asks again, passing the number of thumbnails already shown. ImageList itself changes
 * only in the StudentTerminalImageDatasChanged handler, which removes thumbnails by Id and adds
 * only Ids not yet present, so overlapping batches do not duplicate. Double-clicking a thumbnail
 * opens a preview page.
 */
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ImageManageViewModel : AbstractTeachingTabItemViewModel
    {
        public event EventHandler DataCleared;

        public ObservableCollection<ImageThumbnailViewModel> ImageList { get; }

        public ButtonCommand RefreshCommand { get; set; }

        public ButtonCommand ShowMoreCommand { get; set; }

        public ImageManageViewModel(string actionDescription)
            : base(actionDescription)
        {
            ImageList = new ObservableCollection<ImageThumbnailViewModel>();

            RefreshCommand = new ButtonCommand(OnRefresh);
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore);

            // If no TeachingManager exists at construction, the handler is never attached and no
            // image changes reach ImageList.
            if (this.TeachingManager != null)
            {
                TeachingManager.StudentTerminalImageDatasChanged += OnStudentTerminalImageDatasChanged;
            }
        }

        public override async void InitData()
        {
            IsBusy = true;

            //清除所有已显示数据，根据当前条件重新搜索刷新
            ImageList.Clear();

            // Raised after the list is emptied so listeners can drop state tied to the old
            // thumbnails; the event args are null.
            DataCleared?.Invoke(this, null);

            // The returned value is not used here; ImageList is filled by
            // OnStudentTerminalImageDatasChanged when the manager reports added items.
            await TeachingManager.GetTerminalImageDatas(false, 0);
            base.InitData();

            IsBusy = false;
        }

        private void OnStudentTerminalImageDatasChanged(object sender, CollectionChangedArgs<TeachingTerminalImageData> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    // When no thumbnail has this Id, FirstOrDefault yields null and Remove returns
                    // false, leaving the list unchanged.
                    ImageList.Remove(ImageList.FirstOrDefault(a => a.ImageData.Id == item.Id));
                }
            }
           
            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    if (ImageList.FirstOrDefault(x => x.ImageData.Id == item.Id) == null)
                    {
                        //增量添加数据
                        ImageList.Add(new ImageThumbnailViewModel(item,null, OnImageDoubleClick));
                    }
                }
            }
        }

        public void OnRefresh(object o)
        {
            InitData();
        }

        private async void OnExecuteShowMore(object obj)
        {
            IsBusy = true;
            // Passes the current thumbnail count, where InitData passes 0 right after clearing;
            // for example, with 20 shown the request carries 20.
            await TeachingManager.GetTerminalImageDatas(false, ImageList.Count);
            IsBusy = false;
        }

        private void OnImageDoubleClick(object obj)
        {
            // The double-click handler gets the image data object; anything else is ignored.
            var imageData = obj as TeachingTerminalImageData;
            if (imageData != null)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                var exerciseReviewViewModel = new ImagePreviewViewModel(imageData);
                uiManager.ShowPageAsync<IImagePreviewViewModel>(exerciseReviewViewModel, false, false, null);
            }
        }

        public override void Clear()
        {
            ImageList.Clear();
            DataCleared?.Invoke(this, null);
            base.Clear();
        }
    }
}
