/*
 * Keeps the Images list of an image-list report element in step with its ImageListElementValue.
 * Each FileImageValue becomes an ImageItemViewModel keyed by a name from GetImageName, and items
 * are added or removed as the value collection changes and refreshed when the report data raises
 * DataUpdated. Changes to Images are run through the platform's main dispatcher. When the index
 * display is on, items are numbered from 1 and each is linked to an exam data entry through its AI
 * image token. Adding or removing items then also updates descriptions and carotid report content
 * in the report manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Managers.Report;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.ReportTemplate.ViewModels
{
    /// <summary>
    /// 图片控件视图模型
    /// </summary>
    public class REInputImageListViewModel : InputImageListViewModel
    {
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uiManager;
        private readonly INewReportManager _newReportManager;

        /// <summary>
        /// Null when no element value was given; Initialize and OnReportDataUpdated then do
        /// nothing, and _reportData is left null as well.
        /// </summary>
        private readonly ImageListElementValue _elementValue;
        private readonly ReportData _reportData;

        private const double DefaultMargin = 56.83;

        /// <summary>
        /// Set once in the constructor; when false, numbering, description removal, carotid updates
        /// and the exam-data lookup are all skipped.
        /// </summary>
        private bool _isImageListIndexVisible;

        /// <summary>
        /// Computed in the constructor only when the element has a template document; otherwise it
        /// stays 0 unless set from outside.
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// 图片移除命令
        /// </summary>
        public ButtonCommand RemoveImageCommand { get; }

        /// <summary>
        /// 图片放大命令
        /// </summary>
        public ButtonCommand EnlargeImageCommand { get; }

        /// <summary>
        /// Invoked with an item's name; cleared in DoDispose.
        /// </summary>
        public Action<string> SkipToOriginal;

        public ButtonCommand SkipToOriginalImageCommand { get; }


        public Action<int> SkipToCarotid3D;

        public ButtonCommand SkipToCarotid3DCommand { get; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="element"></param>
        public REInputImageListViewModel(InputImageList element, ImageListElementValue elementValue, bool isImageListIndexVisible = false) : base(element, elementValue)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _newReportManager = AppManager.Instance.GetManager<INewReportManager>();

            RemoveImageCommand = new ButtonCommand(OnRemoveImage);
            EnlargeImageCommand = new ButtonCommand(OnEnlargeImage);
            this.SkipToOriginalImageCommand = new ButtonCommand(this.OnSkipToOriginalImage);
            this.SkipToCarotid3DCommand = new ButtonCommand(this.OnSkipToCarotid3D);

            IsElementTagRequired = true;

            _elementValue = elementValue;

            _isImageListIndexVisible = isImageListIndexVisible;

            if (_elementValue != null)
            {
                // The report data must be read before Initialize, because GetImageExamDataIndex
                // walks _reportData.ExamDatas when the index display is on.
                _reportData = _newReportManager.ReportData;

                Initialize();

                if (_reportData != null)
                {
                    // Unsubscribed in DoDispose under the same two conditions.
                    _reportData.DataUpdated += OnReportDataUpdated;
                }
            }

            var template = element.GetReportTemplateDocument();
            if (template != null)
            {
                // Column values above 2 are treated as 2. Example: a page width of 600 gives (600
                // - 113.66) * 2 / 3 = 324.23 per column, so 324.23 for one column and 648.45 for
                // two or more.
                int column = Column > 2 ? 2 : Column;
                Width = (template.PageSize.Width - 2 * DefaultMargin) * 2 / 3 * column;
            }
        }

        private void OnSkipToOriginalImage(object obj)
        {
            if (obj is ImageItemViewModel viewModel)
            {
                this.SkipToOriginal?.Invoke(viewModel.Name);
            }
        }

        private void OnSkipToCarotid3D(object obj)
        {
            if (obj is ImageItemViewModel viewModel)
            {
                // Items whose Index is 0 do not trigger the callback, and the value passed on is
                // ExamDataIndex, not Index.
                if (viewModel.Index != 0)
                {
                    this.SkipToCarotid3D?.Invoke(viewModel.ExamDataIndex);
                }
            }
        }

        /// <summary>
        /// 处理图片放大命令
        /// </summary>
        /// <param name="obj"></param>
        private async void OnEnlargeImage(object obj)
        {
            if (obj is ImageItemViewModel viewModel)
            {
                if (string.IsNullOrEmpty(viewModel.Name)) return;

                var enlargeImageViewModel = new EnlargeImageViewModel(viewModel);
                await _uiManager.ShowPageAsync<IEnlargeImageViewModel>(enlargeImageViewModel, false, false, typeof(INewReportEditorPageViewModel), false);
            }
        }

        /// <summary>
        /// 处理图片移除命令
        /// </summary>
        /// <param name="obj"></param>
        private void OnRemoveImage(object obj)
        {
            if (obj is ImageItemViewModel imageItemViewModel)
            {
                // The item is mapped back to its value by recomputing each FileImageValue's name
                // with GetImageName. Only the first match is removed, and Images itself is not
                // touched here.
                var imageValue = _elementValue.Value.OfType<FileImageValue>().FirstOrDefault(v => GetImageName(v) == imageItemViewModel.Name);
                if (imageValue != null)
                {
                    _elementValue.RemoveValue(imageValue);
                }
            }
        }

        private void OnRemoveImages(IEnumerable<ImageItemViewModel> imageItemViewModels)
        {
            if (_isImageListIndexVisible)
            {
                // Each removed item still carries the Index it had while shown, and that number is
                // passed to RemoveDescription; ReSetIndex then renumbers the items left in Images.
                foreach (var item in imageItemViewModels)
                {
                    // Null entries come from removed values that had no item in Images.
                    if (item == null) continue;
                    _newReportManager.RemoveDescription(item.Index);
                }
                ReSetIndex();
            }
        }

        private void OnAddImage(IEnumerable<ImageItemViewModel> imageItemViewModels)
        {
            if (!_isImageListIndexVisible) return;

            foreach (var item in imageItemViewModels)
            {
                //若是本地图片(手动保存的bmp图片)  则刷新大图显示的图片，意见和诊断
                if (_newReportManager.CarotidReportGenerator.IsManualSaveImage(item.Name))
                {
                    string str = item.Name;
                    // Takes the text between the last '(' and the final character. Example:
                    // "img(CCALeft3D)" has '(' at 3 and length 14, so Substring(4, 9) gives
                    // "CCALeft3D".
                    int index = str.LastIndexOf("(");
                    string strIndex = str.Substring(index + 1, str.Length - (index + 2));
                    // Only the left and right CCA 3D scan types update the carotid report content,
                    // keyed by the item's Index.
                    if (strIndex == CarotidScanType.CCALeft3D.ToString() || strIndex == CarotidScanType.CCARight3D.ToString())
                    {
                        _newReportManager.CarotidReportGenerator.UpdateReportContent(item.Index, strIndex);
                    }
                }
            }
        }

        private void ReSetIndex()
        {
            if (_isImageListIndexVisible)
            {
                // Numbering is 1-based in Images order: three items get 1, 2, 3, and after the
                // middle one is removed the remaining two become 1, 2.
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
        /// 处理报告数据更新命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnReportDataUpdated(object sender, EventArgs e)
        {
            if (_elementValue == null) return;

            // Refreshes image bytes for every value whose name matches an existing item; values
            // with no item are not added here.
            foreach (FileImageValue imageValue in _elementValue.Value.OfType<FileImageValue>())
            {
                string imageName = GetImageName(imageValue);
                var imageInfo = Images.FirstOrDefault(i => i.Name == imageName);
                if (imageInfo != null)
                {
                    imageInfo.ImageBytes = imageValue.ImageBuffer?.GetBytes();
                }
            }

            ReSetIndex();
        }

        protected override void OnImageListValueChanged(object sender, Alsaren.IUS.Common.Args.CollectionChangedArgs<IImageElementValue> e)
        {
            // Added values are handled first; removals follow and are matched against Images by
            // recomputed name.
            AddImageInfos(e.AddedItems.OfType<FileImageValue>());

            var removedImageValues = e.RemovedItems.OfType<FileImageValue>();
            var removedImageInfos = new List<ImageItemViewModel>(removedImageValues.Count());
            foreach (var imageValue in removedImageValues)
            {
                var imageName = GetImageName(imageValue);
                var imageInfo = Images.FirstOrDefault(i => i.Name == imageName);

                // Null results are kept in the list and skipped later in OnRemoveImages.
                removedImageInfos.Add(imageInfo);

                if (imageInfo != null)
                {
                    // Changes to Images go through the main dispatcher, as in AddImageInfos.
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        Images.Remove(imageInfo);
                    });
                }
            }

            // Any() counts null entries too, so OnRemoveImages runs whenever at least one file
            // image value was removed.
            if (removedImageInfos.Any())
            {
                OnRemoveImages(removedImageInfos);
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();

            if (_elementValue != null && _reportData != null)
            {
                _reportData.DataUpdated -= OnReportDataUpdated;
            }

            SkipToOriginal = null;
        }

        protected override void Initialize()
        {
            if (_elementValue == null) return;

            foreach (FileImageValue imageValue in _elementValue.Value.OfType<FileImageValue>())
            {
                string imageName = GetImageName(imageValue);
                int index = GetImageExamDataIndex(imageValue);
                var imageInfo = new ImageItemViewModel
                {
                    Name = imageName,
                    ImageBytes = imageValue.ImageBuffer?.GetBytes(),
                    IsImageListIndexVisible = _isImageListIndexVisible,
                    ExamDataIndex = index,
                    IsSkipToImageVisible = this.GetSkipToImageVisible(imageName)
                };
                Images.Add(imageInfo);
            }

            // Numbers the items just added when the index display is on.
            ReSetIndex();
        }

        private string GetImageName(FileImageValue imageValue)
        {
            // Falls back in three steps: ExamDataId, then the name ImageMappingManager maps from
            // Value, then Value itself. This name is the key used to match values with items.
            string imageName = "";

            imageName = imageValue.ExamDataId;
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
            // Collects only the items created in this call so that just they are passed to
            // OnAddImage.
            var newAddViewModels = new List<ImageItemViewModel>(imageValues.Count());
            foreach (FileImageValue imageValue in imageValues)
            {
                var imageName = GetImageName(imageValue);
                var index = GetImageExamDataIndex(imageValue);
                // Each item is created and added inside the dispatcher call. ReSetIndex runs once
                // after the loop, so all new items are numbered before OnAddImage uses their
                // Index.
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    var imageInfo = new ImageItemViewModel
                    {
                        Name = imageName,
                        ImageBytes = imageValue.ImageBuffer?.GetBytes(),
                        IsImageListIndexVisible = _isImageListIndexVisible,
                        ExamDataIndex = index,
                        IsSkipToImageVisible = this.GetSkipToImageVisible(imageName)
                    };
                    Images.Add(imageInfo);
                    newAddViewModels.Add(imageInfo);
                });
            }
            ReSetIndex();
            if (newAddViewModels.Any())
            {
                OnAddImage(newAddViewModels);
            }
        }

        private int GetImageExamDataIndex(FileImageValue imageValue)
        {
            // Returns the Index of the first exam data whose carotid AI images include a token
            // equal to the value's Value. Returns 0 when the index display is off, no exam data
            // has carotid info, or nothing matches.
            if (_isImageListIndexVisible)
            {
                foreach (var item in _reportData.ExamDatas)
                {
                    if (item.CarotidInfo != null)
                    {
                        if (item.CarotidInfo.CarotidAIImages.Select(m => m.AIImageToken).Any(m => m == imageValue.Value))
                        {
                            return item.Index;
                        }
                    }
                }
            }
            return 0;
        }

        private bool GetSkipToImageVisible(string imageName)
        {
            // True only for a name with exactly one '-', a non-empty first part and a second part
            // of at most 4 characters. Example: "L-ab12" gives true, "L-abcde" and "-ab" give
            // false, and "a-b-c" splits into 3 parts and gives false.
            if (!string.IsNullOrEmpty(imageName) && imageName.Contains("-"))
            {
                var names = imageName.Split('-');
                if (names.Length == 2)
                {
                    var earSideName = names[0];
                    var name = names[1];

                    if (string.IsNullOrEmpty(earSideName))
                    {
                        return false;
                    }

                    if (name.Length > 4)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }
    }
}
