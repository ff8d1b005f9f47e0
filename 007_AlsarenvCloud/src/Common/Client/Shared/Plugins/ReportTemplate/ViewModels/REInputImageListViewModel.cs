/*
 * Keeps the Images collection of a report image-list element in step with the element's
 * FileImageValue entries, matching each image by the name from GetImageName. Images are loaded
 * when the view model is built and are added and removed when the element's value collection
 * changes. They get fresh bytes when the report data raises DataUpdated, and they are renumbered
 * from 1 when index display is on. The remove command deletes the matching value from the element
 * value and asks the report manager to remove the description at that image's index. Collection
 * edits go through the main dispatcher, and DoDispose drops the DataUpdated subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Report;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    public class REInputImageListViewModel : InputImageListViewModel
    {
        private readonly IPlatformManager _platformManager;
        private readonly INewReportManager _newReportManager;
        private readonly ImageListElementValue _elementValue;
        private readonly ReportData _reportData;
        private bool _isImageListIndexVisible;
        /// <summary>
        /// Margin subtracted twice, once for each side, from the template page width when Width is
        /// computed.
        /// </summary>
        private const double DefaultMargin = 56.83d;
        public double Width { get; set; }
        public REInputImageListViewModel(InputImageList element, ImageListElementValue elementValue, bool isImageListIndexVisible = false) : base(element, elementValue)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _newReportManager = AppManager.Instance.GetManager<INewReportManager>();
            RemoveImageCommand = new IUS.Common.Client.ViewModels.ButtonCommand(OnRemoveImage);

            IsElementTagRequired = true;
            _elementValue = elementValue;
            _isImageListIndexVisible = isImageListIndexVisible;
            // Without an element value no images are loaded and DataUpdated is not subscribed, so
            // DoDispose has nothing to detach.
            if (_elementValue != null)
            {
                // If the base constructor calls Initialize, _elementValue is still unassigned
                // there and the override returns, so this call is the one that loads the images.
                Initialize();
                var newReportManager = AppManager.Instance.GetManager<INewReportManager>();
                _reportData = newReportManager.ReportData;
                if (_reportData != null)
                {
                    _reportData.DataUpdated += OnReportDataUpdated;
                }
            }
            
            var rt = element.GetReportTemplateDocument();
            if (rt != null)
            {
                //公式总计算长度
                var lineCount = Column > 2 ? 2 : Column;
                // lineCount is Column capped at 2, and Width = (page width − 2 × 56.83) × 2/3 ×
                // lineCount. For a page width of 600 and Column 3 this gives (600 − 113.66) × 2/3
                // ≈ 324.23, times 2 ≈ 648.45.
                Width = (rt.PageSize.Width - DefaultMargin * 2) * 2 / 3 * lineCount;
            }
        }

        public IUS.Common.Client.ViewModels.ButtonCommand RemoveImageCommand { get; }
        /// <summary>
        /// Only ImageItemViewModel arguments are handled. The value with the same name is removed
        /// from the element value, the items are renumbered, and then the description at the item's
        /// Index, read after renumbering, is removed.
        /// </summary>
        private void OnRemoveImage(object obj)
        {
            if (obj is ImageItemViewModel image)
            {
                var imageValue = _elementValue.Value.OfType<FileImageValue>().FirstOrDefault(v => GetImageName(v) == image.Name);
                if (imageValue != null)
                {
                    _elementValue.RemoveValue(imageValue);
                }
                ReSetIndex();
                _newReportManager.RemoveDescription(image.Index);
            }
        }

        private void ReSetIndex()
        {
            // When index display is off, the items keep their Index values unchanged.
            if (_isImageListIndexVisible)
            {
                int index = 1;
                foreach (var item in Images)
                {
                    item.IsImageListIndexVisible = _isImageListIndexVisible;
                    item.Index = index;
                    index++;
                }
            }
        }

        /// <summary>
        /// Only refreshes the bytes of images already in the list; it neither adds nor removes
        /// items.
        /// </summary>
        private void OnReportDataUpdated(object sender, EventArgs e)
        {
            if (_elementValue is null)
            {
                return;
            }

            foreach (var imageValue in _elementValue.Value.OfType<FileImageValue>())
            {
                var imageName = GetImageName(imageValue);
                var imageInfo = Images.FirstOrDefault(i => i.Name == imageName);
                if (imageInfo != null)
                {
                    imageInfo.ImageBytes = imageValue.ImageBuffer?.GetBytes(); 
                }
            }

            ReSetIndex();
        }

        protected override void OnImageListValueChanged(object sender, CollectionChangedArgs<IImageElementValue> e)
        {
            AddImageInfos(e.AddedItems.OfType<FileImageValue>());
            foreach (var removedItem in e.RemovedItems.OfType<FileImageValue>())
            {
                // remove image info
                var imageName = GetImageName(removedItem);
                // Removed values are matched to items by name, so with duplicate names only the
                // first matching item is removed.
                var imageInfo = Images.FirstOrDefault(i => i.Name == imageName);
                if (imageInfo != null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        Images.Remove(imageInfo);
                    });
                }
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            if (_elementValue != null && _reportData != null)
            {
                _reportData.DataUpdated -= OnReportDataUpdated;
            }

        }

        protected override void Initialize()
        {
            if (_elementValue is null)
            {
                return;
            }

            AddImageInfos(_elementValue.Value.OfType<FileImageValue>());
        }

        /// <summary>
        /// Name lookup order is ExamDataId, then the name ImageMappingManager gives for Value, then
        /// Value itself. This name is the key that links values to list items.
        /// </summary>
        private string GetImageName(FileImageValue imageValue)
        {
            var imageName = imageValue.ExamDataId;
            if (string.IsNullOrEmpty(imageName))
            {
                imageName = ImageMappingManager.GetImageName(imageValue.Value);
            }
            if (string.IsNullOrEmpty(imageName))
            {
                imageName = imageValue.Value;
            }
            return imageName;
        }

        private void AddImageInfos(IEnumerable<FileImageValue> imageValues)
        {
            foreach (var imageValue in imageValues)
            {
                {
                    var imageName = GetImageName(imageValue);
                    // add image info
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        Images.Add(
                            new ImageItemViewModel
                            {
                                Name = imageName,
                                ImageBytes = imageValue.ImageBuffer?.GetBytes(),
                                IsImageListIndexVisible = this._isImageListIndexVisible,
                            });
                    });
                }
            }

            ReSetIndex();
        }
    }
}
