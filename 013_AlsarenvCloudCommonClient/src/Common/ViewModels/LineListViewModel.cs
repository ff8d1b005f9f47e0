/*
 * Splits a flat list into rows of a fixed column count, wraps each row in a new T line view model,
 * and publishes the rows in an observable collection for binding. There are two near-identical
 * bases: one for pages with IClientModel items and one for modal pages with plain objects.
 * ReloadLineViewModels drives the chunking, and AddLineItemsSource builds each row and then
 * empties the shared buffer for the next one.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    public abstract class LineListViewModel<T> : BasePageViewModel where T : ILineViewModel, new()
    {
        protected ObservableCollection<T> _lineItemsSource;
        public ObservableCollection<T> LineItemsSource
        {
            get { return _lineItemsSource; }
            // Raises change notification on every set, even when the same collection is assigned
            // again.
            set { _lineItemsSource = value; OnPropertyChanged(() => LineItemsSource); }
        }
        protected LineListViewModel() : base()
        {
            _lineItemsSource = new ObservableCollection<T>();
        }

        public void ReloadLineViewModels(IReadOnlyList<IClientModel> lists, int columns)
        {
            // Zero columns or a null list leaves the existing rows untouched. An empty list still
            // clears them and adds no rows.
            if (columns == 0 || lists == null)
            {
                return;
            }
            _lineItemsSource.Clear();
            var itemList = new List<IClientModel>();
            for (int i = 0; i < lists.Count; i++)
            {
                var item = lists[i];
                itemList.Add(item);

                // The last item always flushes whatever is in the buffer. For example, 7 items
                // with 3 columns yield rows of 3, 3 and 1.
                if (i == lists.Count - 1)
                {
                    AddLineItemsSource(itemList, columns);
                }
                else if (itemList.Count == columns)
                {
                    AddLineItemsSource(itemList, columns);
                }
            }
        }

        private void AddLineItemsSource(ICollection<IClientModel> lists, int columns)
        {
            var lineViewModel = new T { ColumnNums = columns };
            lineViewModel.Initialize(lists);
            _lineItemsSource.Add(lineViewModel);
            // The list passed to Initialize is cleared here and reused for the next row. A line
            // view model that kept the reference rather than copying the items would end up empty.
            lists.Clear();
        }
    }
    public abstract class ModelLineListViewModel<T> : ModalPageViewModel where T : ILineViewModel, new()
    {
        protected ObservableCollection<T> _lineItemsSource;
        public ObservableCollection<T> LineItemsSource
        {
            get { return _lineItemsSource; }
            set { _lineItemsSource = value; OnPropertyChanged(() => LineItemsSource); }
        }

        protected ModelLineListViewModel() : base()
        {
            _lineItemsSource = new ObservableCollection<T>();
        }

        /// <summary>
        /// Same chunking as the page version above, but over plain objects.
        /// </summary>
        public void ReloadLineViewModels(IReadOnlyList<object> lists, int columns)
        {
            if (columns == 0 || lists == null)
            {
                return;
            }
            _lineItemsSource.Clear();
            var itemList = new List<object>();
            for (int i = 0; i < lists.Count; i++)
            {
                var item = lists[i];
                itemList.Add(item);

                if (i == lists.Count - 1)
                {
                    AddLineItemsSource(itemList, columns);
                }
                else if (itemList.Count == columns)
                {
                    AddLineItemsSource(itemList, columns);
                }
            }
        }
        
        private void AddLineItemsSource(ICollection<object> lists, int columns)
        {
            var lineViewModel = new T { ColumnNums = columns };
            lineViewModel.Initialize(lists);
            _lineItemsSource.Add(lineViewModel);
            lists.Clear();
        }
    }
}
