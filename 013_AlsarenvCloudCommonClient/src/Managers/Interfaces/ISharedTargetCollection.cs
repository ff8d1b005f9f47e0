using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// The share targets a plugin offers.
    /// </summary>
    public interface ISharedTargetCollection : IEnumerable<ISharedTarget>
    {
    }
}
