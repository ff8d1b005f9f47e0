/*
 * Row model laid out in ColumnNums columns and filled from a sequence of models.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface ILineViewModel
    {
        int ColumnNums { get; set; }

        void Initialize(IEnumerable<object> models);
    }
}
