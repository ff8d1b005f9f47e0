/*
 * Common contract for contact change notices: each one exposes the changed contact's id.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IChangedContactInfo
    {
        string ContactId { get; }
    }
}
