/*
 * Shows the consultation images held by the remote diagnosis manager as selectable tiles and keeps
 * that list in step with the manager's change events. The constructor subscribes to the event
 * first and then copies the manager's current images. Every change to Images is made through the
 * main dispatcher. SetReportElementValue binds every tile to one report field, and tiles added
 * later are bound to the last field given. A double-click opens a diagnosis image page over a copy
 * of all current tiles.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class ConsultationImagesTabItemViewModel : TabItemViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IPlatformManager _platformManager;

        private IElementValue _elementValue;
        public ObservableCollection<ConsultationImageViewModel> Images { get; }
        public ICommand DoubleClickImageCommand { get; }

        public ConsultationImagesTabItemViewModel() : base("Images")
        {
            Images = new ObservableCollection<ConsultationImageViewModel>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            DoubleClickImageCommand = new RelayCommand(OnExecuteDoubleClickImage);
            _remoteDiagnosisManager.ConsultationRecordImagesCollectionChanged += OnImagesCollectionChanged;
            Initialize();
        }

        /// <summary>
        /// Rebinds each existing tile. The value is also kept so that tiles created in
        /// OnImagesCollectionChanged get the same field.
        /// </summary>
        public void SetReportElementValue(IElementValue elementValue)
        {
            _elementValue = elementValue;
            foreach (var image in Images)
            {
                image.SetImageElementValue(elementValue);
            }
        }

        /// <summary>
        /// Builds a new collection from every tile, with an empty string as the third constructor
        /// argument, and opens the page on the clicked tile's Id. A parameter of another type does
        /// nothing. IsBusy covers the wait, and exceptions are logged, not rethrown.
        /// </summary>
        private async void OnExecuteDoubleClickImage(object o)
        {
            try
            {
                IsBusy = true;
                if (o is ConsultationImageViewModel consultationImageViewModel)
                {
                    var images =
                        new ObservableCollection<ConsultationRecordImage>();
                    foreach (var record in Images)
                    {
                        images.Add(new ConsultationRecordImage(record.Id, record.ImageBytes, string.Empty));
                    }

                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    await uiManager?.ShowPageAsync<ILocalDiagnosisImagePageViewModel>(
                        new LocalDiagnosisImagePageViewModel(consultationImageViewModel.Id,
                            images));
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Show remote diagnosis image page ex:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void Initialize()
        {
            // Tiles created here have no element value until SetReportElementValue runs.
            foreach (var image in _remoteDiagnosisManager.ConsultationRecordImages)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    Images.Add(new ConsultationImageViewModel(image));
                });
            }
        }

        private void OnImagesCollectionChanged(object sender, Alsaren.IUS.Common.Args.CollectionChangedArgs<ConsultationRecordImage> e)
        {
            // Removals are applied before additions and matched by Id. An Id with no tile is
            // skipped.
            foreach (var image in e.RemovedItems)
            {
                var removedImage = Images.FirstOrDefault(i => i.Id == image.Id);
                if (removedImage != null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        Images.Remove(removedImage);
                    });
                }
            }
            foreach (var image in e.AddedItems)
            {
                // An Id that is already present is not added twice. A new tile is bound to the
                // current _elementValue, which is null before SetReportElementValue, so the tile
                // starts unselected.
                var videoViewModel = Images.FirstOrDefault(i => i.Id == image.Id);
                if (videoViewModel == null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        var imageViewModel = new ConsultationImageViewModel(image);
                        imageViewModel.SetImageElementValue(_elementValue);
                        Images.Add(imageViewModel);
                    });
                }
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Detaches from the manager event so that it stops changing this collection.
            _remoteDiagnosisManager.ConsultationRecordImagesCollectionChanged -= OnImagesCollectionChanged;
        }
    }
}
