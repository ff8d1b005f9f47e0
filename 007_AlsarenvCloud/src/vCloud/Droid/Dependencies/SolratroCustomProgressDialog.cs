/*
 * Progress dialog whose content is replaced by a custom layout: a shaped container holding a
 * preloader image that spins continuously around its center. Android calls OnCreate during the
 * first Show, which inflates the layout and builds the rotation, and the overridden Show starts
 * the animation only after base.Show so it exists.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views.Animations;
using Android.Widget;

namespace vCloud.Droid.Dependencies
{
    public class SolratroCustomProgressDialog : ProgressDialog
    {

        private ImageView _preloaderImage;
        private RotateAnimation _animation;
        private LinearLayout _shapeLayout;

        public SolratroCustomProgressDialog(Context context) : base(context)
        {

        }

        public SolratroCustomProgressDialog(Context context, int theme) : base(context, theme)
        {

        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.dialog_solratro_progress);

            SetInverseBackgroundForced(true);
            _shapeLayout = FindViewById<LinearLayout>(Resource.Id.shape_layout);
            _shapeLayout.SetBackgroundResource(Resource.Drawable.shape_layout);

            // Full 0–360° turn pivoting at 0.5 of the image's own width and height, which is its
            // center.
            _animation = new RotateAnimation(0.0f, 360.0f,
                Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f);

            _animation.Interpolator = new LinearInterpolator();
            // RepeatCount -1 repeats forever; with the linear interpolator each turn takes 1500 ms
            // at constant speed.
            _animation.RepeatCount = -1;
            _animation.Duration = 1500;

            _preloaderImage = FindViewById<ImageView>(Resource.Id.preloader_image);
            _preloaderImage.SetBackgroundResource(Resource.Drawable.preloader_shape);
            _preloaderImage.Animation = _animation;
        }

        public override void Show()
        {
            base.Show();
            // Must follow base.Show(): OnCreate runs inside the first Show, and before it
            // _animation is null.
            _animation.Start();
        }
    }
}
