/*
 * Holds the client's message pool settings: an on/off flag, a per-type message limit and per-name
 * count overrides, all of which can be changed after construction through the setter methods.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    internal class ClientMessagePoolConfig : IMessagePoolConfig
    {
        public bool Enabled { get; private set; }
        public int MaximumNumberOfMessages { get; private set; }

        public Dictionary<string, int> CustomMessageCountDictionary  { get; }

        public ClientMessagePoolConfig(bool enabled, int maximum, Dictionary<string, int> customMessageCountDictionary)
        {
            this.Enabled = enabled;
            this.MaximumNumberOfMessages = maximum;
            // A null dictionary becomes an empty one, so after either constructor the dictionary
            // is non-null and AddCustomMessageCount can use it directly.
            this.CustomMessageCountDictionary = customMessageCountDictionary ?? new Dictionary<string, int>();
        }

        /// <summary>
        /// Leaves Enabled false and MaximumNumberOfMessages at 0 until the setters are called.
        /// </summary>
        public ClientMessagePoolConfig()
        {
            this.CustomMessageCountDictionary = new Dictionary<string, int>();
        }

        public void SetEnabled(bool enabled)
        {
            this.Enabled = enabled;
        }

        public void SetMaximumMessageOfEachType(int maximum)
        {
            this.MaximumNumberOfMessages = maximum;
        }

        public void AddCustomMessageCount(string name, int count)
        {
            // A name already present keeps its first count, and a later call with the same name is
            // ignored instead of overwriting it or throwing.
            if (!this.CustomMessageCountDictionary.ContainsKey(name))
            {
                this.CustomMessageCountDictionary.Add(name, count);
            }
        }
    }
}
