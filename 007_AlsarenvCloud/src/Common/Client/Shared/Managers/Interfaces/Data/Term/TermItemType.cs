/*
 * Kind of term item: description text or summary.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term
{
    public enum TermItemType
    {
        Description,
        Summary
    }
}
