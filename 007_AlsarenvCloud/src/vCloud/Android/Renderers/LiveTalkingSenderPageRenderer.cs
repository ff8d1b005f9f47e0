/*
 * Asks for camera and microphone access when the live talking sender page is rendered, checking
 * through PermissionUtil each time the element changes to that page.
 */
using Android.App;
using Android.Content;
using vCloud.Android.Utilities;
using Alsaren.vCloud.Mobile.View.Pages.Chat;
using Xamarin.Forms.Platform.Android;

namespace vCloud.Android.Renderers
{
    class LiveTalkingSenderPageRenderer : PageRenderer
    {
        Activity _activity;
        private int _permissionsRequestCode_Camera = 381076;
        public LiveTalkingSenderPageRenderer(Context context) : base(context)
        {
            _activity = (Activity)context;
        }

        protected async override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Page> e)
        {
            base.OnElementChanged(e);
            var page = Element as LiveTalkingSenderPage;
            if (page != null)
            {
                //打开摄像头控制权限
                if (!PermissionUtil.HasPermission(_activity, global::Android.Manifest.Permission.Camera))
                {
                    // Only the camera permission is checked. When it is missing, camera and audio
                    // are requested together, so once the camera is granted, audio is never
                    // requested on its own.
                    PermissionUtil.RequestPermissions(_activity, new[] { global::Android.Manifest.Permission.Camera, global::Android.Manifest.Permission.RecordAudio }, _permissionsRequestCode_Camera);
                }
            }
        }
        
    }
}
