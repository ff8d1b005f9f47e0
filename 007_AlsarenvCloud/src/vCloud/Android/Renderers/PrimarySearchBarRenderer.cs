/*
 * Restyles the native Android SearchView behind a Forms SearchBar once a new element is attached.
 * Each Update method resolves a platform view id from its full resource name, finds that child in
 * the SearchView and changes it: the magnifier icon gets an app drawable and padding, the edit
 * frame and plate get a white background, and the text field is centred vertically at 17 sp.
 */
using Android.Widget;
using Alsaren.vCloud.Mobile.View.Pages.Common.Search;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace vCloud.Android.Renderers
{
    class PrimarySearchBarRenderer : SearchBarRenderer
    {
        #region Constants


        /// <summary>
        /// These are full names in package:type/entry form, which is why GetIdentifier is called
        /// below with a null type and package.
        /// </summary>
        const string IconId = "android:id/search_mag_icon";
        const string FrameId = "android:id/search_edit_frame";
        const string PlateId = "android:id/search_plate";
        const string TextId = "android:id/search_src_text";
        #endregion
        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);
            // Styling is skipped when NewElement is null, that is, when the element is only being
            // detached.
            if (e.NewElement != null)
            {
                var nativeSearchView = (SearchView)Control;
                UpdateSearchIcon(nativeSearchView);
                UpdateSearchFrame(nativeSearchView);
                UpdateSearchPlate(nativeSearchView);
                UpdateSearchText(nativeSearchView);
            }
        }

        void UpdateSearchIcon(global::Android.Widget.SearchView searchView)
        {
            // An unknown name yields 0, and when the child is not found, the null check below
            // leaves the view unchanged.
            var iconId = Context.Resources.GetIdentifier(IconId, null, null);
            var imageView = searchView.FindViewById(iconId);
            // SetPadding takes pixels, not dp, so the 20 and 18 insets take up less of the screen
            // on denser displays.
            if (imageView != null)
            {
                (imageView as global::Android.Widget.ImageView)?.SetImageResource(Resource.Drawable.icn_search);
                (imageView as global::Android.Widget.ImageView)?.SetPadding(20, 18, 0, 18);
            }
        }

        private void UpdateSearchFrame(global::Android.Widget.SearchView searchView)
        {
            var frameId = Context.Resources.GetIdentifier(FrameId, null, null);
            var frame = searchView.FindViewById(frameId);
            frame?.SetBackgroundColor(Color.White.ToAndroid());
        }

        private void UpdateSearchPlate(global::Android.Widget.SearchView searchView)
        {
            var plateId = Context.Resources.GetIdentifier(PlateId, null, null);
            var plate = searchView.FindViewById(plateId);
            plate?.SetBackgroundColor(Color.White.ToAndroid());
        }

        private void UpdateSearchText(global::Android.Widget.SearchView searchView)
        {
            var textId = Context.Resources.GetIdentifier(TextId, null, null);
            var textView = searchView.FindViewById(textId);
            if (textView != null)
            {
                var editText = textView as EditText;
                editText.Gravity = global::Android.Views.GravityFlags.CenterVertical;
                (editText as EditText)?.SetTextSize(global::Android.Util.ComplexUnitType.Sp, 17);
            }
        }
    }
}
