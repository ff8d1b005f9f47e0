/*
 * Declares how a patient case is created from self-built case entries, with the upload result
 * reported as a boolean through OnUpLoadCompleted.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ICreateNewCaseManager : IClientManager
    {
        event EventHandler<Boolean> OnUpLoadCompleted;

        void CreateCaseAndUploadImages(string patientId, string patientName, List<SelfBuiltCaseInfo> selfBuiltCaseInfos);
    }
}
