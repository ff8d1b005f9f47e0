/*
 * Asks for permission to read contacts when the contacts list page is rendered. Each time the
 * renderer's element changes to that page, PermissionUtil checks the permission against the
 * hosting activity and requests it only if it is missing.
 */
using Android.App;
using Android.Content;
using vCloud.Android.Utilities;
using Alsaren.vCloud.Mobile.View.Pages.Chat;
using Xamarin.Forms.Platform.Android;

namespace vCloud.Android.Renderers
{
    class ContactsListPageRenderer : PageRenderer
    {
        Activity _activity;
        private int _permissionsRequestCode = 126;
        public ContactsListPageRenderer(Context context) : base(context)
        {
            // The cast assumes the renderer is created with an Activity context, and any other
            // context throws here.
            _activity = (Activity)context;
        }
        protected async override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Page> e)
        {
            base.OnElementChanged(e);
            var page = Element as ContactsListPage;
            if (page != null)
            {
                if (!PermissionUtil.HasPermission(_activity, global::Android.Manifest.Permission.ReadContacts))
                {
                    PermissionUtil.RequestPermissions(_activity, new[] { global::Android.Manifest.Permission.ReadContacts }, _permissionsRequestCode);
                }
              
            }
        }
    }
}
