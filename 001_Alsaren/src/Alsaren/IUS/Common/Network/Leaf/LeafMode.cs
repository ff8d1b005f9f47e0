using System;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public enum LeafMode
    {
        /// <summary>
        /// Number of channels used.
        /// </summary>
        Single,
        Dual,
        None
    }
}
