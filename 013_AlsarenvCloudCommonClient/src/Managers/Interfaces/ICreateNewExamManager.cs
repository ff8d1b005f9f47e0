using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// CreateNewExam Manager
    /// </summary>
    public interface ICreateNewExamManager : IClientManager
    {
        /// <summary>
        /// UpdateLocalExamData
        /// </summary>
        event EventHandler<string> UpdateLocalExamData;

        /// <summary>
        /// PatientInfoStructs
        /// </summary>
        IList<PatientInfoStruct> PatientInfoStructs { get; }

        /// <summary>
        /// AddPatientInfoData
        /// </summary>
        /// <param name="patientInfoStruct">PatientInfoStruct</param>
        void AddPatientInfoData(PatientInfoStruct patientInfoStruct);

        /// <summary>
        /// DeletePatientInfoData
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="isRefresh">IsRefresh</param>
        void DeletePatientInfoData(string id, bool isRefresh);

        /// <summary>
        /// GetPatientInfoData
        /// </summary>
        void GetPatientInfoData();

        /// <summary>
        /// RefreshList
        /// </summary>
        /// <param name="Id">Id</param>
        void RefreshList(string Id);


        /// <summary>
        /// Loads data ahead of showing the main page.
        /// </summary>
        void LoadDataBeforeShowMainPage();
    }

}
