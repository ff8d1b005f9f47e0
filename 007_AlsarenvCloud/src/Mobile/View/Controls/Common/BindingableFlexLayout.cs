using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// FlexLayout that builds one child from ItemTemplate per item and highlights the child bound
    /// to SelectedItem.
    /// </summary>
    public class BindingableFlexLayout : FlexLayout
    {

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IList), typeof(BindingableFlexLayout), null, BindingMode.OneWay, null, OnItemsSourceChanged);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(BindingableFlexLayout), null, BindingMode.TwoWay, null, OnSelectedChanged);

        /// <summary>
        /// Static field, so collection changes always go to the layout whose ItemsSource was set
        /// most recently, shared by every instance.
        /// </summary>
        private static BindingableFlexLayout _flexLayout;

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

        private static void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset clears the children, and NewItems are appended at the end. Removals and
            // moves do not update the children.
            if (_flexLayout != null && e.Action == NotifyCollectionChangedAction.Reset)
                _flexLayout.Children.Clear();

            if (_flexLayout != null && e.NewItems != null && e.NewItems.Count > 0)
            {
                foreach (var newItem in e.NewItems)
                {
                    // Requires ItemTemplate to be set before items arrive.
                    var templateItem = _flexLayout.ItemTemplate.CreateContent();
                    if (templateItem is Xamarin.Forms.View child)
                    {
                        (child as BindableObject).BindingContext = newItem;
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

                _flexLayout = view;
                // This reads the new value, since the property is already set, so the old
                // collection keeps its handler. The detach only stops the new collection from
                // being subscribed twice.
                if (view.ItemsSource is INotifyCollectionChanged observableCollection)
                    observableCollection.CollectionChanged -= OnCollectionChanged;

                // Rebuilds every child before subscribing, so the items present now are not added
                // twice.
                view.ItemsSourceChanged();

                if (view.ItemsSource is INotifyCollectionChanged collectionChanged)
                    collectionChanged.CollectionChanged += OnCollectionChanged;
            }
        }

        static void OnSelectedChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var stackLayout = bindable as BindingableFlexLayout;

            if (stackLayout != null)
            {
                var selectedValue = newvalue;

                foreach (var childView in stackLayout.Children)
                {
                    // Matches by reference. The selected child turns light blue and every other
                    // child turns black.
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
        /// Removes all children and creates one per item. A null source leaves the layout empty.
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
                        (child as BindableObject).BindingContext = item;
                        Children.Add(child);
                    }
                }
            }
        }
    }
}
