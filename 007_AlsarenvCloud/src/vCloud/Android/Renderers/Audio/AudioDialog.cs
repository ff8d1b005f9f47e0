/*
 * Wraps an Android dialog that gives recording feedback: an icon, a volume meter and a hint label.
 * Show builds a new dialog from the AudioDialog layout and caches its three views. UpdateVolume,
 * UpdateDialogStatus and Dismiss first check that a dialog exists and is showing, so calls before
 * Show or after Dismiss do nothing. Dismiss closes and drops the dialog, while Dispose drops it
 * without closing it.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using vCloud.Android.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Utilities;
using Log = Alsaren.IUS.Common.Log;

namespace vCloud.Android.Renderers.Audio
{
    internal class AudioDialog
    {
        //Constants
        const string Drawable = "drawable";

        //Member variables
        readonly Context _context;
        /// <summary>
        /// This is null until Show, and null again after Dismiss or Dispose. The cached views below
        /// belong to the latest dialog that Show built.
        /// </summary>
        Dialog _dialog;
        ImageView _dialogImageView;
        ImageView _volumeView;
        TextView _label;

        public AudioDialog(Context context)
        {
            _context = context;
        }

        public void Show()
        {
            // Each call creates a new dialog and replaces the field and the cached views. A dialog
            // that is still open is not closed here.
            _dialog = new Dialog(_context, Resource.Style.AlsarenDialogAudio);
            var layoutInflater = LayoutInflater.From(_context);
            var view = layoutInflater.Inflate(Resource.Layout.AudioDialog, null);
            _dialog.SetContentView(view);
            _dialogImageView = _dialog.FindViewById<ImageView>(Resource.Id.imageView);
            _volumeView = _dialog.FindViewById<ImageView>(Resource.Id.imgVolumeEnable);
            _label = _dialog.FindViewById<TextView>(Resource.Id.label);
            _label.Text = TranslateHelper.Translate("SlideUpToCancel");
            _dialog.Show();
        }

        public void UpdateVolume(int level)
        {
            if (!IsDialogShowing())
                return;

            // The drawable is looked up by name: "volume" plus the level, so level 3 selects
            // volume3. Android returns 0 when no such drawable exists.
            var imgResId = _context.Resources.GetIdentifier("volume" + level, Drawable, _context.PackageName);
            try
            {
                _volumeView.SetImageResource(imgResId);
            }
            catch (Exception e)
            {
                Log.Logger.WriteLineError($"Update volume view failed:{e}");
            }
        }

        public async Task UpdateDialogStatus(AudioDialogStatus status)
        {
            if (!IsDialogShowing())
            {
                return;
            }

            // TooShort and TooLong show a warning, wait 800 ms, then close the dialog, so the
            // returned task completes only after the dialog is gone. Normal and NotReadyToCancel
            // only change the views and leave the dialog open.
            switch (status)
            {
                case AudioDialogStatus.Normal:
                    UpdateDialogStatus(Resource.Drawable.AudioRecord, TranslateHelper.Translate("SlideUpToCancel"), Color.Transparent, true);
                    break;
                case AudioDialogStatus.TooShort:
                    UpdateDialogStatus(Resource.Drawable.AudioWarning, TranslateHelper.Translate("AudioTimeTooShort"), Color.Transparent);
                    await Task.Delay(TimeSpan.FromMilliseconds(800));
                    Dismiss();
                    break;
                case AudioDialogStatus.TooLong:
                    UpdateDialogStatus(Resource.Drawable.AudioWarning, TranslateHelper.Translate("AudioTimeTooLong"), Color.Transparent);
                    await Task.Delay(TimeSpan.FromMilliseconds(800));
                    Dismiss();
                    break;
                case AudioDialogStatus.NotReadyToCancel:
                    UpdateDialogStatus(Resource.Drawable.AudioCancel, TranslateHelper.Translate("ReleaseToCancel"), Color.DarkRed);
                    break;
            }
        }

        public void Dismiss()
        {
            if (!IsDialogShowing())
                return;

            _dialog.Dismiss();
            // Clearing the field makes later updates and a second Dismiss do nothing until Show
            // runs again.
            _dialog = null;
        }

        void UpdateDialogStatus(int imageSourceId, string description, Color backgroundColor, bool isVolumeVisible = false)
        {
            _dialogImageView.Visibility = ViewStates.Visible;
            // Only the Normal state passes true, so the volume meter shows while recording and is
            // hidden for the warnings and the cancel hint.
            _volumeView.Visibility = isVolumeVisible ? ViewStates.Visible : ViewStates.Gone;
            _label.Visibility = ViewStates.Visible;
            _dialogImageView.SetImageResource(imageSourceId);
            _label.Text = description;
            _label.SetBackgroundColor(backgroundColor);
            _label.Invalidate();
        }

        public void Dispose()
        {
            // Unlike Dismiss, this does not check IsShowing and does not call Dismiss first.
            if (_dialog != null)
            {
                _dialog.Dispose();
                _dialog = null;
            }
        }

        bool IsDialogShowing()
        {
            return _dialog != null && _dialog.IsShowing;
        }
    }
}
