/*
 * Shows one frame of the current display channel in a native Android ImageView for a StreamImage
 * element, and saves that frame with its drawn shapes when the draw manager raises SaveImage.
 * OnElementChanged hooks the element's CanDrawChecked, the view model's PlayViewModel.Initialized
 * and IsHiddenChanged, and the draw manager's SaveImage, and creates the ImageView once. A
 * PlayIndex property change, or initialization of a channel that holds exactly one image, decodes
 * that image's bytes into a Bitmap and shows it on the main thread. Size changes and can-draw
 * checks pass the view's pixel rectangle for the current index to the draw manager, and the hidden
 * state adds or removes the SaveImage handler.
 */
using System;
using Alsaren.vCloud.Mobile.View.Controls;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure;
using Alsaren.vCloud.Common.Vid2;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Java.Lang;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms.Platform.Android;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Alsaren.IUS.Common.Log;
using System.Timers;

namespace vCloud.Android.Renderers.Measures
{
    /// <summary>
    /// Maps a Xamarin.Forms Aspect to an Android ScaleType, keeping each resolved value in a static
    /// field after its first use.
    /// </summary>
    internal static class ImageExtensions
    {
        static ImageView.ScaleType _sFill;
        static ImageView.ScaleType _sAspectFill;
        static ImageView.ScaleType _sAspectFit;

        /// <summary>
        /// Fill gives FitXy (stretch), AspectFill gives CenterCrop, and every other value,
        /// AspectFit included, gives FitCenter.
        /// </summary>
        public static ImageView.ScaleType ToScaleType(this Aspect aspect)
        {
            switch (aspect)
            {
                case Aspect.Fill:
                    return _sFill ?? (_sFill = ImageView.ScaleType.FitXy);
                case Aspect.AspectFill:
                    return _sAspectFill ?? (_sAspectFill = ImageView.ScaleType.CenterCrop);
                default:
                    return _sAspectFit ?? (_sAspectFit = ImageView.ScaleType.FitCenter);
            }
        }
    }

    internal class StreamImageRenderer : ViewRenderer<StreamImage, ImageView>
    {
        /// <summary>
        /// Set by Dispose; UpdateBitmap checks it, so a decode that finishes after disposal leaves
        /// the control alone.
        /// </summary>
        private bool _isDisposed = false;
        private IDrawManager _drawManager;
        private IDisplayChannelManager _channelManager;
        private StreamImage _streamImage;
        private MeasureDisplayPageViewModel _viewModel;



        public StreamImageRenderer(Context context)
            : base(context)
        {
        }



        protected override void OnElementChanged(ElementChangedEventArgs<StreamImage> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null)
            {
                // The _streamImage handler is removed only inside this check, because _drawManager
                // and _streamImage are first set together in the NewElement branch below.
                if (_drawManager != null)
                {
                    _drawManager.SaveImage -= OnSaveImage;
                    _streamImage.CanDrawChecked -= OnImageCanDrawChecked;
                }
                if (_viewModel != null)
                    _viewModel.IsHiddenChanged -= OnIsHiddenChanged;

            }
            if (e.NewElement != null)
            {

                _streamImage = e.NewElement;
                _streamImage.CanDrawChecked += OnImageCanDrawChecked;
                // The previous view model's handlers are removed before rebinding, so one view
                // model never ends up with two copies of these handlers.
                if (_viewModel != null)
                {
                    _viewModel.PlayViewModel.Initialized -= OnPlayViewModelInitialized;
                    _viewModel.IsHiddenChanged -= OnIsHiddenChanged;
                }

                // The view model is read from the element's BindingContext at this moment; if it
                // is not a MeasureDisplayPageViewModel it is null and its events stay unhooked.
                _viewModel = _streamImage.BindingContext as MeasureDisplayPageViewModel;
                
                if (_viewModel != null)
                {
                    _viewModel.PlayViewModel.Initialized += OnPlayViewModelInitialized;
                    _viewModel.IsHiddenChanged += OnIsHiddenChanged;
                }
                // Both managers are looked up from the AppManager singleton again each time a new
                // element is attached.
                _drawManager = AppManager.Instance.GetManager<IDrawManager>();
                _channelManager = AppManager.Instance.GetManager<IDisplayChannelManager>();
                _drawManager.SaveImage += OnSaveImage;
                // The ImageView is created only once and is reused when the element changes.
                if (Control == null)
                {
                    var android = new ImageView(Context);

                    SetNativeControl(android);
                }
            }
        }
        


