/*
 * Shows the current frame of a played-back image sequence with a SkiaSharp canvas on top, where
 * measurement and comment shapes are drawn. The constructor takes shared managers from AppManager
 * and subscribes to their events, and OnBindingContextChanged attaches handlers to the bound
 * MeasureDisplayPageViewModel. Taps pause playback or show and hide the progress bar. Entering
 * measure or comment mode turns off tap handling and turns on canvas touch, which OnTouch passes
 * to the draw manager's current shape; the draw manager's Refresh event then repaints every shape
 * in OnPainting. On iOS the image rectangle is recomputed from the view's size in pixels, frames
 * are loaded straight from the display channel, and saving runs through OnSaveImage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImagesDisplayView : ContentView
    {
        private readonly IDrawManager _drawManager;
        private readonly IScreenStatusManager _screenStatusManager;
        private readonly IDisplayChannelManager _channelManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Set only in OnBindingContextChanged; most handlers read it without a null check, so they
        /// need a MeasureDisplayPageViewModel bound first.
        /// </summary>
        private MeasureDisplayPageViewModel _viewModel;
        /// <summary>
        /// Shared singleton, so the IsSaveing flag set here is visible to every other user of the
        /// same instance.
        /// </summary>
        private readonly DrawShapesHelper _drawShapesHelper;
        public ImagesDisplayView()
        {
            InitializeComponent();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            // Both manager subscriptions made here are removed in Dispose.
            _screenStatusManager.ScreenStatusChanged += OnScreenStatusChanged;

            _drawManager = AppManager.Instance.GetManager<IDrawManager>();
            _drawManager.Refresh += OnRefresh;

            if (Device.RuntimePlatform == Device.iOS)
            {
                //Fix bug, Save before OnSizeAllocated is earlier than OnPainting
                _drawManager.SaveImage += OnSaveImage;
            }


            _drawShapesHelper = DrawShapesHelper.Instance;


            _channelManager = AppManager.Instance.GetManager<IDisplayChannelManager>();

            // One recognizer instance goes into both this view and GestureContainer, so a tap on
            // either runs OnTapped; DisposeTapGestureRecognizerTappedEvent later detaches it from
            // both.
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;
            GestureRecognizers.Add(tapGestureRecognizer);

            GestureContainer.GestureRecognizers.Add(tapGestureRecognizer);

        }


        /// <summary>
        /// Saves the current frame at full pixel size. The draw rectangle is first set to the raw
        /// image's height and width, and the finally block restores the scaled on-screen rectangle
        /// afterwards.
        /// </summary>
        private void OnSaveImage(object sender, EventArgs e)
        {
            try
            {
                _drawShapesHelper.IsSaveing = true;
                var playIndex = _viewModel.PlayViewModel.PlayIndex;
                var examRecord = _viewModel.RecordViewModel.ExamRecord;
                var examRecordId = examRecord.Id;
                var examId = examRecord.ExamId;
                var image = AlsarenImage.FromBytes(_channelManager.CurrentDisplayChannel.GetImageData(playIndex));
                _drawManager.ReAssignImageRect(playIndex, image.Height, image.Width);
                if (_drawShapesHelper.SaveImageToLocal(image.ImageData, image.Width, image.Height, examId, examRecordId))
                {
                    _viewModel.SaveSuccess = true;
                }
            }
            finally
            {
                // Runs even if loading or saving throws, so shapes go back to on-screen
                // coordinates before IsSaveing is cleared.
                ReAssignImageRect();
                _drawShapesHelper.IsSaveing = false;
                // SaveSuccess is reset about 100 ms later on the main dispatcher, so it is only
                // briefly true after a successful save.
                Task.Run(async () =>
                {
                    await Task.Delay(100);
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        _viewModel.SaveSuccess = false; ;
                    });
                });
            }
        }
        private void OnRefresh(object sender, EventArgs e)
        {
            CanvasView.InvalidateSurface();
        }
        /// <summary>
        /// Cycles through three states, and only once an image is loaded. While playing, a tap
        /// pauses and shows the progress bar. When paused with the bar visible, a tap hides it.
        /// When paused with the bar hidden, a tap shows it again, unless comment or measure mode is
        /// on.
        /// </summary>
        private void OnTapped(object sender, EventArgs e)
        {
            if (!_viewModel.PlayViewModel.ImageLoaded)
                return;
            if (_viewModel.PlayViewModel.IsPlaying)
            {
                _viewModel.PlayViewModel.PauseCommand.Execute(null);
                _viewModel.FeaturesViewModel.IsShowProgress = true;
            }
            else if (_viewModel.FeaturesViewModel.IsShowProgress)
            {
                _viewModel.FeaturesViewModel.IsShowProgress = false;
            }
            else if (!_viewModel.FeaturesViewModel.IsInComment && !_viewModel.FeaturesViewModel.IsInMeasure)
            {
                PlayProgress?.SetProcessBarActive();
                _viewModel.FeaturesViewModel.IsShowProgress = true;
            }
        }
        /// <summary>
        /// Portrait gives the first column a fixed 40 and the second the remaining space, and the
        /// toolbar spans rows 0 to 3. Any other status swaps the columns and puts the toolbar in
        /// row 3 only.
        /// </summary>
        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            if (e == ScreenStatus.Portrait)
            {
                Column1.SetValue(ColumnDefinition.WidthProperty, 40);
                Column2.SetValue(ColumnDefinition.WidthProperty, GridLength.Star);

                // Canvas touch is enabled only in measure or comment mode, so the back button
                // shows in portrait only outside those modes.
                BackButton.IsVisible = !CanvasView.EnableTouchEvents;
                PlayProgress.SetFullScreenButtonState(false);
                ControllerToolbar.SetValue(Grid.RowProperty, 0);
                ControllerToolbar.SetValue(Grid.RowSpanProperty, 4);

            }
            else
            {
                Column1.SetValue(ColumnDefinition.WidthProperty, GridLength.Star);
                Column2.SetValue(ColumnDefinition.WidthProperty, 40);
                BackButton.IsVisible = false;
                PlayProgress.SetFullScreenButtonState(true);
                ControllerToolbar.SetValue(Grid.RowProperty, 3);
                ControllerToolbar.SetValue(Grid.RowSpanProperty, 1);
            }
        }
        /// <summary>
        /// Detaches from the previous view model before attaching to the new one, so a rebind does
        /// not leave handlers on the old model or subscribe twice. A context of another type leaves
        /// _viewModel pointing at the old model with its handlers removed.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel != null)
            {
                _viewModel.FeaturesViewModel.PropertyChanged -= OnFeaturesViewModelPropertyChanged;
                _viewModel.FeaturesViewModel.ImageCanDrawChecked -= OnImageCanDrawChecked;
                _viewModel.PlayViewModel.PropertyChanged -= OnPlayViewModelPropertyChanged;
                _viewModel.IsHiddenChanged -= OnIsHiddenChanged;
            }

            if (BindingContext is MeasureDisplayPageViewModel viewModel)
            {
                _viewModel = viewModel;
                _viewModel.FeaturesViewModel.PropertyChanged += OnFeaturesViewModelPropertyChanged;
                _viewModel.FeaturesViewModel.ImageCanDrawChecked += OnImageCanDrawChecked;
                _viewModel.PlayViewModel.PropertyChanged += OnPlayViewModelPropertyChanged;
                _viewModel.IsHiddenChanged += OnIsHiddenChanged;
            }
        }

        /// <summary>
        /// On iOS the SaveImage handler is kept attached only while the page is shown.
        /// </summary>
        private void OnIsHiddenChanged(object sender, bool isHidden)
        {
            if (isHidden)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    _drawManager.SaveImage -= OnSaveImage;
                }
            }
            else
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    _drawManager.SaveImage += OnSaveImage;
                }
            }
        }

        /// <summary>
        /// A PlayIndex of -1 is ignored. The rest runs on the main dispatcher because it updates UI
        /// elements; errors are logged and swallowed.
        /// </summary>
        private void OnPlayViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_viewModel.PlayViewModel.PlayIndex))
            {
                int playIndex = _viewModel.PlayViewModel.PlayIndex;
                if(playIndex == -1)
                    return;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    try
                    {
                        // Only iOS sets Image.Source here from the frame bytes; every platform
                        // moves the slider.
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            var image = AlsarenImage.FromBytes(_channelManager.CurrentDisplayChannel?.GetImageData(playIndex));
                            Image.Source = ImageResourceHelper.GetImageSource(image?.ImageData);
                        }
                        PlayProgress.UpdateSliderValue(playIndex);
                    }
                    catch (Exception exception)
                    {
                        Logger.WriteLineError($"Get Alsaren Image Error:{exception}");
                    }
                });

            }
            else if (e.PropertyName == nameof(_viewModel.PlayViewModel.ImageLoaded))
            {
                var imageLoaded = _viewModel.PlayViewModel.ImageLoaded;
                // Each change to true starts another repeating hide timer.
                if (imageLoaded)
                {
                    StartHideProgressTimer();
                }
            }

        }
        /// <summary>
        /// Gives the same iOS SaveImage attach and detach as OnIsHiddenChanged, but keyed on a
        /// change notification for IsHidden.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_viewModel.IsHidden))
            {
                var isHidden = _viewModel.IsHidden;
                if (isHidden)
                {
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        _drawManager.SaveImage -= OnSaveImage;
                    }
                }
                else
                {
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        _drawManager.SaveImage += OnSaveImage;
                    }
                }

            }
        }
        /// <summary>
        /// Answers the view model's draw check. iOS recomputes the rectangle first, so CanDraw
        /// reflects the current layout; other platforms ask the Image control.
        /// </summary>
        private void OnImageCanDrawChecked(object sender, DrawableEventArgs e)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                ReAssignImageRect();
                e.CanDrawable = _drawManager.CanDraw;
            }
            else
            {
                e.CanDrawable = Image.GetCanDrawStatus();
            }
        }
        /// <summary>
        /// Converts the Image control's size to pixels with the platform scale and passes height
        /// before width. For example, a 300 by 200 view at scale 3 gives height 600 and width 900.
        /// OnRefresh then raises Refresh, which invalidates the canvas. Nothing happens until an
        /// image is loaded, and exceptions are logged, not rethrown.
        /// </summary>
        private void ReAssignImageRect()
        {
            try
            {
                if (_viewModel.PlayViewModel.ImageLoaded)
                {
                    float scale = _platformManager.Scale;
                    _drawManager.ReAssignImageRect(Image.PlayIndex, (int)(Image.Height * scale), (int)(Image.Width * scale));
                    _drawManager.OnRefresh();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ImageDisplayView reassign image exception: {e}");
            }
        }

        /// <summary>
        /// Entering either mode removes all gesture recognizers from the container and gives
        /// touches to the canvas, so OnTouch receives them. Leaving restores the container's
        /// default gestures and adds a fresh tap recognizer to it. The view-level recognizer stays
        /// in place but no longer has OnTapped attached.
        /// </summary>
        private void OnFeaturesViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_viewModel.FeaturesViewModel.IsInMeasure) ||
                e.PropertyName == nameof(_viewModel.FeaturesViewModel.IsInComment))
            {
                if (_viewModel.FeaturesViewModel.IsInMeasure || _viewModel.FeaturesViewModel.IsInComment)
                {
                    DisposeTapGestureRecognizerTappedEvent();

                    GestureContainer.ClearGestureRecognizers();
                    BackButton.IsVisible = false;
                    CanvasView.EnableTouchEvents = true;
                    GestureContainer.UpdateTranslateXAndY();

                }
                else
                {
                    DisposeTapGestureRecognizerTappedEvent();

                    CanvasView.EnableTouchEvents = false;
                    BackButton.IsVisible = _screenStatusManager.CurrentScreenStatus == ScreenStatus.Portrait;
                    GestureContainer.AddInitGestureRecognizers();

                    TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += OnTapped;
                    GestureContainer.GestureRecognizers.Add(tapGestureRecognizer);
                }
            }

        }

        private void DisposeTapGestureRecognizerTappedEvent()
        {
            DisposeGestureRecognizersTapped(GestureContainer.GestureRecognizers);
            DisposeGestureRecognizersTapped(GestureRecognizers);
        }
        /// <summary>
        /// Only the Tapped handler is removed; the recognizers themselves remain in the collection.
        /// </summary>
        private void DisposeGestureRecognizersTapped(IList <IGestureRecognizer> gestureRecognizers)
        {
            var list = gestureRecognizers.Where(v => v is TapGestureRecognizer).ToList();

            foreach (var item in list)
            {
                if (item is TapGestureRecognizer tapGestureRecognizer)
                {
                    tapGestureRecognizer.Tapped -= OnTapped;
                }
            }
        }

        /// <summary>
        /// Fires every 6 seconds and always returns true, so it never stops by itself. While the
        /// progress bar is active it does nothing; otherwise it hides a visible bar.
        /// </summary>
        private void StartHideProgressTimer()
        {
            Device.StartTimer(TimeSpan.FromSeconds(6), () =>
            {
                if(PlayProgress.IsActive) return true;
                if (_viewModel.FeaturesViewModel.IsShowProgress)
                {
                    _viewModel.FeaturesViewModel.IsShowProgress = false;
                }

                return true;
            });
        }

        /// <summary>
        /// Hides the pressed back button and asks the screen manager to switch to full screen.
        /// </summary>
        private void OnBackClick(object sender, EventArgs e)
        {
            if (sender is Common.ImageButton imageButton)
            {
                imageButton.IsVisible = false;
            }
            _screenStatusManager.ChangeScreenStatus(ScreenStatus.FullScreen);
        }

        /// <summary>
        /// Clears the canvas and redraws every shape on each paint, in the order of the Shapes
        /// collection, so later shapes are drawn over earlier ones.
        /// </summary>
        private void OnPainting(object sender, SKPaintSurfaceEventArgs e)
        {
            var surface = e.Surface;
            var canvas = surface.Canvas;


            canvas.Clear();
            var shapes = _drawManager.Shapes;
            foreach (var shape in shapes)
            {
                _drawShapesHelper.DrawShapes(canvas, shape);
            }
        }


        /// <summary>
        /// A press starts the end-circle guide when the current drawing shape allows it, then
        /// anchors the touch point. A move moves the current shape, and a release ends it only if
        /// it is a drawing shape.
        /// </summary>
        private void OnTouch(object sender, SKTouchEventArgs e)
        {
            var px = e.Location.X;
            var py = e.Location.Y;

            switch (e.ActionType)
            {
                case SKTouchAction.Pressed:
                    if(_drawManager.CurrentShape is IDrawingShape drawingShape)
                    {
                        if (drawingShape.CanEndCrossGuiderStart())
                        {
                            drawingShape.StartEndCircleGuider(px, py);
                        }
                    }
                    _drawManager.CurrentShape?.AssignRelativeTouchPoint(px, py);
                    break;
                case SKTouchAction.Moved:
                    _drawManager.CurrentShape?.Move(px, py);
                    break;
                case SKTouchAction.Released:
                    if(_drawManager.CurrentShape is IDrawingShape drawingShapeRelease)
                    {
                        drawingShapeRelease.End();
                    }

                    break;

            }
            // Marking the event handled keeps the canvas receiving the Moved and Released events
            // of the same gesture; each event then repaints.
            e.Handled = true;
            ((SKCanvasView)sender).InvalidateSurface();
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Only iOS reacts to layout, and zero or negative sizes during layout are skipped.
            if (Device.RuntimePlatform == Device.iOS)
            {
                if (width > 0 && height > 0)
                {
                    ReAssignImageRect();
                }
            }
        }

        /// <summary>
        /// Reads _viewModel without a null check, so a view model must have been bound. The view
        /// model's IsHiddenChanged subscription is left attached, and the child controls are
        /// disposed as well.
        /// </summary>
        public void Dispose()
        {

            _screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
            _drawManager.Refresh -= OnRefresh;
            _drawManager.SaveImage -= OnSaveImage;
            _viewModel.FeaturesViewModel.PropertyChanged -= OnFeaturesViewModelPropertyChanged;
            _viewModel.FeaturesViewModel.ImageCanDrawChecked -= OnImageCanDrawChecked;
            _viewModel.PlayViewModel.PropertyChanged -= OnPlayViewModelPropertyChanged;

            PlayProgress.Dispose();
            ControllerToolbar.Dispose();
        }
    }
}
