/*
 * Filter contract: a settable keyword, a Reset method, and an InternalExecuted event.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IFilter
    {
        event EventHandler InternalExecuted;

        string Keyword { get; set; }

        void Reset();
    }
}
