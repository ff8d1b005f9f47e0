/*
 * Adds two bindable image-source properties, PageIcon and OfflinePageIcon, to a
 * PrimaryContentPage, so that XAML or bindings can give a tab page a normal icon and a separate
 * icon for offline use.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;


namespace Alsaren.vCloud.Mobile.View.Pages
{
    public class TabContentPage : PrimaryContentPage
    {
        /// <summary>
        /// Each property is registered under its CLR property name with no default value, and the
        /// wrappers below just read and write through GetValue and SetValue.
        /// </summary>
        public static readonly BindableProperty PageIconProperty = BindableProperty.Create(nameof(PageIcon), typeof(ImageSource), typeof(TabContentPage));
        public static readonly BindableProperty OfflinePageIconProperty = BindableProperty.Create(nameof(OfflinePageIcon), typeof(ImageSource), typeof(TabContentPage));
        private bool _showOfflineHint;

        public ImageSource PageIcon
        {
            get => (ImageSource)GetValue(PageIconProperty);
            set => SetValue(PageIconProperty, value);
        }

        public ImageSource OfflinePageIcon
        {
            get => (ImageSource)GetValue(OfflinePageIconProperty);
            set => SetValue(OfflinePageIconProperty, value);
        }
    }
}
