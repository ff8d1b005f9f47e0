// Stands in for Syncfusion.SfCarousel.XForms (SfCarousel): a horizontal strip of one view per item of ItemsSource,
// made from ItemTemplate, each ItemWidth x ItemHeight.
using System.Collections;
using Stubs.Packages;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:Syncfusion.SfCarousel.XForms;assembly=Syncfusion.SfCarousel.XForms", "Syncfusion.SfCarousel.XForms")]

namespace Syncfusion.SfCarousel.XForms
{
    public class SfCarousel : ContentView
    {
        private readonly StackLayout _strip = new StackLayout { Orientation = StackOrientation.Horizontal };

        public static readonly BindableProperty ItemsSourceProperty = Bindable.Create<SfCarousel, IEnumerable>(nameof(ItemsSource),
            changed: (c, o, n) => BindableLayout.SetItemsSource(c._strip, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = Bindable.Create<SfCarousel, DataTemplate>(nameof(ItemTemplate),
            changed: (c, o, n) => BindableLayout.SetItemTemplate(c._strip, (DataTemplate)n));
        public static readonly BindableProperty ItemHeightProperty = Bindable.Create<SfCarousel, double>(nameof(ItemHeight), -1d,
            changed: (c, o, n) => c.SizeItems());
        public static readonly BindableProperty ItemWidthProperty = Bindable.Create<SfCarousel, double>(nameof(ItemWidth), -1d,
            changed: (c, o, n) => c.SizeItems());

        public SfCarousel()
        {
            _strip.ChildAdded += (s, e) => SizeItems();
            // Every item is laid flat in one scrolling row. The real carousel centres a selected
            // item and offsets the others around it, which this strip never does.
            Content = new ScrollView { Orientation = ScrollOrientation.Horizontal, Content = _strip };
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public double ItemHeight { get => (double)GetValue(ItemHeightProperty); set => SetValue(ItemHeightProperty, value); }
        public double ItemWidth { get => (double)GetValue(ItemWidthProperty); set => SetValue(ItemWidthProperty, value); }

        private void SizeItems()
        {
            foreach (var child in _strip.Children)
            {
                child.WidthRequest = ItemWidth;
                child.HeightRequest = ItemHeight;
            }
        }
    }
}
