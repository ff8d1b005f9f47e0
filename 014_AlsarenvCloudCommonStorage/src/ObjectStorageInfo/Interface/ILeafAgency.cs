/*
 * Relays Message requests through an agency; AgencyKeepSend adds tryTime, defaulting to 30.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Interface
{
    public interface ILeafAgency : IDisposable
    {
        Message AgencySend(Message request);
        Message AgencyKeepSend(Message request, int tryTime = 30);
    }
}
