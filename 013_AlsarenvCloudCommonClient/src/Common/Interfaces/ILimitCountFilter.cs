/*
 * Adds paging to IFilter: a settable start index and a read-only page size.
 */
namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface ILimitCountFilter : IFilter
    {
        int StartIndex { get; set; }

        int Count { get; }

    }
}
