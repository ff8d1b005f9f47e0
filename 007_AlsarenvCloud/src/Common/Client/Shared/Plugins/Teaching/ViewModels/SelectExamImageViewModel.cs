/*
 * Runs the image picker for an exam answer. It asks the teaching manager for terminal images and
 * fills the thumbnail list from the manager's change event, not from the request's return value.
 * Refresh clears and reloads, and show-more requests again with the current count. A single click
 * only records the selection, while a double click records it and submits. Submitting raises
 * ImageDataSelected with the chosen image and closes the page.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// 选择图像页面视图模型。
    /// </summary>
    public class SelectExamImageViewModel : ModalPageViewModel, ISelectExamImageViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly ITeachingManager _teachingManager;
        /// <summary>
        /// The last image clicked; it stays null until a thumbnail is clicked, which keeps submit
        /// from doing anything.
        /// </summary>
        private TeachingTerminalImageData _selectedImageData;

        /// <summary>
        /// 图像选择事件。
        /// </summary>
        public event EventHandler<TeachingTerminalImageData> ImageDataSelected;

        /// <summary>
        /// 获取映像列表。
        /// </summary>
        public ObservableCollection<ImageThumbnailViewModel> ImageList { get; }

        /// <summary>
        /// 获取或设置刷新命令。
        /// </summary>
        public ButtonCommand RefreshCommand { get; set; }

        /// <summary>
        /// 获取或设置显示更多命令。
        /// </summary>
        public ButtonCommand ShowMoreCommand { get; set; }

        /// <summary>
        /// 初始化选择图像页面视图模型的新实例。
        /// </summary>
        public SelectExamImageViewModel()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();

            ImageList = new ObservableCollection<ImageThumbnailViewModel>();
            RefreshCommand = new ButtonCommand(OnRefresh);
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore);

            // Thumbnails arrive only through this event, so without the subscription the list
            // stays empty even when loading succeeds.
            if (_teachingManager != null)
            {
                _teachingManager.StudentTerminalImageDatasChanged += OnStudentTerminalImageDatasChanged;
            }

            InitData();
        }

        /// <summary>
        /// 初始化数据。
        /// </summary>
        public async void InitData()
        {
            IsBusy = true;
            // Cleared before the request, so re-sent images are added fresh by the change handler
            // instead of being skipped as ids already present.
            ImageList.Clear();
            // A false result closes the page first and then shows the warning; IsBusy is reset in
            // either case.
            if (!await _teachingManager.GetTerminalImageDatas(false))
            {
                //若界面加载时未获取到图像数据，退回主界面。
                OnClosedRequest();
                _uiManager.ShowMessageBox("Warning", "NoUltrasoundImageMessage", MessageBoxButtonEnum.Ok);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Removals are applied before additions. An id not in the list yields null, which Remove
        /// ignores. Added items whose id is already present are skipped, so this handler never
        /// creates a second thumbnail for one id.
        /// </summary>
        private void OnStudentTerminalImageDatasChanged(object sender, CollectionChangedArgs<TeachingTerminalImageData> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    ImageList.Remove(ImageList.FirstOrDefault(a => a.ImageData.Id == item.Id));
                }
            }
            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    if (ImageList.FirstOrDefault(x => x.ImageData.Id == item.Id) == null)
                    {
                        ImageList.Add(new ImageThumbnailViewModel(item, OnImageSingleClick, OnImageDoubleClick));
                    }
                }
            }
        }

        /// <summary>
        /// 刷新命令。
        /// </summary>
        /// <param name="o">刷新参数。</param>
        public void OnRefresh(object o)
        {
            InitData();
        }

        /// <summary>
        /// 显示更多命令
        /// </summary>
        /// <param name="obj"></param>
        private async void OnExecuteShowMore(object obj)
        {
            IsBusy = true;
            // Passes the number of thumbnails already shown as the second argument; any new images
            // reach the list through the change handler.
            await _teachingManager.GetTerminalImageDatas(false, ImageList.Count);
            IsBusy = false;
        }

        /// <summary>
        /// 处理图像单击命令。
        /// </summary>
        /// <param name="obj">命令参数。</param>
        private void OnImageSingleClick(object obj)
        {
            if (obj is TeachingTerminalImageData imageData)
            {
                _selectedImageData = imageData;
            }
        }

        /// <summary>
        /// 处理图像双击命令。
        /// </summary>
        /// <param name="obj">命令参数。</param>
        private void OnImageDoubleClick(object obj)
        {
            // Records the selection and submits at once, so a double click both selects and
            // confirms.
            if (obj is TeachingTerminalImageData imageData)
            {
                _selectedImageData = imageData;
                OnExecuteSubmitCommand(null);
            }
        }

        /// <summary>
        /// 执行提交命令。
        /// </summary>
        /// <param name="o">命令参数。</param>
        protected override void OnExecuteSubmitCommand(object o)
        {
            // Without a selection nothing happens and the page stays open; otherwise listeners
            // receive the image before the page asks to close.
            if (_selectedImageData != null)
            {
                ImageDataSelected?.Invoke(this, _selectedImageData);
                OnClosedRequest();
            }
        }
    }
}
