/*
 * Adds paging to a filter: a settable start index and a read-only count.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    /// <summary>
    /// 数量限制条件接口
    /// </summary>
    public interface ILimitCountFilter: IFilter
    {
        int StartIndex { get; set; }

        int Count { get; }
    }
}
