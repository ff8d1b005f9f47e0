/*
 * Builds the tiles for report images of one ImageType, ties their selection to a report element
 * value, and opens a larger view of an image on double-click. The constructor fills Images from
 * the report data before it wires the command and the managers, and then listens for locally
 * captured exam images. Each local image that arrives is appended to the report data with this
 * tab's type and passed to a virtual hook, so a derived tab decides whether it is also shown.
 * Disposal detaches that listener.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public abstract class AbstractExamImagesViewModel : TabItemViewModel
    {
        private readonly ImageType _imageType;
        private readonly ReportData _reportData;
        private readonly ILocalExamImageManager _localExamImageManager;
        protected readonly IPlatformManager _platformManager;
        /// <summary>
        /// Null until SetReportElementValue is called, and visible to derived tabs so they can bind
        /// tiles they add later to the same element.
        /// </summary>
        protected IElementValue _elementValue;

        public ObservableCollection<ExamImageViewModel> Images { get; private set; }

        public List<ExamImageViewModel> OtherUserSelectedImages { get; private set; }

        public ICommand DoubleClickImageCommand { get; }

        protected AbstractExamImagesViewModel(string actionDescription, ReportData reportData, ImageType imageType) : base(actionDescription)
        {
            _imageType = imageType;
            _reportData = reportData;
            // Initialize reads _reportData and _imageType, so both must be assigned before this
            // call. It also runs before the managers are fetched, so it cannot use them.
            Initialize();
            DoubleClickImageCommand = new RelayCommand(OnExecuteDoubleClickImage);
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
            _localExamImageManager.LocalExamImageCollectionChanged += OnLocalExamImageCollectionChanged;
        }

        /// <summary>
        /// Stores the value and passes it to every tile already in Images, and each tile then
        /// recomputes its selection. Tiles built in Initialize stay unbound until this is called.
        /// </summary>
        public void SetReportElementValue(IElementValue elementValue)
        {
            _elementValue = elementValue;
            foreach (var examImageViewModel in Images)
            {
                examImageViewModel.SetImageElementValue(elementValue);
            }
        }

        private void Initialize()
        {
            OtherUserSelectedImages = new List<ExamImageViewModel>();
            Images = new ObservableCollection<ExamImageViewModel>();
            // Only entries whose Type equals this tab's type become tiles. For example, with two
            // images of this type and one of another type, Images gets two entries, so one
            // ReportData can feed tabs of different types.
            var imageInfos =
                _reportData.Images.Where(i => i.Type == _imageType).ToList();
            foreach (var imageInfo in imageInfos)
            {
                var examImageViewModel = new ExamImageViewModel
                {
                    Name = imageInfo.Name,
                    ImageBytes = imageInfo.ImageBuffer.GetBytes(),
                };
                Images.Add(examImageViewModel);
            }
        }

        /// <summary>
        /// Opens the local exam image page with the clicked tile's bytes. A parameter that is not
        /// an ExamImageViewModel does nothing. IsBusy is set while the page opens and cleared in
        /// finally. Exceptions are logged rather than rethrown, which matters because callers
        /// cannot await an async void handler.
        /// </summary>
        private async void OnExecuteDoubleClickImage(object o)
        {
            try
            {
                IsBusy = true;
                if (o is ExamImageViewModel image)
                {
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    await uiManager?.ShowPageAsync<ILocalExamImagePageViewModel>(
                        new LocalExamImagePageViewModel(image.ImageBytes));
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
        /// Only AddedItems are handled, so removals leave the report data unchanged. Each added
        /// image is stored with this tab's _imageType and with its Id as Name. LocalImageArrived is
        /// then called once per image, after its report entry exists.
        /// </summary>
        private void OnLocalExamImageCollectionChanged(object sender, CollectionChangedArgs<LocalExamImage> args)
        {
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
                    // Images is not changed here and the default hook does nothing, so a derived
                    // class must override it to show the new image.
                    LocalImageArrived(localExamImage);
                }
            }
        }

        protected virtual void LocalImageArrived(LocalExamImage localExamImage)
        {
        }

        protected override void DoDispose()
        {
            // Removes the handler before base disposal, so the manager no longer calls into this
            // view model.
            _localExamImageManager.LocalExamImageCollectionChanged -= OnLocalExamImageCollectionChanged;
            base.DoDispose();
        }
    }
}
