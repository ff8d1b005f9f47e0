/*
 * Shows a small popup beside a long-pressed ListView row with a single Delete or Remove label, and
 * reports that row's item back to the owning ItemDeletedListView. Show records the long-press
 * arguments and anchors the popup. Tapping the label hides the popup, maps the stored position to
 * the managed item and calls OnDeleted with it.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using Android.Graphics.Drawables;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;

namespace vCloud.Android.Renderers
{
    class CustomPopupWindow : IDisposable
    {
        #region Constructor
        public CustomPopupWindow(Context context, ItemDeletedListView itemDeletedListView, global::Android.Widget.ListView listView)
        {
            _itemDeletedListView = itemDeletedListView;
            _listView = listView;

            _popView = LayoutInflater.From(context).Inflate(Resource.Layout.item_deleted_pop, null);
            _deleteView = (TextView)_popView.FindViewById(Resource.Id.text_delete);
            _deleteView.Click += OnDelete;
            // Terminal lists label the action Remove and others Delete, each passed through the
            // translation helper.
            if (itemDeletedListView.IsTerminal)
            {
                _deleteView.Text = TranslateHelper.Translate("Remove");
            }
            else
            {
                _deleteView.Text = TranslateHelper.Translate("Delete");
            }
            SetTextSize();
            _popupWindow = new PopupWindow(_popView, ViewGroup.LayoutParams.WrapContent,
                ViewGroup.LayoutParams.WrapContent, true)
            {
                OutsideTouchable = true,
                Focusable = true
            };
            // PopupWindow needs a background drawable for outside touches to dismiss it on older
            // Android versions.
            _popupWindow.SetBackgroundDrawable(new BitmapDrawable());
        }

        #endregion

        #region Define
        private readonly ItemDeletedListView _itemDeletedListView;
        private readonly global::Android.Widget.ListView _listView;
        private readonly PopupWindow _popupWindow;
        private readonly TextView _deleteView;
        /// <summary>
        /// Holds the long-press that opened the popup; OnDelete reads its Position.
        /// </summary>
        private AdapterView.ItemLongClickEventArgs _eventArgs;
        private readonly View _popView;
        #endregion

        #region Handle event
        private void OnDelete(object sender, EventArgs e)
        {
            if ((_popupWindow != null) && _popupWindow.IsShowing && (_eventArgs != null))
            {
                Hide();
                _itemDeletedListView.OnDeleted(GetSelectedItem(_eventArgs.Position));
            }
        }
        #endregion

        #region Show or Hide
        public void Show(AdapterView.ItemLongClickEventArgs eventArgs)
        {
            // While the popup is visible, further long-presses are ignored, so the stored position
            // stays the one shown.
            if ((_popupWindow != null) && (!_popupWindow.IsShowing))
            {
                _eventArgs = eventArgs;
                View view = eventArgs.View;
                // The popup sits two thirds across the row and is pulled up most of its height.
                // For example, a 300×120 row gives x 200 and y −720/7 = −102.
                var offsetX = view.Width * 2 / 3;
                var offsetY = -view.Height * 6 / 7;
                _popupWindow.ShowAsDropDown(view, offsetX, offsetY);
            }
        }

        public void Hide()
        {
            if ((_popupWindow != null) && _popupWindow.IsShowing)
                _popupWindow.Dismiss();
        }
        #endregion

        #region Private method

        private void SetTextSize()
        {
            // Scales a base text size of 10 by screen width relative to 640, so a 1080-wide screen
            // yields 16.875.
            float scaleCoefficient = Alsaren.vCloud.Mobile.App.ScreenWidth / 640f;
            var textSize = scaleCoefficient * 10;
            _deleteView.TextSize = textSize;
        }

        private object GetSelectedItem(int position)
        {
            Java.Lang.Object javaObject = _listView.GetItemAtPosition(position);
            try
            {
                // GetItemAtPosition returns a Java wrapper whose Instance property, when present,
                // carries the managed item. A null wrapper or a failed read is caught and logged,
                // and the method returns null.
                return javaObject.GetType().GetProperty("Instance")?.GetValue(javaObject, null);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Convert java object to c# instance failed, ex:{ex}.");
            }

            return null;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            _deleteView.Click -= OnDelete;
        }
        #endregion

    }
}
