/*
 * Backs a modal page for choosing one terminal image provided by the teaching manager. Images are
 * requested in batches, with offset 0 for a reload and the current count for more. Rows enter
 * ImageList only through the manager's change event and are deduplicated by image Id. A single
 * click records the selection, a double click records it and submits, and submitting raises
 * ImageDataSelected with the chosen image and closes the page; if the first request reports
 * failure, the page closes and shows a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class SelectExamImageViewModel : ModalPageViewModel, ISelectExamImageViewModel
    {
        readonly IUIManager _uiManager;
        readonly ITeachingManager _teachingManager;
        /// <summary>
        /// Holds the last clicked image; nothing here clears it, so a submit uses it until another
        /// image is clicked.
        /// </summary>
        TeachingTerminalImageData _selectedImageData;

        public event EventHandler<TeachingTerminalImageData> ImageDataSelected;

        public global::System.Collections.ObjectModel.ObservableCollection<ImageThumbnailViewModel> ImageList { get; }
        public ButtonCommand RefreshCommand { get; set; }
        public ButtonCommand ShowMoreCommand { get; set; }

        public SelectExamImageViewModel()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            ImageList = new global::System.Collections.ObjectModel.ObservableCollection<ImageThumbnailViewModel>();
            RefreshCommand = new ButtonCommand(OnRefresh);
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore);

            // The handler is attached before InitData runs, so changes the manager raises during
            // the first request can reach the list.
            if (_teachingManager != null)
            {
                _teachingManager.StudentTerminalImageDatasChanged += OnStudentTerminalImageDatasChanged;
            }

            InitData();
        }

        public async void InitData()
        {
            IsBusy = true;
            ImageList.Clear();
            // A false result closes the page before the warning appears; IsBusy is lowered in both
            // cases.
            if (!await _teachingManager.GetTerminalImageDatas(false, 0))
            {
                OnClosedRequest();
                _uiManager.ShowMessageBox("Warning", "NoUltrasoundImageMessage", MessageBoxButtonEnum.OK);
            }
            IsBusy = false;
        }

        void OnStudentTerminalImageDatasChanged(object sender, Alsaren.IUS.Common.Args.CollectionChangedArgs<Managers.Interfaces.Data.Teaching.TeachingTerminalImageData> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    // Removal matches by image Id; an unknown Id passes null to Remove, which
                    // changes nothing.
                    ImageList.Remove(ImageList.FirstOrDefault(a => a.ImageData.Id == item.Id));
                }
            }
            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    // Images already listed are skipped, so a repeated batch after Refresh or
                    // ShowMore adds no duplicates.
                    if (ImageList.FirstOrDefault(x => x.ImageData.Id == item.Id) == null)
                    {
                        ImageList.Add(new ImageThumbnailViewModel(item, OnImageSingleClick, OnImageDoubleClick));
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
            // The current row count is the offset, so 30 shown images ask for images from 30 on.
            await _teachingManager.GetTerminalImageDatas(false, ImageList.Count);
            IsBusy = false;
        }

        private void OnImageSingleClick(object obj)
        {
            var imageData = obj as TeachingTerminalImageData;
            if (imageData != null)
            {
                _selectedImageData = imageData;
            }
        }

        private void OnImageDoubleClick(object obj)
        {
            var imageData = obj as TeachingTerminalImageData;
            if (imageData != null)
            {
                _selectedImageData = imageData;
                OnExecuteSubmitCommand(null);
            }
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            // Without a selection, the submit does nothing and the page stays open.
            if (_selectedImageData != null)
            {
                ImageDataSelected?.Invoke(this, _selectedImageData);
                OnClosedRequest();
            }
        }
    }
}
