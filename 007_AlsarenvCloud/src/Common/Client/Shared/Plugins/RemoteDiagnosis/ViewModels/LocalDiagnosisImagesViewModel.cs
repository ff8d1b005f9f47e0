/*
 * Keeps a tab's list of consultation record images in step with the remote diagnosis manager and
 * opens a single-image page when an image is double-clicked. The constructor subscribes to the
 * manager's image change event. OnImagesChanged removes and adds images by Id through the main
 * dispatcher, then swaps in a copy sorted by Id and raises a change notification. A double-click
 * passes the current Images collection, and a flag derived from the signed-in account, to the new
 * page. DoDispose removes the handler again.
 */
#region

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
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;

#endregion

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels {
    public class LocalDiagnosisImagesViewModel : TabItemViewModel {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IPlatformManager _platformManager;
        private readonly IAccountManager _accountManager;

        /// <summary>
        /// The event subscription made here is paired with the removal in DoDispose, so a disposed
        /// tab stops receiving image updates.
        /// </summary>
        public LocalDiagnosisImagesViewModel() : base("Images") {
            Description = "Images";
            Images = new ObservableCollection<ConsultationRecordImage>();
            DoubleClickImageCommand = new RelayCommand(OnExecuteDoubleClickImage);
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _remoteDiagnosisManager.ConsultationRecordImagesCollectionChanged += OnImagesChanged;
        }

        /// <summary>
        /// OnImagesChanged replaces this instance rather than only editing it, so bindings follow
        /// through the property-changed notification. An image page opened earlier keeps the
        /// instance it was given.
        /// </summary>
        public ObservableCollection<ConsultationRecordImage> Images { get; set; }
        public ICommand DoubleClickImageCommand { get;  }

        private async void OnExecuteDoubleClickImage(object o) {
            try {
                IsBusy = true;
                if (o is ConsultationRecordImage image) {
                    var account = _accountManager.CurrentAccountDetail;
                    var isShowSendButton = false;
                    // The send button is shown only for an account with the Local consultation
                    // role, whose hospital has no superior hospitals and whose ReportEditorId is
                    // non-empty. A null account leaves it hidden.
                    if (account?.ConsultationRoleType == ConsultationRoleType.Local &&
                        !(account.HospitalInfo.SuperiorHospitals.Any()) &&
                        !string.IsNullOrEmpty(account.ReportEditorId)) isShowSendButton = true;
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    // IsBusy stays true until the page call completes. Any exception is logged,
                    // and the finally block clears the busy flag.
                    await uiManager.ShowPageAsync<ILocalDiagnosisImagePageViewModel>(
                        new LocalDiagnosisImagePageViewModel(image.Id, Images, isShowSendButton));
                }
            }
            catch (Exception e) {
                Logger.WriteLineError($"Show remote diagnosis image page ex :{e}");
            }
            finally {
                IsBusy = false;
            }
        }

        private void OnImagesChanged(object sender,
            Alsaren.IUS.Common.Args.CollectionChangedArgs<ConsultationRecordImage> args) {
            // Removals run before additions and both match by Id, so an image removed and re-added
            // in the same event ends up in the list.
            if (args.RemovedItems.Any())
                foreach (var item in args.RemovedItems) {
                    var existItem = Images.FirstOrDefault(x => x.Id == item.Id);
                    if (existItem != null)
                        _platformManager.MainDispatcher.Invoke(() => { Images.Remove(existItem); });
                }

            if (args.AddedItems.Any())
                foreach (var item in args.AddedItems) {
                    var i = Images.FirstOrDefault(x => x.Id == item.Id);
                    // An Id that is already present is skipped, so duplicate additions are
                    // ignored.
                    if (i == null) _platformManager.MainDispatcher.Invoke(() => { Images.Add(item); });
                }

            // The list is rebuilt in ascending Id order. For example, Ids "3", "1", "2" become
            // "1", "2", "3".
            Images = new ObservableCollection<ConsultationRecordImage>(Images.OrderBy(item => item.Id));
            OnPropertyChanged(() => Images);
        }

        protected override void DoDispose() {
            _remoteDiagnosisManager.ConsultationRecordImagesCollectionChanged -= OnImagesChanged;
            base.DoDispose();
        }
    }
}