        /// <summary>
        /// True means hidden, so this view stops answering SaveImage; false subscribes it again.
        /// </summary>
        private void OnIsHiddenChanged(object sender, bool e)
        {
            if (e)
            {
                _drawManager.SaveImage -= OnSaveImage;
            }
            else
            {
                _drawManager.SaveImage += OnSaveImage;
            }
        }

        /// <summary>
        /// Loads the image at the current PlayIndex only when the channel holds exactly one image;
        /// for other counts the image is loaded when the PlayIndex property changes.
        /// </summary>
        private void OnPlayViewModelInitialized(object sender, EventArgs e)
        {
            if (_channelManager != null)
            {
                IDisplayChannel channel = _channelManager.CurrentDisplayChannel;
                if (channel != null && channel.ImageCount == 1)
                {
                    PlayIndexChanged();
                }
            }
        }

        /// <summary>
        /// Sets IsSaveing, reads the record ids, fetches the raw image at the current play index,
        /// sizes the draw manager's rectangle to the image's pixels, and saves it locally; on
        /// success SaveSuccess is set.
        /// </summary>
        private void OnSaveImage(object sender, System.EventArgs e)
        {
                DrawShapesHelper drawShapesHelper = DrawShapesHelper.Instance;
                try
                {
                    drawShapesHelper.IsSaveing = true;

                    var record = _viewModel.RecordViewModel.ExamRecord;
                    string localRecordId = record.Id;
                    string examNo = record.ExamId;

                    int index = _viewModel.PlayViewModel.PlayIndex;
                    var imageData = _channelManager.CurrentDisplayChannel.GetImageData(index);
                    AlsarenImage alsarenImage = AlsarenImage.FromBytes(imageData);


                    // The arguments go in index, height, width order, as in ReassignImageRect,
                    // here with the image's pixel size rather than the view's size.
                    _drawManager.ReAssignImageRect(index, alsarenImage.Height, alsarenImage.Width);
                    if (drawShapesHelper.SaveImageToLocal(alsarenImage.ImageData, alsarenImage.Width, alsarenImage.Height, examNo, localRecordId))
                    {
                        Logger.WriteLineInfo("Save Image to local success");
                        _viewModel.SaveSuccess = true;
                    }

                }
                catch (System.Exception exc)
                {
                    // The exception is logged and not rethrown; the finally block still runs.
                    Logger.WriteLineError("Save Image Exception  " + exc.ToString());
                }
                finally
                {
                    // Puts the rectangle back to the view's on-screen size after the pixel-size
                    // assignment above, and clears the saving flag.
                    ReassignImageRect();
                    drawShapesHelper.IsSaveing = false;
                    // Captured in a local so the delayed reset still reaches this view model even
                    // if Dispose sets _viewModel to null in the meantime.
                    var viewModel = _viewModel;
                    // SaveSuccess stays true for about 100 ms and is then set back to false on the
                    // main thread, so it works as a short pulse.
                    System.Threading.Tasks.Task.Run(async () =>
                    {
                        await System.Threading.Tasks.Task.Delay(100);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (viewModel != null)
                                viewModel.SaveSuccess = false;
                            Logger.WriteLineInfo("Save Image Success state to false");
                        });
                    });
                }
        }

        /// <summary>
        /// Updates the image rectangle first, then tells the element whether drawing is allowed by
        /// copying the draw manager's CanDraw.
        /// </summary>
        private void OnImageCanDrawChecked(object sender, DrawableEventArgs e)
        {
            ReassignImageRect();
            e.CanDrawable = _drawManager.CanDraw;
        }

        /// <summary>
        /// Acts only when an image is showing; it passes the element's PlayIndex and the view's
        /// pixel height and width, then asks the draw manager to redraw.
        /// </summary>
        private void ReassignImageRect()
        {
            if (Control.Drawable != null)
            {
                _drawManager.ReAssignImageRect(Element.PlayIndex, this.Height, this.Width);
                _drawManager.OnRefresh();
            }
        }

        /// <summary>
        /// Skips the first layout (oldw is 0) and changes in height only; for example, a width
        /// change from 0 to 1080 is ignored, while 1080 to 1920 updates the rectangle.
        /// </summary>
        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            if (oldw != w && oldw != 0)
            {
                ReassignImageRect();
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Image.AspectProperty.PropertyName)
            {
                UpdateAspect();
            }
            else if (e.PropertyName == "PlayIndex")
            {
                PlayIndexChanged();
            }
           else if (e.PropertyName == "IsHidden")
            {
                // Uses the same add-or-remove rule as OnIsHiddenChanged, driven here by the
                // element's own IsHidden property.
                if (this.Element != null)
                {
                    bool isHidden = this.Element.IsHidden;
                    if (isHidden)
                    {
                        _drawManager.SaveImage -= OnSaveImage;
                    }
                    else
                    {
                        _drawManager.SaveImage += OnSaveImage;
                    }
                }
               
            }
        }


        private void UpdateAspect()
        {
            Control.SetScaleType(Element.Aspect.ToScaleType());
        }

        /// <summary>
        /// Runs as async void and catches its own exceptions; a negative PlayIndex means there is
        /// nothing to show. UpdateBitmap throws unless it is on the main looper, so the code after
        /// the await must run on the UI thread.
        /// </summary>
        private async void PlayIndexChanged()
        {
            if (Element != null && Element.PlayIndex >= 0)
            {
                try
                {
                    IDisplayChannel channel = _channelManager.CurrentDisplayChannel;
                    if (channel != null)
                    {

                        AlsarenImage image = AlsarenImage.FromBytes(channel.GetImageData(Element.PlayIndex));
                        // FromBytes can return null, and then no decode is attempted.
                        if (image != null)
                        {
                            Bitmap bitmap = await BitmapFactory.DecodeByteArrayAsync(image.ImageData, 0, image.ImageData.Length);
                            UpdateBitmap(bitmap);
                        }
                    }
                }
                catch (System.Exception exc)
                {
                }
            }
        }


        /// <summary>
        /// Shows the bitmap, redraws the shapes, then disposes the managed Bitmap wrapper;
        /// NativeSizeChanged is called even when the bitmap is null, so the element measures itself
        /// again.
        /// </summary>
        private void UpdateBitmap(Bitmap bit)
        {
            if (!(global::Android.OS.Looper.MainLooper == global::Android.OS.Looper.MyLooper()))
                throw new System.InvalidOperationException("Image Bitmap must not be updated from background thread");

            if (!_isDisposed)
            {
                if (bit != null)
                {
                    Control.SetImageBitmap(bit);
                    _drawManager.OnRefresh();
                    bit.Dispose();
                }
                Element.NativeSizeChanged();
            }
        }



        /// <summary>
        /// The flag makes any later call return at once; the first call removes this renderer's
        /// handlers from the element, the view model and the draw manager before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_isDisposed) return;
            _isDisposed = true;

            if (_viewModel != null)
                _viewModel.IsHiddenChanged -= OnIsHiddenChanged;
            _streamImage.CanDrawChecked -= OnImageCanDrawChecked;
            _drawManager.SaveImage -= OnSaveImage;
            if (_viewModel != null)
            {
                _viewModel.PlayViewModel.Initialized -= OnPlayViewModelInitialized;
               
                _viewModel = null;
            }
            base.Dispose(disposing);
        }
    }
}
