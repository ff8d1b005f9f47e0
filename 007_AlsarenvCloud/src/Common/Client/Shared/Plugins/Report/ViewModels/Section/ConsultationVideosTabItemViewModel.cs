/*
 * Mirrors the images tab for consultation videos. Tiles come from the remote diagnosis manager's
 * videos, follow its change events through the main dispatcher, and bind to one report field. The
 * constructor subscribes before it copies the current videos. A double-click opens a video page
 * over a copy of all current tiles, starting at the clicked one.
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
    public class ConsultationVideosTabItemViewModel : TabItemViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Last field given to SetReportElementValue. It is used to bind tiles added by later
        /// change events and stays null until that call.
        /// </summary>
        private IElementValue _elementValue;

        public ObservableCollection<ConsultationVideoViewModel> Videos { get; }

        public ICommand DoubleClickImageCommand { get; }

        public ConsultationVideosTabItemViewModel() : base("Video")
        {
            Videos = new ObservableCollection<ConsultationVideoViewModel>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            DoubleClickImageCommand = new RelayCommand(OnExecuteDoubleClickImage);
            _remoteDiagnosisManager.ConsultationRecordVideosCollectionChanged += OnVideosCollectionChanged;
            Initialize();
        }

        /// <summary>
        /// Copies each tile's Id, ImageBytes and ConsultationRecordId into a new collection and
        /// opens the video page on the clicked Id, passing true as the extra argument. Although the
        /// command is named for images, it only acts on ConsultationVideoViewModel parameters.
        /// IsBusy is cleared in finally, and exceptions are logged.
        /// </summary>
        private async void OnExecuteDoubleClickImage(object o)
        {
            try
            {
                IsBusy = true;
                if (o is ConsultationVideoViewModel image)
                {
                    var videos =
                        new ObservableCollection<ConsultationRecordVideo>();
                    foreach (var record in Videos)
                    {
                        videos.Add(new ConsultationRecordVideo(record.Id, record.ImageBytes, record.ConsultationRecordId));
                    }
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    await uiManager?.ShowPageAsync<ILocalDiagnosisVideoPageViewModel>(
                        new LocalDiagnosisVideoPageViewModel(image.Id, videos), true);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Show remote diagnosis video page ex :{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Rebinds every existing video tile, and keeps the value for tiles that arrive later.
        /// </summary>
        public void SetReportElementValue(IElementValue elementValue)
        {
            _elementValue = elementValue;
            foreach (var video in Videos)
            {
                video.SetImageElementValue(elementValue);
            }
        }

        private void Initialize()
        {
            // Tiles created here have no element value until SetReportElementValue runs.
            foreach (var video in _remoteDiagnosisManager.ConsultationRecordVideos)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    Videos.Add(new ConsultationVideoViewModel(video));
                });
            }
        }

        private void OnVideosCollectionChanged(object sender, Alsaren.IUS.Common.Args.CollectionChangedArgs<ConsultationRecordVideo> e)
        {
            // Removals come before additions, and both are matched by Id. A removed Id with no
            // tile is skipped.
            foreach (var video in e.RemovedItems)
            {
                var removedVideo = Videos.FirstOrDefault(i => i.Id == video.Id);
                if (removedVideo != null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        Videos.Remove(removedVideo);
                    });
                }
            }
            foreach (var video in e.AddedItems)
            {
                // Skips a video whose Id already has a tile. A new tile takes the current
                // _elementValue, which may still be null.
                var videoViewModel = Videos.FirstOrDefault(i => i.Id == video.Id);
                if (videoViewModel == null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        var imageViewModel = new ConsultationVideoViewModel(video);
                        imageViewModel.SetImageElementValue(_elementValue);
                        Videos.Add(imageViewModel);
                    });
                }
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Detaches from the manager event so that later video changes no longer reach this
            // view model.
            _remoteDiagnosisManager.ConsultationRecordVideosCollectionChanged -= OnVideosCollectionChanged;
        }
    }
}
