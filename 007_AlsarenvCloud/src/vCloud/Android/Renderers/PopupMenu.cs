/*
 * Shows a small popup anchored to a view that holds one tappable text and reports taps through
 * ConfirmEvent. Show chooses the text. By default it is the translated confirm string from the
 * constructor, and a tap sends true. With showOtherText it is a translated alternative, and a tap
 * sends false. The flag is reset on every Show, so the value delivered matches the mode shown
 * last. A tap dismisses the popup before the event is raised.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Views;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Mobile;

namespace vCloud.Android.Renderers
{
    class PopupMenu : IDisposable
    {
        private readonly PopupWindow _popupWindow;
        private readonly TextView _deleteView;
        private bool _flag;
        private readonly string _confirmStr;
        public event EventHandler<bool> ConfirmEvent;

        public PopupMenu(Context context, string confirm)
        {
            _confirmStr = confirm;
            var contentView = LayoutInflater.From(context).Inflate(Resource.Layout.PopupMenu, null);
            _deleteView = (TextView)contentView.FindViewById(Resource.Id.tvDelete);
            _deleteView.Text = TranslateHelper.Translate(confirm);
            SetTextSize();
            _deleteView.Click += OnDelete;
            // -2 is Android's wrap-content size for both width and height; the final true makes
            // the window focusable.
            _popupWindow = new PopupWindow(contentView, -2, -2, true)
            {
                OutsideTouchable = true,
                Focusable = true
            };
            _popupWindow.SetBackgroundDrawable(new BitmapDrawable());
        }

        private void OnDelete(object sender, EventArgs e)
        {
            if (_popupWindow != null && _popupWindow.IsShowing)
            {
                Hide();
                // Hide runs before the event, so handlers see the popup already closed.
                ConfirmEvent?.Invoke(this, _flag);
            }

        }

        public void Show(View view, bool showOtherText = false, string otherText = "")
        {
            _flag = true;
            if (showOtherText)
            {
                _deleteView.Text = TranslateHelper.Translate(otherText);
                _flag = false;
            }
            else
            {
                _deleteView.Text = TranslateHelper.Translate(_confirmStr);
            }


            if (_popupWindow != null && !_popupWindow.IsShowing)
            {
                // The popup is placed two thirds of the way across the anchor and moved up by a
                // third of its height; for example, a 300×90 anchor gives offsets 200 and -30.
                int xOffset = view.Width * 2 / 3;
                int yOffset = -view.Height / 3;
                _popupWindow.ShowAsDropDown(view, xOffset, yOffset);
            }

        }

        public void Hide()
        {
            if (_popupWindow != null && _popupWindow.IsShowing)
                _popupWindow.Dismiss();
        }

        private void SetTextSize()
        {
            // The font size scales with screen width against a base width of 640, giving 10 at
            // that width; for example, a width of 1080 gives 16.875.
            var factor = App.ScreenWidth / 640f;
            var fontSize = factor * 10;
            _deleteView.TextSize = fontSize;
        }

        public void Dispose()
        {
            // Only the click handler is detached; the window is not dismissed here.
            _deleteView.Click -= OnDelete;
        }
    }
}
