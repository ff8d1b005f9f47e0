/*
 * Shows the report's exam images of one ImageType as a tab, building an ExamImageViewModel per
 * matching image when constructed. A report element value can be passed to those images, and
 * double-clicking one opens a page showing its bytes. Local exam images arriving from the local
 * image manager are added to the report data under this tab's type and passed to a hook that
 * subclasses override. The manager subscription is removed in DoDispose.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    /// <summary>
    ///     影像信息tab item viewmodel
    /// </summary>
    public abstract class AbstractExamImagesViewModel : TabItemViewModel
    {
        private readonly ImageType _imageType;

        private readonly ReportData _reportData;

        /// <summary>
        ///     平台manager
        /// </summary>
        protected readonly IPlatformManager _platformManager;

        private readonly ILocalExamImageManager _localExamImageManager;

        /// <summary>
        ///     Title element value
        /// </summary>
        protected IElementValue _elementValue;

        /// <summary>
        ///     影像Collection
        /// </summary>
        public ObservableCollection<ExamImageViewModel> Images { get; private set; }

        public List<ExamImageViewModel> OtherUserSelectedImages { get; private set; }

        /// <summary>
        ///     双击图片
        /// </summary>
        public ICommand DoubleClickImageCommand { get; }

        /// <summary>
        ///     构造函数
        /// </summary>
        /// <param name="actionDescription">描述信息</param>
        protected AbstractExamImagesViewModel(string actionDescription, ReportData reportData, ImageType imageType)
            : base(actionDescription)
        {
            // _imageType and _reportData are assigned before Initialize because it filters the
            // report's images by that type; the managers are fetched afterwards, so Initialize
            // must not use them.
            _imageType = imageType;
            _reportData = reportData;
            Initialize();
            DoubleClickImageCommand = new RelayCommand(OnExecuteDoubleClickImage);

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
            // This handler stays attached for the life of the view model and is removed in
            // DoDispose.
            _localExamImageManager.LocalExamImageCollectionChanged += OnLocalExamImageCollectionChanged;
        }

        /// <summary>
        ///     设置元素值
        /// </summary>
        public void SetReportElementValue(IElementValue elementValue)
        {
            // The value is kept in _elementValue for subclasses and passed to every image
            // currently in Images; images added to the collection later are not bound here.
            _elementValue = elementValue;
            foreach (var image in Images) image.SetImageElementValue(elementValue);
        }

        private void Initialize()
        {
            OtherUserSelectedImages = new List<ExamImageViewModel>();
            Images = new ObservableCollection<ExamImageViewModel>();
            // Only report images whose Type equals this tab's ImageType become entries, in report
            // order, each with its name and the bytes from its buffer. With no match the
            // collection stays empty.
            foreach (var image in _reportData.Images
                                             .Where(i => i.Type == _imageType)
                                             .ToList())
            {
                var examImageViewModel = new ExamImageViewModel
                {
                    Name = image.Name,
                    ImageBytes = image.ImageBuffer.GetBytes()
                };
                examImageViewModel.SetCarotidType();
                Images.Add(examImageViewModel);
            }
        }

        /// <summary>
        /// IsBusy stays raised for the whole await and is cleared in finally, and exceptions are
        /// logged instead of escaping this async void handler.
        /// </summary>
        private async void OnExecuteDoubleClickImage(object o)
        {
            try
            {
                IsBusy = true;
                // A parameter that is not an ExamImageViewModel, including null, makes the command
                // do nothing.
                var imageViewModel = o as ExamImageViewModel;
                if (imageViewModel != null)
                {
                    var manager = AppManager.Instance.GetManager<IUIManager>();
                    var viewModel = new LocalExamImagePageViewModel(imageViewModel.ImageBytes);
                    await manager.ShowPageAsync<ILocalExamImagePageViewModel>(viewModel);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Show teaching page ex :{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        ///     接收到影像发生改变的消息
        /// </summary>
        private void OnLocalExamImageCollectionChanged(object sender, CollectionChangedArgs<LocalExamImage> args)
        {
            // Only added items are handled. Each is stored in the report data with this tab's
            // ImageType and its Id as the name, then passed to LocalImageArrived. Images itself is
            // not changed here.
            if (args.AddedItems != null)
            {
                foreach (var localExamImage in args.AddedItems)
                {
                    _reportData.Images.Add(new ImageInfo
                    {
                        ImageBuffer = new ByteBuffer(localExamImage.ImageBytes),
                        Type = _imageType,
                        Name = localExamImage.Id
                    });
                    LocalImageArrived(localExamImage);
                }
            }
        }

        /// <inheritdoc />
        protected virtual void LocalImageArrived(LocalExamImage localExamImage)
        {
        }

        /// <inheritdoc />
        protected override void DoDispose()
        {
            _localExamImageManager.LocalExamImageCollectionChanged -= OnLocalExamImageCollectionChanged;

            base.DoDispose();
        }
    }
}
