/*
 * A FlexLayout that builds one child per item of a bound list from ItemTemplate, setting each
 * child's BindingContext to its item. When the list raises collection change events, the children
 * are patched in place instead of rebuilt. Assigning a new list moves the subscription and
 * rebuilds every child. SelectedItem only recolors children: the child whose item equals the
 * selection gets a highlight color and all others turn black, and nothing in this class sets
 * SelectedItem.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    public class BindingableFlexLayout : FlexLayout
    {

        /// <summary>
        /// ItemsSource changes run OnItemsSourceChanged; SelectedItem is two-way and its changes
        /// run OnSelectedChanged.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IList), typeof(BindingableFlexLayout), null, BindingMode.OneWay, null, OnItemsSourceChanged);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(BindingableFlexLayout), null, BindingMode.TwoWay, null, OnSelectedChanged);

        /// <summary>
        /// Per-instance field, so collection changes go to the layout that owns the collection.
        /// </summary>
        private BindingableFlexLayout _flexLayout;

        public IList ItemsSource
        {
            get { return (IList)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public DataTemplate ItemTemplate { get; set; }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset clears the children, and NewItems are appended at the end. Removals and
            // replacements drop the matching children; moves do not update the children.
            if (_flexLayout != null && e.Action == NotifyCollectionChangedAction.Reset)
                _flexLayout.Children.Clear();

            // insertIndex holds the position of the first removed child, so that Replace puts new
            // children where the old ones were. Example: with children for a, b, c and b replaced
            // by x, b is found at 1 and removed, then x is inserted at 1, giving a, x, c; the ++
            // keeps several new items in order.
            int insertIndex = -1;
            if (_flexLayout != null && e.OldItems != null && (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace))
            {
                foreach (var oldItem in e.OldItems)
                {
                    // Children are matched to old items by reference equality of BindingContext,
                    // and only the first match per item is removed.
                    var oldChild = _flexLayout.Children.FirstOrDefault(c => c.BindingContext == oldItem);
                    if (oldChild != null)
                    {
                        if (insertIndex < 0)
                            insertIndex = _flexLayout.Children.IndexOf(oldChild);
                        _flexLayout.Children.Remove(oldChild);
                    }
                }
            }

            if (_flexLayout != null && e.NewItems != null && e.NewItems.Count > 0)
            {
                foreach (var newItem in e.NewItems)
                {
                    // ItemTemplate is used without a null check, so it must be set before items
                    // arrive; template content that is not a View is skipped.
                    var templateItem = _flexLayout.ItemTemplate.CreateContent();
                    if (templateItem is Xamarin.Forms.View child)
                    {
                        child.BindingContext = newItem;
                        if (e.Action == NotifyCollectionChangedAction.Replace && insertIndex >= 0)
                            _flexLayout.Children.Insert(insertIndex++, child);
                        else
                            _flexLayout.Children.Add(child);
                    }
                }
            }
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var view = bindable as BindingableFlexLayout;

            if (view != null)
            {

                // Until ItemsSource is first assigned, _flexLayout stays null and
                // OnCollectionChanged leaves the children alone.
                view._flexLayout = view;
                // Detaches this layout's handler from the previous collection.
                if (oldvalue is INotifyCollectionChanged observableCollection)
                    observableCollection.CollectionChanged -= view.OnCollectionChanged;

                // Order matters here: the old subscription is dropped before the rebuild and the
                // new one is added after it, so only the current list drives this layout's
                // handler.
                view.ItemsSourceChanged();

                if (view.ItemsSource is INotifyCollectionChanged collectionChanged)
                    collectionChanged.CollectionChanged += view.OnCollectionChanged;
            }
        }

        /// <summary>
        /// Colors are applied only to the children present now. Children added later keep their
        /// template color until SelectedItem changes again.
        /// </summary>
        static void OnSelectedChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var flexLayout = bindable as BindingableFlexLayout;

            if (flexLayout != null)
            {
                var selectedValue = newvalue;

                foreach (var childView in flexLayout.Children)
                {
                    if (childView.BindingContext == selectedValue)
                    {
                        childView.BackgroundColor = Color.FromHex("#7BC3FF");
                    }
                    else
                    {
                        childView.BackgroundColor = Color.Black;
                    }
                }
            }
        }

        /// <summary>
        /// Full rebuild: clears every child and creates one child per item, in list order. A null
        /// ItemsSource leaves the layout empty, and ItemTemplate must be set whenever the list is
        /// non-empty.
        /// </summary>
        void ItemsSourceChanged()
        {
            Children.Clear();

            if (ItemsSource != null)
            {
                foreach (var item in ItemsSource)
                {
                    if (ItemTemplate.CreateContent() is Xamarin.Forms.View child)
                    {
                        child.BindingContext = item;
                        Children.Add(child);
                    }
                }
            }
        }
    }
}
