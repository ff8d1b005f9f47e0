/*
 * Styles ChatTabButton tabs by replacing the native button background with a bordered shape whose
 * fill and text color follow the element's selected state. The drawable is built when the renderer
 * gets its first element and rebuilt each time the IsSelected property changes.
 */
using System.ComponentModel;
using Android.Graphics.Drawables;
using Alsaren.vCloud.Mobile.View.Controls.Chat;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace vCloud.Android.Renderers
{
    public class ChatTabButtonRenderer: ButtonRenderer
    {
        /// <summary>
        /// Captured from the first new element; it stays null if that element is not a
        /// ChatTabButton, which turns SetTabButtonColor into a no-op.
        /// </summary>
        private ChatTabButton _chatTabButton;
        private const int ButtonStrokeWidth = 1;

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                if (_chatTabButton == null)
                {
                    _chatTabButton = e.NewElement as ChatTabButton;
                    Control.SetPadding(0,0,0,0);
                    SetTabButtonColor();
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Matched by string against the property name; other property changes keep the current
            // drawable.
            if (e.PropertyName == "IsSelected")
            {
                SetTabButtonColor();
            }
        }

        private void SetTabButtonColor()
        {
            if(_chatTabButton == null)
                return;
            // A fresh drawable is built on each call, with the 1-pixel stroke in ButtonStrokeColor
            // and a fill chosen by IsSelected below.
            GradientDrawable buttonBorderShape = new GradientDrawable();
            buttonBorderShape.SetStroke(ButtonStrokeWidth, _chatTabButton.ButtonStrokeColor.ToAndroid());
            if (_chatTabButton.IsSelected)
            {
                buttonBorderShape.SetColor((int)_chatTabButton.SelectedBackgroundColor.ToAndroid());
                Control.SetTextColor(_chatTabButton.SelectedTextColor.ToAndroid());
            }
            else
            {
                buttonBorderShape.SetColor((int)_chatTabButton.UnSelectedBackgroundColor.ToAndroid());
                Control.SetTextColor(_chatTabButton.UnSelectedTextColor.ToAndroid());
            }
            Control.SetBackground(buttonBorderShape);
        }
    }
}
