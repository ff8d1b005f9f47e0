/*
 * Message pool settings: an enabled switch, an overall message cap and per-key count overrides.
 */
using System.Collections.Generic;

namespace Alsaren.IUS.Common.Network.Transfer
{
    public interface IMessagePoolConfig
    {
        bool Enabled { get; }
        int MaximumNumberOfMessages { get; }
        Dictionary<string, int> CustomMessageCountDictionary { get; }
    }
}
