/*
 * Contracts for keyword search filters and for the selectable options they show.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Common.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    /// <summary>
    /// 搜索条件基接口
    /// </summary>
    public interface IFilter
    {
        event EventHandler InternalExecuted;

        string Keyword { get; set; }

        void Reset();
    }

    /// <summary>
    /// One choice in a filter; IsSelected is its only writable member.
    /// </summary>
    public interface IFilterOption
    {
        string Id { get; }

        bool IsSelected { get; set; }

        string Description { get; }
    }

}
