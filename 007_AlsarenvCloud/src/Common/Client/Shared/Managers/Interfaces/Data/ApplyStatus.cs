/*
 * Handling state of an application, with explicit values 0 to 2.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum ApplyStatus
    {
        Unhandle = 0,

        Accept = 1,

        Reject = 2
    }
}
