/*
 * Keeps an observable list of consultation record videos in step with the remote diagnosis
 * manager. Collection-change events add or remove wrapper view models, and upload-state events
 * toggle their IsUploading flag; each list or flag change is marshalled onto the main dispatcher.
 * Selecting a video sets IsSelectVideo and builds Url, the local file path, from the account
 * folder, the record id and the video id. The event subscriptions made in the constructor are
 * undone in DoDispose.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class LocalDiagnosisVideosViewModel : TabItemViewModel
    {

        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly Common.Interfaces.IPlatformManager _platformManager;
        private int _currentIndex;

        private ConsultationRecordVideoViewModel _selectVideo;

        public ObservableCollection<ConsultationRecordVideoViewModel> Videos { get; }


        private bool _isSelectVideo;
        public bool IsSelectVideo
        {
            get { return _isSelectVideo; }
            set
            {
                if (_isSelectVideo != value)
                {
                    _isSelectVideo = value;
                    OnPropertyChanged(() => IsSelectVideo);
                }
            }
        }


        /// <summary>
        /// Setting a non-null video turns IsSelectVideo on and points Url at its local file, while
        /// setting null clears both; assigning the current value again is ignored, so no change
        /// notification fires.
        /// </summary>
        public ConsultationRecordVideoViewModel SelectVideo
        {
            get { return _selectVideo; }
            set
            {
                if (_selectVideo != value)
                {
                    _selectVideo = value;
                    if (value != null)
                    {
                        IsSelectVideo = true;
                        Url = GetVideoPath(_selectVideo.RecordVideo);
                    }
                    else
                    {
                        IsSelectVideo = false;
                        Url = null;
                    }
                    OnPropertyChanged(() => SelectVideo);
                }
            }
        }


        public string Url { get; set; }

   

        public ICommand DoubleClickImageCommand { get; }

        public LocalDiagnosisVideosViewModel() : base("Video")
        {

            Videos = new ObservableCollection<ConsultationRecordVideoViewModel>();
         
            DoubleClickImageCommand = new RelayCommand(OnExecuteDoubleClickImage);
            _platformManager = AppManager.Instance.GetManager<Common.Interfaces.IPlatformManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();

            // The manager holds references to these handlers, so they must be removed in DoDispose
            // or it keeps calling into this instance.
            _remoteDiagnosisManager.ConsultationRecordVideosCollectionChanged += OnVideosChanged;
            _remoteDiagnosisManager.ConsulationDataUploadStateChanged += OnUploadStateChanged;
        }

        private void OnUploadStateChanged(object sender, ConsulationDataUploadEventArgs e)
        {
            // Events whose DataId matches no listed video are ignored, and only the flag change
            // itself is sent to the main dispatcher.
            var existItem = Videos.FirstOrDefault(x => x.Id == e.DataId);
            if (existItem != null)
            {
                this._platformManager.MainDispatcher.Invoke(()=> {
                    existItem.IsUploading = e.IsUploading;
                });

            }
        }

        public string GetVideoPath(ConsultationRecordVideo video)
        {
            // Example: with record id R and video id V the path is
            // AccountIdFolder\ConsultationRecords\R\Videos\V.fvid.
            return Path.Combine(Path.Combine(_platformManager.AccountIdFolder, "ConsultationRecords"), video.ConsultationRecordId, "Videos", video.Id + ".fvid");
        }
        private async void OnExecuteDoubleClickImage(object o)
        {

        }
        private void OnVideosChanged(object sender, CollectionChangedArgs<ConsultationRecordVideo> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    var existItem = Videos.FirstOrDefault(x => x.Id == item.Id);
                    // The selection is cleared before removal, which also resets IsSelectVideo and
                    // Url, so nothing stays pointed at a removed video.
                    if (existItem != null && existItem.Id == SelectVideo?.Id)
                    {
                        SelectVideo = null;
                    }
                    if (existItem != null)
                    {
                        this._platformManager.MainDispatcher.Invoke(() =>
                        {
                            Videos.Remove(existItem);

                        });
                       
                    }
                }
            }

            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    // Ids already present are skipped, so a repeated add event does not create a
                    // duplicate entry.
                    var existItem = Videos.FirstOrDefault(x => x.Id == item.Id);
                    if (existItem == null)
                    {
                     

                        var viewModel = new ConsultationRecordVideoViewModel(item);
                        // Index is 1-based: with three videos listed the new one gets 4. Removals
                        // do not renumber the remaining items.
                        viewModel.Index = Videos.Count + 1;
                        this._platformManager.MainDispatcher.Invoke(() => {
                            Videos.Add(viewModel);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Both manager events are detached before base disposal so neither handler runs on a
        /// disposed instance.
        /// </summary>
        protected override void DoDispose()
        {
            _remoteDiagnosisManager.ConsulationDataUploadStateChanged -= OnUploadStateChanged;
            _remoteDiagnosisManager.ConsultationRecordVideosCollectionChanged -= OnVideosChanged;
            base.DoDispose();
        }


    }

    /// <summary>
    /// Read-only wrapper around one ConsultationRecordVideo that forwards its ids and image bytes,
    /// and adds a list position and a notifying IsUploading flag.
    /// </summary>
    public class ConsultationRecordVideoViewModel : ViewModel
    {
        private ConsultationRecordVideo _video;
       

        public ConsultationRecordVideo RecordVideo { get { return this._video; } }
        /// <summary>
        /// These getters read the wrapped video on each call, so a null video passed to the
        /// constructor makes them throw.
        /// </summary>
        public string ConsultationRecordId { get { return _video.ConsultationRecordId; } }
        public string Id { get { return _video.Id; } }
        public byte[] ImageBytes { get { return _video.ImageBytes; } }

        public int Index { get; set; }


        private  bool _isUploading;
        public bool IsUploading
        {
            get
            {
                return _isUploading;
            }
            set
            {
                if (_isUploading != value)
                {
                    _isUploading = value;
                    OnPropertyChanged(()=>IsUploading);
                }
            }
        }
       

        public ConsultationRecordVideoViewModel(ConsultationRecordVideo video) : base()
        {

            this._video = video;
        }
      

    }
}
