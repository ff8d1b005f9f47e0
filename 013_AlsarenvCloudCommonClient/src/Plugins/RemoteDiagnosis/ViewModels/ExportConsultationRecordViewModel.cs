/*
 * View model for a modal export dialog. It relays the remote-diagnosis manager's DownFinished
 * event to its own subscribers, raises ExportRequest and ExportZipFinished on thread-pool threads,
 * and writes downloaded report PDFs to disk. The subscription made in the constructor holds until
 * OnClose removes it, and DoDispose does not remove it. Closing while IsExporting is true asks the
 * user to confirm first and then raises EndExport.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.IO;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Client.Enums;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class ExportConsultationRecordViewModel : ModalPageViewModel, IExportConsultationRecordViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;

        private readonly IUIManager _uIManager;

        /// <summary>
        /// Public field that outside code sets; inside this class only OnExecuteClose reads it, to
        /// decide whether a close needs confirmation.
        /// </summary>
        public bool IsExporting = false;
        public bool IsDownFinished = false;

        public event EventHandler<List<ConsultationRecord>> ExportRequest;

        public event EventHandler DownFinished;
        public event EventHandler<bool> ExportZipFinished;

        public event EventHandler<bool> EndExport;

        public List<ConsultationRecord> ConsultationRecords { get; set; }

        public bool OnlyExcel { get; set; }

        public ExportConsultationRecordViewModel(bool isDownFinished)
        {
            IsDownFinished = isDownFinished;
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            // The manager keeps a reference to this instance through this handler until OnClose
            // detaches it.
            _remoteDiagnosisManager.DownFinished += OnDownFinished;
        }
        private void OnDownFinished(object sender, EventArgs e)
        {
            DownFinished?.Invoke(sender, e);
        }

        public void ExportExcel()
        {
            IsBusy = true;
            // Handlers run on a thread-pool thread, not the caller's thread; IsBusy stays true
            // until something else resets it.
            Task.Run(() =>
            {
                // ToList hands handlers a separate list, so later changes to ConsultationRecords
                // do not alter what they received.
                ExportRequest?.Invoke(this, ConsultationRecords.ToList());
            });
        }

        public void DownLoadReportPdf(string downPath, string pdfToken, string patientName)
        {
            // If GetFile returns neither buffer type, this empty array is written and the result
            // is a zero-byte PDF.
            var buffer = new byte[0];

            var localFile = DownloadHelper.GetFile(pdfToken, fileCacchePath: downPath);
            if (localFile is ByteBuffer)
            {
                buffer = (localFile as ByteBuffer).GetBytes();
            }
            else if (localFile is FileBuffer)
            {
                // The whole cached file is read, then the cached copy is deleted, so only the PDF
                // named after the patient remains in downPath.
                buffer = (localFile as FileBuffer).ReadBytes(0, (localFile as FileBuffer).Size);
                (localFile as FileBuffer).DeleteFile();
            }
            // Create truncates any existing file, so no trailing bytes from an older PDF remain.
            using (FileStream fs = new FileStream(Path.Combine(downPath, ToFileName(patientName) + ".pdf"), FileMode.Create, FileAccess.Write))
            {
                fs.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Replaces each character that is invalid in a file name with '_'. For example, "A/B"
        /// becomes "A_B", and a null name becomes "", which gives a file called ".pdf".
        /// </summary>
        private static string ToFileName(string name)
        {
            var invalidChars = Path.GetInvalidFileNameChars();
            return new string((name ?? string.Empty).Select(c => invalidChars.Contains(c) ? '_' : c).ToArray());
        }

        public void ExportZipEnd(bool isExport)
        {
            Task.Run(() =>
            {
                ExportZipFinished?.Invoke(this, isExport);
            });
        }

        protected override void OnExecuteClose(object o)
        {
            if (IsExporting)
            {
                var result = _uIManager.ShowMessageBox("Prompt", "CancelExportingConsultationRecords",
                    MessageBoxButtonEnum.OKCancel, _uIManager.CurrentPage);
                // Any result other than OK returns early, which leaves the dialog open and the
                // export running.
                if (result != MessageBoxResult.OK)
                {
                    return;
                }

                // EndExport is raised before the base close so listeners can stop the export while
                // the page still exists.
                EndExport?.Invoke(this, true);
                base.OnExecuteClose(o);
            }
            else
            {
                base.OnExecuteClose(o);
            }
        }

        public void OnClose()
        {
            // Callers must call this to detach from the manager's DownFinished event.
            _remoteDiagnosisManager.DownFinished -= OnDownFinished;
        }
        protected override void DoDispose()
        {
            base.DoDispose();
        }
    }
}
