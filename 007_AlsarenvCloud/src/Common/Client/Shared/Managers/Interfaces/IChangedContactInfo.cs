/*
 * Declares a read-only id that identifies a changed contact.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IChangedContactInfo
    {
        string ContactId { get; }
    }
}
