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
        None,

        // Names the callers use for the same three behaviours (the value is what goes on the wire).
        // Input: the server side of a Single leaf (one input channel).
        Input = Single,
        Blocking = Single,
        Independent = Single,
        New = Single,
        Normal = Single,
        OneTime = Single,
        Passive = Single,
        Token = Single,
        SelfKeeping = Dual,
        Sequence = None
    }
}
