/*
 * Styles a PrimaryButton with a rounded background built from its colors and BorderRadius, and
 * drives its clicks from raw touch events. The style follows IsEnabled at creation and on every
 * change. Enabled buttons use NormalBackground, and disabled buttons use a fixed color. A bordered
 * button keeps a white fill and shows the color as a 1-pixel outline and as its text color. Touch
 * handling calls PerformClick itself, filtered through ClickHelper.IsDoubleClick, on press when
 * the element is not Focusable and on release when it is.
 */
using System.ComponentModel;
using System.Threading;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace vCloud.Android.Renderers
{
    class PrimaryButtonRenderer : ButtonRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            var button = e.NewElement as PrimaryButton;

            if (button != null)
            {
                if (button.IsEnabled)
                {
                    SetNormalStyle();
                }
                else
                {
                    SetDisEnableStyle();
                }
                // The touch handler is removed again in Dispose.
                Control.Touch += ControlOnTouch;
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // An IsEnabled change restyles the button. A Focusable change is copied onto the
            // native control, and the touch handler reads the element's Focusable to pick its
            // click mode. Other properties are handled only by the base class.
            if (e.PropertyName == "IsEnabled" && Element.IsEnabled)
            {
                SetNormalStyle();
            }
            else if (e.PropertyName == "IsEnabled" && !Element.IsEnabled)
            {
                SetDisEnableStyle();
            }
            else
            {
                var button = Element as PrimaryButton;
                if (button != null)
                {
                    if (e.PropertyName == "Focusable")
                    {
                        Control.Focusable = button.Focusable;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (Control != null)
            {
                Control.Touch -= ControlOnTouch;
            }
            base.Dispose(disposing);
        }
        private readonly ClickHelper _clickHelper = new ClickHelper();
        /// <summary>
        /// Non-focusable buttons click on Down after a 100 ms sleep on the UI thread and sleep
        /// another 100 ms on Up. Focusable buttons click on Up. In both modes, a touch that
        /// ClickHelper reports as a double click is dropped without a click.
        /// </summary>
        private void ControlOnTouch(object sender, global::Android.Views.View.TouchEventArgs e)
        {
            var button = Element as PrimaryButton;
            if (button != null)
            {
                if (button.Focusable == false)
                {
                    if (e.Event.Action == global::Android.Views.MotionEventActions.Down)
                    {
                        if (_clickHelper.IsDoubleClick()) return;
                        Thread.Sleep(100);
                        Control.PerformClick();
                    }
                    else if (e.Event.Action == global::Android.Views.MotionEventActions.Up)
                    {
                        Thread.Sleep(100);
                    }
                }
                else
                {
                    if (e.Event.Action == global::Android.Views.MotionEventActions.Up)
                    {
                        if (_clickHelper.IsDoubleClick()) return;
                        Control.PerformClick();
                    }
                }

            }
        }

        private void SetPressedStyle()
        {
            var primaryButton = Element as PrimaryButton;
            if (primaryButton != null)
            {
                this.SetBackgroundColor(primaryButton.PressedBackground);
                SetNoPadding();
            }
        }

        private void SetNormalStyle()
        {
            var primaryButton = Element as PrimaryButton;
            if (primaryButton != null)
            {
                this.SetBackgroundColor(primaryButton.NormalBackground);
                SetNoPadding();
            }
        }

        private void SetDisEnableStyle()
        {
            var primaryButton = Element as PrimaryButton;
            if (primaryButton != null)
            {
                // Disabled buttons ignore the element's colors and always use this fixed color.
                this.SetBackgroundColor(Color.FromHex("#BABECE"));
                SetNoPadding();
            }
        }

        /// <summary>
        /// Each call builds a new GradientDrawable with the element's BorderRadius. Bordered
        /// buttons get a white fill with a 1-pixel stroke, and their text takes the color. Plain
        /// buttons are filled with the color and keep their text color.
        /// </summary>
        private void SetBackgroundColor(Color color)
        {
            var primaryButton = Element as PrimaryButton;
            if (primaryButton != null)
            {
                if (primaryButton.IsBorder)
                {
                    var shape = new global::Android.Graphics.Drawables.GradientDrawable();
                    shape.SetCornerRadius(primaryButton.BorderRadius);
                    shape.SetColor(Color.White.ToAndroid());
                    shape.SetStroke(1, color.ToAndroid());

                    Control?.SetBackground(shape);
                    (Control as global::Android.Widget.TextView)?.SetTextColor(color.ToAndroid());
                }
                else
                {
                    var shape = new global::Android.Graphics.Drawables.GradientDrawable();
                    shape.SetColor(color.ToAndroid());
                    shape.SetCornerRadius(primaryButton.BorderRadius);
                    Control?.SetBackground(shape);
                }
            }
        }

        private void SetNoPadding()
        {
            var primaryButton = Element as PrimaryButton;
            if (primaryButton != null)
            {
                // Padding and letter spacing are cleared only when NoPadding is set; otherwise the
                // native defaults stay.
                if (primaryButton.NoPadding)
                {
                    Control.SetPadding(0, 0, 0, 0);
                    // LetterSpacing exists on TextView only from API 21, so it is reset only
                    // there, while padding is cleared on all versions.
                    if ((int)global::Android.OS.Build.VERSION.SdkInt >= 21)
                    {
                        (Control as global::Android.Widget.TextView).LetterSpacing = 0;
                    }
                }
            }
        }
    }

}
