/*
 * Message pool settings: an enabled flag, an overall message limit, and custom message counts per
 * key.
 */
using System.Collections.Generic;

namespace Alsaren.IUS.Common.Transfer
{
    public interface IMessagePoolConfig
    {
        bool Enabled { get; }
        int MaximumNumberOfMessages { get; }
        Dictionary<string, int> CustomMessageCountDictionary { get; }
    }
}
