/*
 * Holds an application's term items and its undefined summaries, both serialized through private
 * list properties and exposed by getter-only IList properties that return those same lists. Items
 * are matched by Description and summaries by Name. A System-level add skips the duplicate check,
 * while other levels drop duplicates. New items are appended and new summaries prepended.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.DiagnosisTerm.Data
{
    [DataContract]
    public class TermApplication : TermElement
    {
        /// <summary>
        /// Private, yet marked DataMember, so the serializer reads and fills it directly; Items
        /// hands out this same list, so callers can edit it in place.
        /// </summary>
        [DataMember(Name = "Items")]
        private List<TermItem> _items { get; set; }
 
        [IgnoreDataMember]
        public IList<TermItem> Items => _items;

        [DataMember(Name = "UnDefinedSummaries")]
        private List<TermElement> _undefinedSummaries { get; set; }

        [IgnoreDataMember]
        public IList<TermElement> UnDefinedSummaries => _undefinedSummaries;

        public TermApplication(string name, TermElementLevel level = TermElementLevel.User) : base(name)
        {
            Level = level;
            TermType = TermType.Application;
            _items = new List<TermItem>();
            _undefinedSummaries = new List<TermElement>();
        }

        /// <summary>
        /// System level appends as is and keeps the item's own Level. Any other level drops the
        /// item when one with the same Description exists; otherwise it stamps the level on the
        /// item and appends it.
        /// </summary>
        public void AddItem(TermItem item, TermElementLevel level = TermElementLevel.User)
        {
            if (level == TermElementLevel.System)
            {
                _items.Add(item);
                return;
            }
            var termItem = _items.FirstOrDefault(m=>m.Description == item.Description);
            if (termItem == null)
            {
                item.Level = level;
                _items.Insert(_items.Count, item);
            }
        }

        public void AddItems(IList<TermItem> items, TermElementLevel level = TermElementLevel.User)
        {
            foreach (var item in items)
            {
                AddItem(item, level);
            }
        }
        public void UpdateItem(TermItem oldTermItem, TermItem newTermItem)
        {
            // Copies only Description and Summary onto the matched item, so its Level, RootName
            // and ParentName stay as they were.
            var item = _items.FirstOrDefault(m => m.Description == oldTermItem.Description);
            if (item != null)
            {
                item.Description = newTermItem.Description;
                item.Summary = newTermItem.Summary;
            }
        }
        public void RemoveItem(TermItem item)
        {
            var model = _items.FirstOrDefault(m => m.Description == item.Description);
            if (model != null)
            {
                _items.Remove(model);
            }
        }



        /// <summary>
        /// Creates the list when it is null, since deserialization bypasses the constructor. It
        /// inserts at index 0, so AddUndefinedSummaries with [A, B] leaves [B, A] at the front.
        /// </summary>
        public void AddUnfinedSummary(TermElement summary)
        {
            if (_undefinedSummaries == null)
            {
                _undefinedSummaries = new List<TermElement>();
            }
            var termelement = _undefinedSummaries.FirstOrDefault(m=>m.Name == summary.Name);
            if(termelement == null)
            {
                _undefinedSummaries.Insert(0,summary);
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
            // Removes every entry with the same Name, not just the first, and does nothing when
            // the list is null.
            _undefinedSummaries?.RemoveAll(q => q.Name == summary.Name);
        }

    }
}
