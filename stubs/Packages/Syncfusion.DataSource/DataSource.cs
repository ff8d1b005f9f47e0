// Stands in for Syncfusion.DataSource (package Syncfusion.DataSource.Portable): the view of SfListView's items,
// grouped by the first GroupDescriptor, with the members the code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Syncfusion.DataSource
{
    public class DataSource
    {
        private IEnumerable _source;
        private int _initCount;

        public DataSource()
        {
            GroupDescriptors.CollectionChanged += (s, e) => Refresh();
        }

        public ObservableCollection<GroupDescriptor> GroupDescriptors { get; } = new ObservableCollection<GroupDescriptor>();

        /// <summary>The source items, in source order.</summary>
        public IList<object> Items { get; private set; } = new List<object>();

        /// <summary>What the list shows: a GroupResult before each group's items when grouped, else the items.</summary>
        public IList<object> DisplayItems { get; private set; } = new List<object>();

        public event NotifyCollectionChangedEventHandler SourceCollectionChanged;

        /// <summary>Raised after DisplayItems were rebuilt.</summary>
        internal event EventHandler Refreshed;

        internal IEnumerable Source
        {
            get => _source;
            set
            {
                if (_source is INotifyCollectionChanged oldSource)
                    oldSource.CollectionChanged -= OnSourceCollectionChanged;
                _source = value;
                if (_source is INotifyCollectionChanged newSource)
                    newSource.CollectionChanged += OnSourceCollectionChanged;
                Refresh();
            }
        }

        public void BeginInit() => _initCount++;

        public void EndInit()
        {
            if (_initCount > 0 && --_initCount == 0)
                Refresh();
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_initCount == 0)
                Refresh();
            SourceCollectionChanged?.Invoke(this, e);
        }

        internal void Refresh()
        {
            var items = _source?.Cast<object>().ToList() ?? new List<object>();
            var display = items;
            // Only the first GroupDescriptor is used, so any further descriptors do not nest
            // groups inside groups. The real DataSource groups by each descriptor in turn.
            var descriptor = GroupDescriptors.FirstOrDefault();
            if (descriptor != null)
            {
                var groups = items.GroupBy(descriptor.GetKey)
                    .Select(g => new GroupResult(g.Key, g.ToList())).ToList();
                if (descriptor.Comparer != null)
                {
                    groups.Sort(descriptor.Comparer);
                    if (descriptor.Comparer is ISortDirection direction && direction.SortDirection == ListSortDirection.Descending)
                        groups.Reverse();
                }
                else
                {
                    groups = groups.OrderBy(g => g.Key?.ToString(), StringComparer.CurrentCulture).ToList();
                }
                display = groups.SelectMany(g => new object[] { g }.Concat(g.Items)).ToList();
            }
            Items = items;
            DisplayItems = display;
            Refreshed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class GroupDescriptor
    {
        public string PropertyName { get; set; }

        public Func<object, object> KeySelector { get; set; }

        public IComparer<GroupResult> Comparer { get; set; }

        internal object GetKey(object item)
        {
            if (KeySelector != null)
                return KeySelector(item);
            return item?.GetType().GetProperty(PropertyName ?? string.Empty)?.GetValue(item);
        }
    }

    public class GroupResult
    {
        internal GroupResult(object key, IList<object> items)
        {
            Key = key;
            Items = items;
        }

        public object Key { get; }

        internal IList<object> Items { get; }
    }

    public interface ISortDirection
    {
        ListSortDirection SortDirection { get; set; }
    }

    public enum ListSortDirection
    {
        Ascending,
        Descending
    }
}

// Imported by the code, which uses nothing from it.
namespace Syncfusion.DataSource.Extensions
{
    public static class DataSourceExtensions
    {
    }
}
