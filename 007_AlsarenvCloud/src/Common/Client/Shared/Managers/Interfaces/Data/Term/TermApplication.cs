/*
 * An application node holding term items and a separate list of undefined summaries. Items are
 * keyed by Description and summaries by Name. User-level adds skip duplicates and go to the front,
 * while system-level adds append without any check. Updates and removals act on the first entry
 * that matches the old key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term
{
    [DataContract]
    public class TermApplication : TermElement
    {
        /// <summary>
        /// Serialized under the name Items through this private property; the public Items wrapper
        /// returns the same list, so callers can also change it directly.
        /// </summary>
        [DataMember(Name = "Items")]
        List<TermItem> _items { get; set; }

        [IgnoreDataMember]
        public IList<TermItem> Items => _items;

        [DataMember(Name = "UnDefinedSummaries")]
        List<TermElement> _undefinedSummaries { get; set; }

        [IgnoreDataMember]
        public IList<TermElement> UnDefinedSummaries => _undefinedSummaries;

        public TermApplication(string name, TermElementLevel level = TermElementLevel.User) : base(name)
        {
            Level = level;
            TermType = TermType.Application;
            _items = new List<TermItem>();
            _undefinedSummaries = new List<TermElement>();
        }

        public void AddItem(TermItem item, TermElementLevel level = TermElementLevel.User)
        {
            // System items are appended as given, keeping their own Level and allowing repeated
            // Descriptions; other items are deduplicated and stamped with the requested level.
            if (level == TermElementLevel.System)
            {
                _items.Add(item);
            }
            else
            {
                var existItem = _items.FirstOrDefault(m => m.Description == item.Description);
                if (existItem == null)
                {
                    item.Level = level;
                    // Inserting at index 0 puts the newest user item first; an item whose
                    // Description already exists is dropped silently. Example: items [x] plus user
                    // items y then z give [z, y, x].
                    _items.Insert(0, item);
                }
            }
        }

        public void AddItems(IList<TermItem> items, TermElementLevel level = TermElementLevel.User)
        {
            foreach (var item in items)
            {
                AddItem(item, level);
            }
        }

        /// <summary>
        /// Copies only Description and Summary onto the stored item matched by the old Description.
        /// Level, ParentName and RootName stay, and the new Description is not checked against
        /// other items.
        /// </summary>
        public void UpdateItem(TermItem oldTermItem, TermItem newTermItem)
        {
            var existItem = _items.FirstOrDefault(m => m.Description == oldTermItem.Description);
            if (existItem != null)
            {
                existItem.Description = newTermItem.Description;
                existItem.Summary = newTermItem.Summary;
            }
        }

        public void RemoveItem(TermItem item)
        {
            var existItem = _items.FirstOrDefault(m => m.Description == item.Description);
            if (existItem != null)
            {
                _items.Remove(existItem);
            }
        }

        public void AddUnfinedSummary(TermElement summary)
        {
            // The data contract serializer does not run constructors, so after deserialization
            // this list can be null; it is created on demand here.
            if (_undefinedSummaries == null)
            {
                _undefinedSummaries = new List<TermElement>();
            }

            var existSummary = _undefinedSummaries.FirstOrDefault(m => m.Name == summary.Name);
            if (existSummary == null)
            {
                _undefinedSummaries.Insert(0, summary);
            }
        }

        public void AddUndefinedSummaries(IList<TermElement> items)
        {
            foreach (var item in items)
            {
                AddUnfinedSummary(item);
            }
        }

        public void RemoveUnfinedSummary(TermElement summary)
        {
            // Removes every summary with the given Name, not only the first.
            _undefinedSummaries.RemoveAll(q => q.Name == summary.Name);
        }
    }
}
