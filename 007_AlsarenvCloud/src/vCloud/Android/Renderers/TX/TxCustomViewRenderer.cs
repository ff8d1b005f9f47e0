/*
 * Shows video frames from a TxCustomView's VideoFrameDataChanged event in a CenterCrop ImageView.
 * A frame can arrive as a Bitmap, a ByteBuffer, a byte array, or raw Data; the last three are
 * copied into a cached bitmap that is sized to the most recent frame size. Every change to the
 * ImageView is posted with RunOnUiThread and skipped once _isDisposed is set. A frame wider than
 * 700 pixels, arriving while no view type has been chosen, switches the view to FitCenter, and
 * changes to the element's Width or Height are applied as layout parameters.
 */
using System;
using System.ComponentModel;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms.Platform.Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Java.Nio;
using Rect = Android.Graphics.Rect;
using vCloud.Android.Utilities;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Log;
using RectangleF = Android.Graphics.RectF;
using Point = Android.Graphics.Point;

namespace vCloud.Android.Renderers.TX
{
    
    public class TxCustomViewRenderer : ViewRenderer<TxCustomView, ImageView>
    {
        private Bitmap _bitmap;
        /// <summary>
        /// The constructor casts the context to Activity, so a context that is not an Activity
        /// makes construction throw.
        /// </summary>
        private readonly Activity _activity;
        private int _lastWidth;
        private int _lastHeight;
        /// <summary>
        /// Stays None until a frame wider than 700 arrives; it is reset to None on every element
        /// change and on view removal.
        /// </summary>
        private ViewType _viewType;
        private bool _isDisposed;
        public TxCustomViewRenderer(Context context) : base(context)
        {
            _isDisposed = false;
            _activity = (Activity)context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TxCustomView> e)
        {
            base.OnElementChanged(e);
            _viewType = ViewType.None;
            if (e.OldElement != null)
            {
                _viewType = ViewType.None;
                e.OldElement.VideoFrameDataChanged -= OnFrameDataChanged;
            }

            // The ImageView is built only when no control exists yet; later elements just
            // subscribe to frames.
            if (e.NewElement != null && Control == null)
            {
                var imageView = new ImageView(_activity.ApplicationContext);
                imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                imageView.CropToPadding = true;
                SetNativeControl(imageView);
                _isDisposed = false;
                Element.VideoFrameDataChanged += OnFrameDataChanged;
            }
            else if (e.NewElement != null)
            {
                _isDisposed = false;
                e.NewElement.VideoFrameDataChanged += OnFrameDataChanged;
            }
        }

        /// <summary>
        /// Marks the renderer as disposed and unsubscribes from Element, so UI posts still queued
        /// return without touching the control.
        /// </summary>
        public override void OnViewRemoved(global::Android.Views.View child)
        {
            _isDisposed = true;
            _viewType = ViewType.None;
            Element.VideoFrameDataChanged -= OnFrameDataChanged;
            base.OnViewRemoved(child);
        }
        private void OnFrameDataChanged(object sender, VideoFrameData e)
        {
            // A null frame clears the image.
            if (e == null)
            {
                SetBitmap(null);
                return;
            }

            // Example widths 640, 1280, 1280: the view type stays None, then becomes Terminal with
            // FitCenter, then becomes Camera; the scale type is not set back.
            if (_viewType == ViewType.None)
            {
                if (e.Width > 700)
                {
                    _viewType = ViewType.Terminal;
                    _activity.RunOnUiThread(() =>
                    {
                        if (_isDisposed)
                            return;
                        try
                        {
                            Control?.SetScaleType(ImageView.ScaleType.FitCenter);
                        }
                        catch (Exception exception)
                        {
                            Logger.WriteLineError(string.Format("OnFrameDataChanged error:{0}", exception));
                        }
                    });
                }
            }
            else
                _viewType = ViewType.Camera;

            // Chooses the render path from the runtime type of ImageData; any other type clears
            // the image.
            if (e.ImageData != null)
            {
                if (e.ImageData is Bitmap bitmap)
                {
                    SetBitmap(bitmap);
                }
                else if (e.ImageData is ByteBuffer buffer)
                {
                    RenderImage(buffer, e.Width, e.Height);
                }
                else if (e.ImageData is byte[] bytes)
                {
                    RenderImage(bytes, e.Width, e.Height);
                }
                else
                    SetBitmap(null);
            }
            else if (e.Data != null && e.Data.Length > 0)
            {
                RenderImage(e.Data, e.Width, e.Height);
            }
            else
                SetBitmap(null);
        }

        /// <summary>
        /// A new bitmap is created only when the size changes; the bytes are copied into it as
        /// ABGR, using the array's full length.
        /// </summary>
        private void RenderImage(byte[] bytes, int width, int height)
        {
            if (_lastWidth != width || _lastHeight != height)
            {
                _lastWidth = width;
                _lastHeight = height;
                _bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            }
            try
            {
                YuvHelper.ConvertABGRToBitmap(bytes, _bitmap, bytes.Length);
                if (_bitmap != null && !_bitmap.IsRecycled)
                {
                    SetBitmap(_bitmap);
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError(string.Format("RenderImage error:{0}", exception));
            }
        }

        private void RenderImage(ByteBuffer byteBuffer, int width, int height)
        {
            if (_lastWidth != width || _lastHeight != height)
            {
                _lastWidth = width;
                _lastHeight = height;
                _bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            }

            try
            {
                // The position is rewound because CopyPixelsFromBuffer reads from the buffer's
                // current position.
                byteBuffer.Position(0);
                _bitmap.CopyPixelsFromBuffer(byteBuffer);
                if (_bitmap != null && !_bitmap.IsRecycled)
                {
                    SetBitmap(_bitmap);
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError(string.Format("RenderImage error:{0}", exception));
            }
        }

        private enum ViewType
        {
            None,
            Camera,
            Terminal
        }
        
        /// <summary>
        /// Posts the bitmap to the ImageView on the UI thread; null clears the view, and the post
        /// does nothing once the renderer is disposed.
        /// </summary>
        private void SetBitmap(Bitmap bitmap)
        {
            _activity.RunOnUiThread(() =>
            {
                if (_isDisposed)
                    return;
                try
                {
                    Control?.SetImageBitmap(bitmap);
                }
                catch (Exception exception)
                {
                    Logger.WriteLineError(string.Format("SetBitmap error:{0}", exception));
                }
            });
        }
        
        /// <summary>
        /// Only Width or Height changes resize the native view; any exception, including one from
        /// the base handler, is logged and not rethrown.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                base.OnElementPropertyChanged(sender, e);
                if (e.PropertyName == "Width"
                    || e.PropertyName == "Height")
                {
                    UpdateView();
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError(string.Format("Update Video View Error:{0}", exception));
            }
        }
        private void UpdateView()
        {
            if (Control != null && !_isDisposed)
            {
                // Bounds are read now on the calling thread and used later inside the UI post.
                var bounds = Element.Bounds;
                _activity.RunOnUiThread(() =>
                {
                    if (_isDisposed)
                        return;
                    try
                    {
                        var control = Control;
                        if (control != null)
                            control.LayoutParameters = new global::Android.Views.ViewGroup.LayoutParams((int) bounds.Width, (int) bounds.Height);
                    }
                    catch (Exception exception)
                    {
                        Logger.WriteLineError(string.Format("Update Video View Error:{0}", exception));
                    }
                });
            }
        }

        /// <summary>
        /// Sets the flag after base disposal, so posts still queued on the UI thread skip the
        /// control.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            _isDisposed = true;
        }
    }
}
