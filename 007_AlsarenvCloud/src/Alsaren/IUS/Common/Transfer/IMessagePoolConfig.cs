/*
 * Settings for a message pool: an on/off switch, an overall message limit and per-key counts.
 */
using System.Collections.Generic;

namespace Alsaren.IUS.Common.Transfer
{
    public interface IMessagePoolConfig
    {
        bool Enabled { get; }
        int MaximumNumberOfMessages { get; }
        Dictionary<string,int> CustomMessageCountDictionary { get; }
    }
}
