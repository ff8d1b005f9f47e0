/*
 * Uploads the image files of a new self-built case and then creates the case record.
 * CreateCaseAndUploadImages stores the patient and case list, replaces the sequential executor and
 * queues one upload per case. Each upload reads "{Id}.vid" from the account's
 * NewCaseImageDirectory, sends its bytes and stores the returned token in Url. Each case is also
 * tracked in a notification list; when that list empties, the change handler sends a record
 * request with all cases and raises OnUpLoadCompleted with its result. A failed upload clears the
 * cases, cancels the executor and raises OnUpLoadCompleted with false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical
{
    public class CreateNewCaseManager : ClientManager, ICreateNewCaseManager
    {
        private readonly Common.Interfaces.IPlatformManager _platformManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        private string _folder;
        private SequenceExecutor<SelfBuiltCaseInfo> _uploadExecutor;
        /// <summary>
        /// Cases whose upload has been queued but not finished; removing the last one is what
        /// triggers the record request.
        /// </summary>
        private NotificationList<SelfBuiltCaseInfo> _uploadingSelfBuiltCaseInfo;

        private string PatientId;

        private string PatientName;
        List<SelfBuiltCaseInfo> SelfBuiltCaseInfos;

        public event EventHandler<bool> OnUpLoadCompleted;

        public CreateNewCaseManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _platformManager = AppManager.Instance.GetManager<Common.Interfaces.IPlatformManager>();
            _uploadingSelfBuiltCaseInfo = new NotificationList<SelfBuiltCaseInfo>(OnUploadingSelfBuiltCaseInfo, 4);
            SelfBuiltCaseInfos = new List<SelfBuiltCaseInfo>();
        }
        /// <summary>
        /// Runs on every change of the in-progress list but acts only once it is empty and cases
        /// remain, so the request goes out after the last upload finishes; clearing the case list
        /// afterwards keeps it to one request per batch.
        /// </summary>
        private async void OnUploadingSelfBuiltCaseInfo(object sender, CollectionChangedArgs<SelfBuiltCaseInfo> e)
        {
            if (_uploadingSelfBuiltCaseInfo.Count <= 0)
            {
                if (SelfBuiltCaseInfos.Count <= 0)
                {
                    return;
                }
                Logger.WriteLineInfo("CreateNewCaseManager OnUploadingSelfBuiltCaseInfo start!");
                bool r = await _vCloudClientManager.Remedical.CreateRecordRequest(PatientId, PatientName, SelfBuiltCaseInfos);
                if (r)
                {
                    OnUpLoadCompleted?.Invoke(this, true);
                }
                else
                {
                    OnUpLoadCompleted?.Invoke(this, false);
                }
                SelfBuiltCaseInfos.Clear();
            }
        }

        public void CreateCaseAndUploadImages(string patientId, string patientName, List<SelfBuiltCaseInfo> selfBuiltCaseInfos)
        {

            _folder = System.IO.Path.Combine(_platformManager.AccountIdFolder, "NewCaseImageDirectory");

            PatientId = patientId;
            PatientName = patientName;
            // The incoming items are copied into this manager's own list, so the later Clear calls
            // never empty the caller's list.
            SelfBuiltCaseInfos.Clear();
            SelfBuiltCaseInfos.AddRange(selfBuiltCaseInfos);

            _uploadingSelfBuiltCaseInfo.Clear();

            // Only one batch runs at a time: the earlier executor is shut down before this batch's
            // executor replaces it.
            if (_uploadExecutor != null)
            {
                _uploadExecutor.Cancel();
                _uploadExecutor.Close();
                _uploadExecutor.Dispose(10);
            }
            _uploadExecutor = new SequenceExecutor<SelfBuiltCaseInfo>("NewCaseImageDirectory");
            foreach (var selfBuiltCaseInfo in selfBuiltCaseInfos)
            {
                Upload(selfBuiltCaseInfo);
            }
        }

        private void Upload(SelfBuiltCaseInfo selfBuiltCaseInfo)
        {
            // Tracked before it is queued, so the list holds the case while its upload is pending.
            _uploadingSelfBuiltCaseInfo.Add(selfBuiltCaseInfo);
            _uploadExecutor.Add((f) =>
            {
                try
                {
                    string filePath = Path.Combine(_folder, selfBuiltCaseInfo.Id + ".vid");

                    // A missing file is logged and skipped without failing the batch; the finally
                    // block still removes the case, and its Url stays unset.
                    if (!File.Exists(filePath))
                    {
                        Logger.WriteLineWarn("CreateNewCaseManager Upload Image File not exist!");
                        return true;
                    }
                    byte[] fileData = File.ReadAllBytes(filePath);

                    string r = _vCloudClientManager.MessageCenter.UploadFile(fileData);
                    // An empty token counts as a failure.
                    if (string.IsNullOrEmpty(r))
                    {
                        UploadFial(); 
                    }
                    selfBuiltCaseInfo.Url = r;
                    Logger.WriteLineInfo($"CreateNewCaseManager Upload imageToken:{r}!");
                }
                catch (Exception ee) { Logger.WriteLineError($"CreateNewCaseManager Upload fail:{ee}"); UploadFial(); }
                finally { _uploadingSelfBuiltCaseInfo.Remove(selfBuiltCaseInfo); }
                return true;
            }, selfBuiltCaseInfo);
        }

        /// <summary>
        /// SelfBuiltCaseInfos is cleared before the tracking list, so if clearing the tracking list
        /// raises the change handler, the handler finds no cases and sends no record request;
        /// failure is reported only through OnUpLoadCompleted(false).
        /// </summary>
        private void UploadFial()
        {
            SelfBuiltCaseInfos.Clear();
            _uploadExecutor.Cancel();
            _uploadingSelfBuiltCaseInfo.Clear();
            OnUpLoadCompleted?.Invoke(this, false);
        }
    }
}
