/*
 * Consultation record filter for the client that adds superior and lower hospital option lists, a
 * DataUpdated event and Reset; it is IDisposable, so its owner disposes it.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Common.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation
{
    public interface IClientConsultationRecordFilter : IConsultationRecordFilter, IDisposable
    {
        List<OrgainzationOption> SuperiorHospitals { get; }
        List<OrgainzationOption> LowerHospitals { get; }
        event EventHandler DataUpdated;
        void Reset();
    }
}
