/*
 * Keeps the video tab's list in step with the remote diagnosis manager and opens a video page on
 * double-click. The constructor subscribes to the manager's video change event. OnVideosChanged
 * removes videos by Id, then adds unseen ones, stamping each with a 1-based Index. A double-click
 * hands the page this same Videos collection, so the page steps through the live list. DoDispose
 * unsubscribes.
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

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels {
    public class LocalDiagnosisVideosViewModel : TabItemViewModel {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IPlatformManager _platformManager;
        private int _currentIndex;

       
        /// <summary>
        /// The collection is get-only and never replaced, so a page that received it keeps seeing
        /// later changes.
        /// </summary>
        public ObservableCollection<ConsultationRecordVideo> Videos { get; }
        public ICommand DoubleClickImageCommand { get; }

        public LocalDiagnosisVideosViewModel() : base("Video") {
            Videos = new ObservableCollection<ConsultationRecordVideo>();
            DoubleClickImageCommand = new RelayCommand(OnExecuteDoubleClickImage);
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _remoteDiagnosisManager.ConsultationRecordVideosCollectionChanged += OnVideosChanged;
        }
        
        private async void OnExecuteDoubleClickImage(object o) {
            try {
                IsBusy = true;
                if (o is ConsultationRecordVideo image) {
                    var uiManager    = AppManager.Instance.GetManager<IUIManager>();
                    // The clicked video's Id tells the page which entry to show first.
                    await uiManager.ShowPageAsync<ILocalDiagnosisVideoPageViewModel>(new LocalDiagnosisVideoPageViewModel(image.Id,Videos));
                }
            }
            catch (Exception e) {
                Logger.WriteLineError($"Show remote diagnosis video page ex :{e}");
            }
            finally {
                IsBusy = false;
            }
        }

        private void OnVideosChanged(object sender,
            Alsaren.IUS.Common.Args.CollectionChangedArgs<ConsultationRecordVideo> args) {
            // A null removed or added list is skipped rather than enumerated.
            if (args.RemovedItems != null) {
                foreach (var item in args.RemovedItems) {
                    var existItem = Videos.FirstOrDefault(x => x.Id == item.Id);
                    // The removal runs through the main dispatcher. Matching is by Id, so an
                    // instance equal only in Id is still removed.
                    if (existItem != null)
                        _platformManager.MainDispatcher.Invoke(() => { Videos.Remove(existItem); });
                }
            }

            if (args.AddedItems != null) {
                foreach (var item in args.AddedItems) {
                    var i = Videos.FirstOrDefault(x => x.Id == item.Id);
                    if (i == null) {
                        // Index is taken from the count at the moment of adding, so with 3 videos
                        // the next one gets 4. Existing entries are not renumbered after removals.
                        item.Index = Videos.Count + 1;
                        _platformManager.MainDispatcher.Invoke(() => { Videos.Add(item); });
                    }
                }
            }
        }
        
        protected override void DoDispose() {
            // Removes the handler added in the constructor, so a disposed tab no longer edits
            // Videos.
            _remoteDiagnosisManager.ConsultationRecordVideosCollectionChanged -= OnVideosChanged;
            base.DoDispose();
        }
    }
}
