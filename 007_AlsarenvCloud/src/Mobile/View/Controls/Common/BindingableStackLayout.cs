/*
 * A StackLayout that builds one tappable child per item of a bound list from ItemTemplate and
 * sizes the children to share the available length evenly. Every child carries the same tap
 * recognizer, whose callback writes the tapped child's item into SelectedItem. That change
 * recolors the children, highlighting the selected one and turning the rest black. The list is
 * read only when ItemsSource is assigned, and IsVisible is copied onto every child.
 */
using System;
using System.Collections;
using Alsaren.IUS.Common.Log;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    public class BindingableStackLayout : StackLayout
    {
        /// <summary>
        /// ItemsSource changes rebuild the children; SelectedItem is two-way and its changes
        /// recolor them.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IList), typeof(LivePlayerView), null, BindingMode.OneWay, null, OnItemsSourceChanged);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create("SelectedItem", typeof(object), typeof(LivePlayerView), null, BindingMode.TwoWay, null, OnSelectedChanged);

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public DataTemplate ItemTemplate { get; set; }
        /// <summary>
        /// The view tapped last, which TappedCallback checks so that repeated taps on the selected
        /// child are skipped.
        /// </summary>
        private Xamarin.Forms.View _previousSelected;
        /// <summary>
        /// One recognizer, created once in the constructor and shared by every child.
        /// </summary>
        private readonly TapGestureRecognizer _tapGesture;

        public BindingableStackLayout()
        {
            _tapGesture = new TapGestureRecognizer(TappedCallback);
        }

        private void TappedCallback(Xamarin.Forms.View tappedView, object commandParameter)
        {
            try
            {
                if (tappedView is Xamarin.Forms.View view)
                {
                    // A second tap on the same child is ignored while its item is still the
                    // selection.
                    if (_previousSelected == view && view.BindingContext == SelectedItem)
                        return;
                    foreach (var child in Children)
                    {
                        if (child == view)
                        {
                            _previousSelected = view;
                            if (child.BindingContext != null)
                            {
                                // Writes through SetValueCore with flags that clear one-way
                                // bindings and dynamic resources on SelectedItem and raise the
                                // change even for an equal value. If the tapped child's
                                // BindingContext is null, _previousSelected is still updated but
                                // the selection stays unchanged.
                                SetValueCore(SelectedItemProperty, child.BindingContext, SetValueFlags.ClearOneWayBindings | SetValueFlags.ClearDynamicResource | SetValueFlags.RaiseOnEqual);
                                return;
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Any exception during selection is logged and swallowed, so a failed tap does not
                // propagate.
                Logger.WriteLineError($"Select error {e}");
            }

        }

        /// <summary>
        /// No collection subscription is made here, so changes inside the same list reach the
        /// children only when a list is assigned again.
        /// </summary>
        static void OnItemsSourceChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var stackLayout = bindable as BindingableStackLayout;

            stackLayout?.ItemsSourceChanged();
        }

        static void OnSelectedChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var stackLayout = bindable as BindingableStackLayout;

            if (stackLayout != null)
            {
                var selectedValue = newvalue;

                foreach (var childView in stackLayout.Children)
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
                        // Attaching the shared recognizer here makes every rebuilt child
                        // selectable by tap.
                        child.GestureRecognizers.Add(_tapGesture);
                        Children.Add(child);
                    }
                }
            }
        }

        /// <summary>
        /// Last per-child size computed by LayoutChildren.
        /// </summary>
        private double _childWidth = 0;
        private double _childHeight = 0;

        /// <summary>
        /// After the base layout runs, splits the available length by ItemsSource.Count and keeps a
        /// 4:3 width-to-height ratio. Example: horizontal with width 400 and 4 items gives 100 by
        /// 75; vertical with height 300 and 3 items gives 100 high by about 133.3 wide.
        /// </summary>
        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            base.LayoutChildren(x, y, width, height);

            // Returning here avoids dividing by a zero count and leaves the sizes untouched for an
            // empty list.
            if (ItemsSource == null || ItemsSource.Count == 0)
                return;

            if (Orientation == StackOrientation.Horizontal)
            {
                // ItemsSource is non-null and non-empty here.
                var childCount = ItemsSource.Count;

                _childWidth = width / childCount;
                _childHeight = (_childWidth * 3) / 4;

                // The count comes from ItemsSource, not Children. If template content that was not
                // a View was skipped, the remaining children get a smaller share than the space
                // allows.
                foreach (var child in Children)
                {
                    child.WidthRequest = _childWidth;
                    child.HeightRequest = _childHeight;
                }
            }

            if (Orientation == StackOrientation.Vertical)
            {
                var childCount = ItemsSource.Count;

                _childHeight = height / childCount;
                _childWidth = (_childHeight * 4) / 3;

                foreach (var child in Children)
                {
                    child.HeightRequest = _childHeight;
                    child.WidthRequest = _childWidth;
                }
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Copying IsVisible onto each child hides or shows the children together with the
            // layout.
            if (propertyName == "IsVisible")
            {
                Children.ForEach(c => c.IsVisible = IsVisible);
            }
        }
    }
}
