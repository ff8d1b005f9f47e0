/*
 * Contract for a view model that is filled from models and has a settable column count.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface ILineViewModel
    {
        int ColumnNums { get; set; }

        void Initialize(IEnumerable<object> models);
    }
}
