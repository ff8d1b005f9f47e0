/*
 * Status values for local map acquisition: ready, loading, successful or failed.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces
{
    public enum LocalMapAcquistionModeStatus
    {
        Ready ,
        Loading ,
        Successful ,
        Fail ,
    }
}
