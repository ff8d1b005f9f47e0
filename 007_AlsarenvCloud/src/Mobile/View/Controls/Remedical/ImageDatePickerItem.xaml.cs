/*
 * A content view that shows an image, a label and a date picker, and exposes them as three
 * bindable properties. Each property-changed callback copies the new value into the matching child
 * control created by the XAML. The date also stays linked through a binding from the picker back
 * to this view's Date, so a date the user picks flows out to whatever Date is bound to.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageDatePickerItem : ContentView
    {
        public static readonly BindableProperty ImageSourceProperty =
           BindableProperty.Create("ImageSource", typeof(ImageSource), typeof(ImageDatePickerItem), propertyChanged: ImagePropertyChanged);

        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string),
            typeof(ImageDatePickerItem), propertyChanged: TextPropertyChanged);

        /// <summary>
        /// Default binding mode is two-way, so a binding to Date receives changes made through the
        /// picker without being declared two-way.
        /// </summary>
        public static readonly BindableProperty DateProperty = BindableProperty.Create("DateTime", typeof(DateTime), typeof(ImageDatePickerItem), new DateTime(), defaultBindingMode: BindingMode.TwoWay, propertyChanged: DateTimePropertyChanged);

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public DateTime Date
        {
            get => (DateTime)GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }

        public ImageDatePickerItem()
        {
            // This must run before the binding below, because it creates PickTime and the other
            // named children.
            InitializeComponent();

            // Binding mode Default takes DatePicker.Date's own two-way mode, so picker changes
            // reach Date.
            PickTime.SetBinding(DatePicker.DateProperty, new Binding("Date", BindingMode.Default, source: this));
        }

        static void ImagePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var item = bindable as ImageDatePickerItem;
            if (item != null)
            {
                // A null or non-ImageSource value fails this check, so the image keeps its
                // previous source.
                if (newvalue is ImageSource imageSource)
                {
                    item.ExpandImage.Source = imageSource;
                }
            }
        }

        static void TextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var item = bindable as ImageDatePickerItem;
            if (item != null)
            {
                // A null text passes straight through and clears the label.
                item.ExpandLabel.Text = (string)newvalue;
            }
        }

        static void DateTimePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var item = bindable as ImageDatePickerItem;
            if (item != null)
            {
                item.PickTime.Date = (DateTime)newvalue;
            }
        }
    }
}
