/*
 * Holds several small controls. RotateView centres itself and stacks an ActivityIndicator over a
 * label, showing the label only while Text is not null or empty. RotateImage clears its Source on
 * Dispose. TapItem and SwipDeleteView each add one label to a TapGrid, and SwipDeleteView also
 * binds the inherited Command to DeleteCommand. InfiniteListView watches ItemAppearing to decide
 * when to ask for more items.
 */
using System;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// A busy indicator with an optional text below it, drawn over the content it covers.
    /// </summary>
    public class RotateView : StackLayout
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(RotateView), string.Empty);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(RotateView), Color.Gray);
        public static readonly BindableProperty RotateWidthProperty = BindableProperty.Create(nameof(RotateWidth), typeof(double), typeof(RotateView), 40d);
        /// <summary>
        /// Defaults to true, so the indicator spins until IsRunning is cleared.
        /// </summary>
        public static readonly BindableProperty IsRunningProperty = BindableProperty.Create(nameof(IsRunning), typeof(bool), typeof(RotateView), true);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public double RotateWidth { get => (double)GetValue(RotateWidthProperty); set => SetValue(RotateWidthProperty, value); }
        public bool IsRunning { get => (bool)GetValue(IsRunningProperty); set => SetValue(IsRunningProperty, value); }

        public RotateView()
        {
            HorizontalOptions = LayoutOptions.Center;
            VerticalOptions = LayoutOptions.Center;
            var indicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center };
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(IsRunning), source: this));
            // RotateWidth feeds both size requests, which gives a 40-unit square by default.
            indicator.SetBinding(WidthRequestProperty, new Binding(nameof(RotateWidth), source: this));
            indicator.SetBinding(HeightRequestProperty, new Binding(nameof(RotateWidth), source: this));
            var label = new Label { HorizontalOptions = LayoutOptions.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));
            // Text is bound twice: once as content and once through NotEmptyConverter for
            // visibility, so an empty Text leaves no label below the indicator.
            label.SetBinding(IsVisibleProperty, new Binding(nameof(Text), source: this, converter: new NotEmptyConverter()));
            Children.Add(indicator);
            Children.Add(label);
        }

        private class NotEmptyConverter : IValueConverter
        {
            /// <summary>
            /// Both null and "" give false. A non-string value becomes null through the cast and is
            /// treated as empty.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => !string.IsNullOrEmpty(value as string);
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
        }
    }

    /// <summary>
    /// An image whose source is released on Dispose.
    /// </summary>
    public class RotateImage : Image, IDisposable
    {
        public void Dispose()
        {
            // Setting Source to null drops the image this view refers to. The same instance can be
            // given a new Source afterwards.
            Source = null;
        }
    }

    /// <summary>
    /// A row that shows ContentText with an arrow; a tap runs Command.
    /// </summary>
    public class TapItem : TapGrid
    {
        public static readonly BindableProperty ContentTextProperty = BindableProperty.Create(nameof(ContentText), typeof(string), typeof(TapItem), string.Empty);

        public string ContentText { get => (string)GetValue(ContentTextProperty); set => SetValue(ContentTextProperty, value); }

        public TapItem()
        {
            var label = new Label { VerticalOptions = LayoutOptions.Center, FontSize = 16 };
            label.SetBinding(Label.TextProperty, new Binding(nameof(ContentText), source: this));
            Children.Add(label);
        }
    }

    /// <summary>
    /// The red delete area shown when a list row is swiped; a tap runs DeleteCommand.
    /// </summary>
    public class SwipDeleteView : TapGrid
    {
        public static readonly BindableProperty DeleteCommandProperty = BindableProperty.Create(nameof(DeleteCommand), typeof(System.Windows.Input.ICommand), typeof(SwipDeleteView));

        public System.Windows.Input.ICommand DeleteCommand { get => (System.Windows.Input.ICommand)GetValue(DeleteCommandProperty); set => SetValue(DeleteCommandProperty, value); }

        public SwipDeleteView()
        {
            BackgroundColor = Color.Red;
            // Translate is called once, here, so the text stays in the language that was active
            // when the view was built.
            var label = new Label { Text = Alsaren.IUS.Common.Utilities.TranslateHelper.Translate("Delete"), TextColor = Color.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            Children.Add(label);
            // Binds the inherited CommandProperty to DeleteCommand with this view as the source,
            // so a later change to DeleteCommand also replaces Command.
            SetBinding(CommandProperty, new Binding(nameof(DeleteCommand), source: this));
        }
    }

    /// <summary>
    /// A list view with pull to refresh that runs LoadMoreCommand when its last item appears.
    /// </summary>
    public class InfiniteListView : PrimaryListView
    {
        public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(nameof(LoadMoreCommand), typeof(System.Windows.Input.ICommand), typeof(InfiniteListView));

        public System.Windows.Input.ICommand LoadMoreCommand { get => (System.Windows.Input.ICommand)GetValue(LoadMoreCommandProperty); set => SetValue(LoadMoreCommandProperty, value); }

        public InfiniteListView()
        {
            // Every row gets the same height.
            HasUnevenRows = false;
            ItemAppearing += (s, e) =>
            {
                // Only an ItemsSource that implements IList is checked, and the Count > 0 guard
                // keeps an empty list from reading index -1. e.Item is compared by reference with
                // the last element. For example, with 20 items, the appearance of the item at
                // index 19 runs LoadMoreCommand, and scrolling back to it runs the command again
                // unless CanExecute returns false.
                if (ItemsSource is System.Collections.IList items && items.Count > 0 && e.Item == items[items.Count - 1]
                    && LoadMoreCommand?.CanExecute(null) == true)
                    LoadMoreCommand.Execute(null);
            };
        }
    }
}
