/*
 * Keeps the account's list of new-exam patient records in memory and mirrors it to
 * "NewExamData/patientInfoData.json" under the account folder. LoadDataBeforeShowMainPage sets the
 * folder and file paths and loads the saved list. It has to run first, because the add and delete
 * methods write to those paths. AddPatientInfoData updates or inserts an entry by Id, and
 * DeletePatientInfoData removes one. Both rewrite the whole file and may raise UpdateLocalExamData
 * with the affected Id so listeners can refresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical
{
    public class CreateNewExamManager : ICreateNewExamManager
    {
        private string examFolderPath;

        private string fileName;

        private Common.Interfaces.IPlatformManager PlatformManager;

        /// <summary>
        /// These data-contract attributes apply only when the manager itself is serialized; saving
        /// serializes the list, not the manager.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "patientInfoStruct")]
        IList<PatientInfoStruct> _patientInfoStructs { get; set; }

        [System.Runtime.Serialization.IgnoreDataMember]
        public IList<PatientInfoStruct> PatientInfoStructs
        {
            get
            {
                return _patientInfoStructs;
            }
        }

        public event EventHandler<string> UpdateLocalExamData;

        public CreateNewExamManager()
        {

            _patientInfoStructs = new List<PatientInfoStruct>();
            PlatformManager = AppManager.Instance.GetManager<Common.Interfaces.IPlatformManager>();

        }


        /// <summary>
        /// Any exception is logged together with the account folder and swallowed, so the caller
        /// cannot tell whether loading succeeded.
        /// </summary>
        public void LoadDataBeforeShowMainPage()
        {
            try
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineInfo($"Begin CreateNewExamManager OnLogin ");
                examFolderPath = System.IO.Path.Combine(PlatformManager.AccountIdFolder, "NewExamData");
                fileName = System.IO.Path.Combine(examFolderPath, "patientInfoData.json");
                GetPatientInfoData();
                Alsaren.IUS.Common.Log.Logger.WriteLineInfo($"End CreateNewExamManager OnLogin ");
            }
            catch (Exception e)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError($"CreateNewExamManager LoadDataBeforeShowMainPage PlatformManager.AccountIdFolder:{PlatformManager.AccountIdFolder}, ex:{e}"); ;
            }
        }

        /// <summary>
        /// Writes the full current list, not just the changed entry, so after a successful save the
        /// file matches memory; isRefresh only controls whether UpdateLocalExamData fires.
        /// </summary>
        private void SavePatientInfoStruct(string Id, bool isRefresh = true)
        {

            if (!Directory.Exists(examFolderPath))
            {
                Directory.CreateDirectory(examFolderPath);
            }

            var bridgeJson = IUS.Common.Utilities.JsonHelper.SerializerToJsonString(PatientInfoStructs, true);
            // If serialization yields nothing, the old file is left untouched and no event is
            // raised.
            if (string.IsNullOrEmpty(bridgeJson))
                return;

            // Turns the JSON escape "\/" back into a plain slash, which JSON reads as the same
            // character.
            bridgeJson = bridgeJson.Replace("\\/", "/");
            // File.Create truncates an existing file, so the previous contents are replaced rather
            // than appended to.
            using (FileStream fs = File.Create(fileName))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    sw.Write(bridgeJson);
                }
            }

            if (isRefresh)
            {
                UpdateLocalExamData?.Invoke(this, Id);
            }
        }

        public void RefreshList(string Id)
        {
            UpdateLocalExamData?.Invoke(this, Id);
        }
        /// <summary>
        /// Entries are matched on Id exactly as passed in, before trimming; stored text fields are
        /// trimmed, and a null field stays null.
        /// </summary>
        public void AddPatientInfoData(PatientInfoStruct patientInfoStruct)
        {
            var currentPatientInfoStruct = _patientInfoStructs.FirstOrDefault(a => a.Id == patientInfoStruct.Id);
            if (currentPatientInfoStruct != null)
            {
                // An existing entry keeps its original CreateTime; every other field is
                // overwritten, even with null.
                currentPatientInfoStruct.ExamPhysician = patientInfoStruct.ExamPhysician?.Trim();
                currentPatientInfoStruct.Id = patientInfoStruct.Id?.Trim();
                currentPatientInfoStruct.MedicalHistory = patientInfoStruct.MedicalHistory?.Trim();
                currentPatientInfoStruct.PatientAge = patientInfoStruct.PatientAge?.Trim();
                currentPatientInfoStruct.PatientBirthday = patientInfoStruct.PatientBirthday;
                currentPatientInfoStruct.PatientGender = patientInfoStruct.PatientGender?.Trim();
                currentPatientInfoStruct.PatientId = patientInfoStruct.PatientId?.Trim();
                currentPatientInfoStruct.PatientName = patientInfoStruct.PatientName?.Trim();
                currentPatientInfoStruct.PatientPhone = patientInfoStruct.PatientPhone?.Trim();
                currentPatientInfoStruct.IsAutomaticForwarding = patientInfoStruct.IsAutomaticForwarding;
            }
            else
            {
                // Only a new entry copies CreateTime from the input.
                currentPatientInfoStruct = new PatientInfoStruct();
                currentPatientInfoStruct.ExamPhysician = patientInfoStruct.ExamPhysician?.Trim();
                currentPatientInfoStruct.Id = patientInfoStruct.Id?.Trim();
                currentPatientInfoStruct.MedicalHistory = patientInfoStruct.MedicalHistory?.Trim();
                currentPatientInfoStruct.PatientAge = patientInfoStruct.PatientAge?.Trim();
                currentPatientInfoStruct.PatientBirthday = patientInfoStruct.PatientBirthday;
                currentPatientInfoStruct.PatientGender = patientInfoStruct.PatientGender?.Trim();
                currentPatientInfoStruct.PatientId = patientInfoStruct.PatientId?.Trim();
                currentPatientInfoStruct.PatientName = patientInfoStruct.PatientName?.Trim();
                currentPatientInfoStruct.PatientPhone = patientInfoStruct.PatientPhone?.Trim();
                currentPatientInfoStruct.IsAutomaticForwarding = patientInfoStruct.IsAutomaticForwarding;
                currentPatientInfoStruct.CreateTime = patientInfoStruct.CreateTime;
                _patientInfoStructs.Add(currentPatientInfoStruct);
            }
            // The event reports the Id as passed in, not the trimmed copy.
            SavePatientInfoStruct(patientInfoStruct.Id);
        }

        /// <summary>
        /// An unknown id is a no-op: nothing is saved and no event is raised. With isRefresh false,
        /// the file is still rewritten, but without the event.
        /// </summary>
        public void DeletePatientInfoData(string id, bool isRefresh)
        {
            var currentPatientInfoStruct = _patientInfoStructs.FirstOrDefault(a => a.Id == id);
            if (currentPatientInfoStruct == null)
                return;
            _patientInfoStructs.Remove(currentPatientInfoStruct);
            SavePatientInfoStruct(id, isRefresh);
        }

        /// <summary>
        /// Appends the file's entries to the in-memory list without clearing it first. A missing
        /// file leaves the list as it is, and read or parse errors are logged and swallowed.
        /// </summary>
        public void GetPatientInfoData()
        {
            try
            {
                if (File.Exists(fileName))
                {
                    var jsonContent = System.IO.File.ReadAllText(fileName);
                    var data = IUS.Common.Utilities.JsonHelper.DeserializerJsonResult<List<PatientInfoStruct>>(jsonContent);
                    foreach (var item in data)
                    {
                        _patientInfoStructs.Add(item);
                    }
                }
            }
            catch (Exception e)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError($"CreateNewExamManager GetPatientInfoData error:{e}");
            }
        }

        public void Dispose()
        {
        }

    }

}
