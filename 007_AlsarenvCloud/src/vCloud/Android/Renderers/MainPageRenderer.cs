/*
 * Draws the bottom tabs of MainPage on Android as custom views, each holding an icon and a
 * coloured title that switch between a selected and an unselected look. Drawables and styled
 * strings are cached per page in dictionaries. The tab views are rebuilt when the element is set,
 * when the page raises AddChildrenEnded and when CurrentPage changes. The renderer also reacts to
 * the screen status manager by switching the activity between portrait and full-screen landscape,
 * and it overrides layout so the tab bar sits at the bottom with the page container above it.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using vCloud.Android.Renderers;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Consult.Model.Dto;
using Alsaren.vCloud.Mobile.View.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(Alsaren.vCloud.Mobile.MainPage),typeof(MainPageRenderer))]
namespace vCloud.Android.Renderers
{
    /// <summary>
    /// Pairs the drawable shown for a selected tab with the one shown when the tab is not selected.
    /// </summary>
    public class IconCache
    {
        public Drawable Selected { get; }

        public Drawable UnSelected { get; }

        public IconCache(Drawable selected, Drawable unSelected)
        {
            Selected = selected;
            UnSelected = unSelected;
        }
    }

    /// <summary>
    /// Pairs the colour-styled title used for a selected tab with the one used otherwise.
    /// </summary>
    public class TextCache
    {
        public SpannableString Selected { get; }

        public SpannableString UnSelected { get; }

        public TextCache(SpannableString selected,SpannableString unSelected)
        {
            Selected = selected;
            UnSelected = unSelected;
        }
    }
    public class MainPageRenderer : Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer
    {
        /// <summary>
        /// Cache entries are added once per page and never replaced, so a page keeps the icons and
        /// title it had when first cached.
        /// </summary>
        private readonly Dictionary<TabContentPage,IconCache> _iconCaches=new Dictionary<TabContentPage, IconCache>();

        private readonly Dictionary<TabContentPage, TextCache> _textCaches=new Dictionary<TabContentPage, TextCache>();
        /// <summary>
        /// RGB colours for the title text of the selected and the unselected tab.
        /// </summary>
        private readonly Color _selectedColor=new Color(121, 214, 220);
        private readonly Color _unSelectedColor=new Color(60, 60, 61);
        private TabLayout _tabLayout;

        private View _formViewPage;

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);

            // The old MainPage is unsubscribed so a replaced page no longer triggers icon updates
            // here.
            if (e.OldElement is Alsaren.vCloud.Mobile.MainPage mainpage)
            {
                mainpage.AddChildrenEnded -= OnAddChildrenEnded;
            }

            if (e.NewElement != null)
            {

                if (e.NewElement is Alsaren.vCloud.Mobile.MainPage newMainpage)
                {
                    newMainpage.AddChildrenEnded += OnAddChildrenEnded;
                }

                var manager = AppManager.Instance.GetManager<IScreenStatusManager>();
                manager.ScreenStatusChanged += OnScreenStatusChanged;

                // Assumes the base renderer's first child is the page container and its second the
                // TabLayout; if the second is not a TabLayout, the cast leaves _tabLayout null.
                // Each is looked up only once.
                if (_formViewPage==null)
                {
                    _formViewPage = GetChildAt(0);
                } 
                if (_tabLayout==null)
                {
                    _tabLayout= GetChildAt(1) as TabLayout;
                }

                UpdatePageIcons();
            }
        }

        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            ChangeScreenStatus(e);
        }

        private void ChangeScreenStatus(ScreenStatus screenStatue)
        {
            var manager = AppManager.Instance.GetManager<IPlatformManager>();

            object context = Forms.Context;

            // Nothing happens unless Forms.Context is an Activity.
            if (context is global::Android.App.Activity activity)
            {

                var window = activity.Window;

                manager.MainDispatcher.Invoke(() =>
                {

                    if (screenStatue == ScreenStatus.Portrait)
                    {

                        activity.RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Portrait;

                        var attrs = window.Attributes;
                        // Clears only the Fullscreen bit and keeps the other window flags, then
                        // drops LayoutNoLimits as well.
                        attrs.Flags &= (~WindowManagerFlags.Fullscreen);
                        window.Attributes = attrs;
                        window.ClearFlags(WindowManagerFlags.LayoutNoLimits);
                    }
                    if (screenStatue == ScreenStatus.Landscape)
                    {
                        activity.RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Landscape;

                        // Landscape sets Fullscreen but leaves LayoutNoLimits unchanged.
                        window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
                    }
                });
            }
        }

        void OnAddChildrenEnded(object sender, EventArgs e)
        {
            UpdatePageIcons ();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == "CurrentPage")
            {
               UpdatePageIcons();
            }
        }

        /// <summary>
        /// Does nothing until the TabLayout has one tab per child page, as happens before
        /// AddChildrenEnded fires. A page with no title gets a text cache with no colour span.
        /// </summary>
        void UpdatePageIcons ()
        {
            // TabCount is an int and Children.Count is an int? here, so a null Element also makes
            // the test true and the method returns.
            if (_tabLayout.TabCount != Element?.Children.Count) return;
            for (int i = 0; i < Element.Children.Count; i++)
            {
                var child = Element.Children[i] as TabContentPage;
                if (child == null)
                    continue;

                var text = child.Title;

                //Text
                if (!_textCaches.ContainsKey(child))
                {
                    // The text cache is made before the icon checks, so a page skipped for missing
                    // icons still gets one.
                    CreateTextCache(child, text);
                }

                var icon = child.PageIcon as FileImageSource;

                var offlineIcon = child.OfflinePageIcon as FileImageSource;

                // Pages that lack a PageIcon or an OfflinePageIcon as file images, or whose image
                // files fail to decode, keep the default tab view.
                if (icon == null || offlineIcon == null)
                    continue;

                //Icon->Bitmap
                var bitmap = BitmapFactory.DecodeFile(icon.File);

                var offlineImage = BitmapFactory.DecodeFile(offlineIcon.File);

                if (bitmap == null || offlineImage == null)
                    continue;

                //Create icon Cache
                if (!_iconCaches.ContainsKey(child))
                {
                    // PageIcon becomes the selected drawable and OfflinePageIcon the unselected
                    // one.
                    CreateIconCache(child, bitmap,offlineImage);
                }

               // Selection is decided by reference equality with the current page.
               var isSelected = child == Element.CurrentPage as TabContentPage;

               var tabItem = _tabLayout.GetTabAt(i);

                var currentCache = isSelected ? _iconCaches[child].Selected : _iconCaches[child].UnSelected;

                var currentTextCache = isSelected ? _textCaches[child].Selected : _textCaches[child].UnSelected;

                var inflater = (LayoutInflater)Forms.Context.GetSystemService(Context.LayoutInflaterService);

                // A new MainPageMenuItem layout is inflated for every tab on every update instead
                // of the existing custom view being reused.
                var layout = (LinearLayout)inflater.Inflate(Resource.Layout.MainPageMenuItem, null, false);

                var textView = layout.FindViewById<TextView>(Resource.Id.MenuItemTextView);
                textView.SetText(currentTextCache, TextView.BufferType.Spannable);

                var imageView = layout.FindViewById<ImageView>(Resource.Id.MenuItemImageView);
                imageView.SetImageDrawable(currentCache);
                tabItem.SetCustomView(null);
                tabItem.SetCustomView(layout);
            }
        }

        private void CreateTextCache(TabContentPage page, string text)
        {
            // Blank titles get unstyled strings; a null title becomes an empty string, because
            // SpannableString needs text.
            if (string.IsNullOrWhiteSpace(text))
            {
                if (!_textCaches.ContainsKey(page))
                {
                    _textCaches.Add(page, new TextCache(new SpannableString(text ?? string.Empty), new SpannableString(text ?? string.Empty)));
                }
                return;
            }

            if (!_textCaches.ContainsKey(page))
            {
                var selectedText = new SpannableString(text);
                // The colour span covers the whole title, from index 0 to its length.
                selectedText.SetSpan(new ForegroundColorSpan(_selectedColor), 0, text.Length, SpanTypes.ExclusiveExclusive);

                var unSelectedText = new SpannableString(text);
                unSelectedText.SetSpan(new ForegroundColorSpan(_unSelectedColor), 0, text.Length, SpanTypes.ExclusiveExclusive);

                var cache = new TextCache(selectedText, unSelectedText);
                _textCaches.Add(page, cache);
            }
        }

        private void CreateIconCache(TabContentPage page,Bitmap image,Bitmap  offlineImage)
        {
            // Repeated calls for a page that is already cached leave the first entry in place.
            if (!_iconCaches.ContainsKey(page))
            {
                var selectedDrawable = new BitmapDrawable(image);
                var unSelectedDrawable = new BitmapDrawable(offlineImage);
                var cache=new IconCache(selectedDrawable,unSelectedDrawable);
                _iconCaches.Add(page,cache);
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            var width = r - 1;

            var height = b - t;

            // Skips the custom layout while the frame has no positive size.
            if (width <= 0 || height <= 0) return;
            // The tab bar keeps at least its minimum height but never exceeds the frame: with
            // height 1920, measured 150 and minimum 168 it gets 168, and with height 100 it gets
            // 100.
            var tabBarHeight = Math.Min(height,
                Math.Max(_tabLayout.MeasuredHeight, _tabLayout.MinimumHeight));

            // The page container's bottom edge is b − tabBarHeight and its top is shifted up by
            // the same amount; with t=0, b=1920 and a 168 bar it spans -168 to 1752, ending where
            // the tab bar starts.
            _formViewPage.Layout(0, -tabBarHeight, r, b - tabBarHeight);

            // The tab bar occupies the last tabBarHeight pixels of the frame, which is 1752 to
            // 1920 in the same example.
            _tabLayout.Layout(l, height - tabBarHeight , r, b);
        }
    }
}
