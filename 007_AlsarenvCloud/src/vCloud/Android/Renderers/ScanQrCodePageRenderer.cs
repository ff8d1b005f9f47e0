/*
 * Asks for camera permission when the QR code scan page is rendered. Each time the element changes
 * to that page, PermissionUtil checks the permission against the hosting activity and requests it
 * only if it is missing.
 */
using Android.App;
using Android.Content;
using vCloud.Android.Utilities;
using Alsaren.vCloud.Mobile.View.Pages.Common;
using Xamarin.Forms.Platform.Android;

namespace vCloud.Android.Renderers
{
    class ScanQrCodePageRenderer : PageRenderer
    {
        Activity _activity;
        /// <summary>
        /// This request code is handed to PermissionUtil with the camera request, and it differs
        /// from the codes the other renderers use.
        /// </summary>
        private int _permissionsRequestCode = 381;
        public ScanQrCodePageRenderer(Context context) : base(context)
        {
            _activity = (Activity)context;
        }

        protected async override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Page> e)
        {
            base.OnElementChanged(e);
            var page = Element as ScanQrCodePage;
            if (page != null)
            {
                //打开摄像头控制权限
                if (!PermissionUtil.HasPermission(_activity, global::Android.Manifest.Permission.Camera))
                {
                    PermissionUtil.RequestPermissions(_activity, new[] { global::Android.Manifest.Permission.Camera }, _permissionsRequestCode);
                }
            }
        }

    }
}
