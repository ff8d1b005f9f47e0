// Stands in for Syncfusion.SfPullToRefresh.XForms (SfPullToRefresh): shows PullableContent under a progress indicator
// that runs while IsRefreshing; Refresh() does what pulling down does.
using System;
using Stubs.Packages;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:Syncfusion.SfPullToRefresh.XForms;assembly=Syncfusion.SfPullToRefresh.XForms", "Syncfusion.SfPullToRefresh.XForms")]

namespace Syncfusion.SfPullToRefresh.XForms
{
    [ContentProperty(nameof(PullableContent))]
    public class SfPullToRefresh : ContentView
    {
        private readonly ActivityIndicator _progress = new ActivityIndicator { IsVisible = false };
        private readonly ContentView _pullable = new ContentView();

        public static readonly BindableProperty PullableContentProperty = Bindable.Create<SfPullToRefresh, View>(nameof(PullableContent),
            changed: (p, o, n) => p._pullable.Content = (View)n);
        public static readonly BindableProperty IsRefreshingProperty = Bindable.Create<SfPullToRefresh, bool>(nameof(IsRefreshing), mode: BindingMode.TwoWay,
            changed: (p, o, n) => p._progress.IsVisible = p._progress.IsRunning = (bool)n);
        public static readonly BindableProperty ProgressStrokeColorProperty = Bindable.Create<SfPullToRefresh, Color>(nameof(ProgressStrokeColor), Color.Default,
            changed: (p, o, n) => p._progress.Color = (Color)n);
        public static readonly BindableProperty RefreshContentWidthProperty = Bindable.Create<SfPullToRefresh, double>(nameof(RefreshContentWidth), 48d,
            changed: (p, o, n) => p._progress.WidthRequest = (double)n);
        public static readonly BindableProperty RefreshContentHeightProperty = Bindable.Create<SfPullToRefresh, double>(nameof(RefreshContentHeight), 48d,
            changed: (p, o, n) => p._progress.HeightRequest = (double)n);
        /// <summary>
        /// TransitionMode is only stored here, so the indicator always sits in its own row above
        /// the content; in Syncfusion's control, SlideOnTop draws the indicator over the content,
        /// and Push moves the content down.
        /// </summary>
        public static readonly BindableProperty TransitionModeProperty = Bindable.Create<SfPullToRefresh, TransitionType>(nameof(TransitionMode));

        public SfPullToRefresh()
        {
            Content = new StackLayout { Spacing = 0, Children = { _progress, _pullable } };
            _pullable.VerticalOptions = LayoutOptions.FillAndExpand;
        }

        public event EventHandler Refreshing;

        public View PullableContent { get => (View)GetValue(PullableContentProperty); set => SetValue(PullableContentProperty, value); }
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }
        public Color ProgressStrokeColor { get => (Color)GetValue(ProgressStrokeColorProperty); set => SetValue(ProgressStrokeColorProperty, value); }
        public double RefreshContentWidth { get => (double)GetValue(RefreshContentWidthProperty); set => SetValue(RefreshContentWidthProperty, value); }
        public double RefreshContentHeight { get => (double)GetValue(RefreshContentHeightProperty); set => SetValue(RefreshContentHeightProperty, value); }
        public TransitionType TransitionMode { get => (TransitionType)GetValue(TransitionModeProperty); set => SetValue(TransitionModeProperty, value); }

        /// <summary>A pull down: unless a refresh runs, sets IsRefreshing and raises Refreshing.</summary>
        public void Refresh()
        {
            if (IsRefreshing)
                return;
            IsRefreshing = true;
            Refreshing?.Invoke(this, EventArgs.Empty);
        }
    }

    public enum TransitionType { SlideOnTop, Push }
}
