/*
 * Shows one PDF at a time from a local cache, downloading it by file token when it is absent and
 * handing the cached path to any OnPDFFileReady subscriber. The constructor resolves managers,
 * builds the per-account cache folder and loads the initial token. In consultation mode the
 * previous and next commands cycle through ConsultationPDFDatas by Index, and each step reloads
 * using the selected entry's Url. The caller must set ConsultationPDFDatas and SelectedPDF, since
 * the constructor assigns neither.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Common.Storage.Download;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class TeachingPDFPreviewViewModel : ModalPageViewModel, ITeachingPDFPreviewViewModel
    {
        private ILocalDataManager _localDataManager;
        private IPlatformManager _platformManager;
        private IvCloudClientManager _vCloudMannager;
        private IMessageCenter _messageCenter;
        private string _cacheFolder;
        /// <summary>
        /// 会诊资料PDF预览
        /// </summary>
        public TeachingPDFPreviewViewModel(string fileToken, bool isConsultation = false)
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _vCloudMannager = AppManager.Instance.GetManager<IvCloudClientManager>();
            PreviousCommand = new ButtonCommand(OnPrevious) { IsVisible = isConsultation };
            NextCommand = new ButtonCommand(OnNext) { IsVisible = isConsultation };
            _messageCenter = _vCloudMannager.MessageCenter;
            // The cache path is VCloudFolder\AccountId\TeachingFileCache, so each account keeps
            // its own downloaded files.
            _cacheFolder = Path.Combine(_platformManager.VCloudFolder, _localDataManager.AccountId, "TeachingFileCache");
            Init(fileToken);
        }
        public List<ConsultationFileMaterial> ConsultationPDFDatas { get; set; }
        public ConsultationFileMaterial SelectedPDF { get; set; }
        public ButtonCommand PreviousCommand { get; }
        public ButtonCommand NextCommand { get; }
        /// <summary>
        /// Raised from the background task, not through the dispatcher, so a handler that touches
        /// UI must marshal the call itself; it receives the full cached file path.
        /// </summary>
        public Action<string> OnPDFFileReady;
        private void OnPrevious(object obj)
        {
            if (SelectedPDF == null)
            {
                return;
            }
            // Wraps backwards: from Index 0 it looks for Index Count-1, so with three entries it
            // goes from 0 to 2; lookups match Index values, which are expected to run from 0 to
            // Count-1.
            if (SelectedPDF.Index == 0)
            {
                SelectedPDF = ConsultationPDFDatas.FirstOrDefault(f => f.Index == ConsultationPDFDatas.Count - 1);
            }
            else
            {
                SelectedPDF = ConsultationPDFDatas.FirstOrDefault(f => f.Index == SelectedPDF.Index - 1);
            }
            Init(SelectedPDF.Url);
        }
        private void OnNext(object obj)
        {
            if (SelectedPDF == null)
            {
                return;
            }
            // Wraps forwards: at Index Count-1 it returns to the first list element rather than
            // searching for Index 0.
            if (SelectedPDF.Index == ConsultationPDFDatas.Count - 1)
            {
                SelectedPDF = ConsultationPDFDatas.FirstOrDefault();
            }
            else
            {
                SelectedPDF = ConsultationPDFDatas.FirstOrDefault(f => f.Index == SelectedPDF.Index + 1);
            }
            Init(SelectedPDF.Url);
        }
        private void Init(string fileToken)
        {
            IsBusy = true;
            // The work runs off the UI thread; an exception from the download is observed by the
            // continuation, which resets IsBusy; OnPDFFileReady is not raised in that case.
            Task.Run(async () =>
            {
                if (!Directory.Exists(_cacheFolder))
                {
                    Directory.CreateDirectory(_cacheFolder);
                }
                // Each file is cached under its token id, so a token already downloaded is reused
                // without a network call.
                var tokenId = new FileTokenInfo(fileToken).TokenId;
                var filePath = Path.Combine(_cacheFolder, tokenId);
                if (!File.Exists(filePath))
                {
                    await DownloadHelper.GetFileAsync(fileToken, filePath: filePath);
                }
                // IsBusy is cleared on the UI thread before the ready callback fires.
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = false;
                });
                OnPDFFileReady?.Invoke(filePath);
            }).ContinueWith(t =>
            {
                if (t.Exception != null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsBusy = false;
                    });
                }
            });
        }

    }
}
