/*
 * Lets the user zoom and pan a single Content view inside this container by double tap, one-finger
 * pan and pinch. Pinch keeps the scale between 1 and 3, and pan and pinch clamp the translation so
 * the content's edges never pull inside the container. Every gesture writes Content.Scale and
 * TranslationX/Y, then copies them into the shared IDrawManager as offsets relative to the content
 * size, plus the scale. _x and _y hold the translation committed when a gesture ends, and running
 * pans add to them. Dispose must be called to drop the screen status subscription.
 */
using System;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Xamarin.Forms;
using Math = System.Math;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    internal class ImageGestureContainer : ContentView, IDisposable
    {
        /// <summary>
        /// Translation committed by the last finished gesture or zoom reset; pan Running adds
        /// TotalX/TotalY to these, so they change only on completion, double tap or SetZoom(false).
        /// </summary>
        private double _x, _y;
        /// <summary>
        /// Live zoom factor; pinch clamps it to [1, 3] and SetZoom(false) resets it to 1.
        /// </summary>
        private double _currentScale = 1;
        /// <summary>
        /// Content.Scale captured at pinch start, used to weight each pinch delta.
        /// </summary>
        private double _startScale = 1;
        /// <summary>
        /// Gates panning and decides whether a double tap zooms in or out.
        /// </summary>
        private bool _zoomed = false; // Track zoom state
        private bool _panStarted = false;
        private readonly IDrawManager _drawManager;
        private readonly IScreenStatusManager _screenStatusManager;

        public ImageGestureContainer()
        {
            AddInitGestureRecognizers();
            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            // This subscription holds a reference to the control until Dispose unhooks it.
            _screenStatusManager.ScreenStatusChanged += OnScreenStatusChanged;
            _drawManager = AppManager.Instance.GetManager<IDrawManager>();
        }

        /// <summary>
        /// Adds a one-finger pan, a double-tap and a pinch recognizer, each only if no recognizer
        /// of that type exists, so calling it again after ClearGestureRecognizers restores the
        /// handlers without duplicates.
        /// </summary>
        public void AddInitGestureRecognizers()
        {
            //Add pan gesture recognizer
            var panRecognizer = GestureRecognizers.FirstOrDefault(v => v is PanGestureRecognizer);
            if (panRecognizer == null)
            {
                var gesture = new PanGestureRecognizer
                {
                    TouchPoints = 1,
                };
                gesture.PanUpdated += OnPanUpdated;
                GestureRecognizers.Add(gesture);
            }

            //Add tap gesture recognizer
            var tapRecognizer = GestureRecognizers.FirstOrDefault(v => v is TapGestureRecognizer);
            if (tapRecognizer == null)
            {
                var gesture = new TapGestureRecognizer { NumberOfTapsRequired = 2 };
                gesture.Tapped += OnTapped;
                GestureRecognizers.Add(gesture);
            }

            //Add pinch gesture recognizer
            var pinchRecognizer = GestureRecognizers.FirstOrDefault(v => v is PinchGestureRecognizer);
            if (pinchRecognizer == null)
            {
                var gesture = new PinchGestureRecognizer();
                gesture.PinchUpdated += OnPinchUpdated;
                GestureRecognizers.Add(gesture);
            }
        }

        /// <summary>
        /// Unhooks this control's handlers from the first recognizer of each type, then empties the
        /// collection.
        /// </summary>
        public void ClearGestureRecognizers()
        {
            //Remove pan gesture recognizer
            var panRecognizer = GestureRecognizers.FirstOrDefault(v => v is PanGestureRecognizer);
            if (panRecognizer is PanGestureRecognizer panGestureRecognizer)
            {
                panGestureRecognizer.PanUpdated -= OnPanUpdated;
            }

            //Remove tap gesture recognizer
            var tapRecognizer = GestureRecognizers.FirstOrDefault(v => v is TapGestureRecognizer);
            if (tapRecognizer is TapGestureRecognizer tapGestureRecognizer)
            {
                tapGestureRecognizer.Tapped -= OnTapped;
            }

            //Remove pinch gesture recognizer
            var pinchRecognizer = GestureRecognizers.FirstOrDefault(v => v is PinchGestureRecognizer);
            if (pinchRecognizer is PinchGestureRecognizer pinchGestureRecognizer)
            {
                pinchGestureRecognizer.PinchUpdated -= OnPinchUpdated;
            }
            GestureRecognizers.Clear();
        }

        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            // Recenters the anchor (iOS only) without touching scale or translation.
            UpdateAchorValue(0.5, 0.5);
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (e.Status == GestureStatus.Started)
            {
                _startScale = Content.Scale;
                // A top-left anchor lets the formulas below treat TranslationX/Y as the offset of
                // the content's top-left corner.
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }
            if (e.Status == GestureStatus.Running)
            {
                // Calculate the scale factor to be applied.
                _currentScale += (e.Scale - 1) * _startScale;
                _currentScale = Math.Max(1, _currentScale);
                _currentScale = Math.Min(3, _currentScale);

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the X pixel coordinate.
                double renderedX = Content.X + _x;
                // ScaleOrigin is relative to the container; removing the content's rendered offset
                // and rescaling by container/content size expresses the pinch point as a fraction
                // of the content.
                double deltaX = renderedX / Width;
                double deltaWidth = Width / (Content.Width * _startScale);
                double originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                double renderedY = Content.Y + _y;
                double deltaY = renderedY / Height;
                double deltaHeight = Height / (Content.Height * _startScale);
                double originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                // Shifts translation so the pinch point stays under the fingers: originX 0.5,
                // width 100, scale 1 to 1.5 from _x 0 gives targetX -25.
                double targetX = _x - (originX * Content.Width) * (_currentScale - _startScale);
                double targetY = _y - (originY * Content.Height) * (_currentScale - _startScale);

                // Bounds are [-(width × (scale − 1)), 0]; at width 100 and scale 2 that is [-100,
                // 0].
                Content.TranslationX = targetX.Clamp(-Content.Width * (_currentScale - 1), 0);
                Content.TranslationY = targetY.Clamp(-Content.Height * (_currentScale - 1), 0);
                Content.Scale = _currentScale;

                // Compared with a tolerance because scale is floating point; returning to 1 resets
                // translation and state through SetZoom(false).
                if (Math.Abs(Content.Scale - 1) < 0.0001)
                                    {
                                        SetZoom(false);
                                    }
                                    else if (Content.Scale > 1)
                                    {
                                        SetZoom(true);
                                    }
                                    UpdateTranslateXAndY();
            }
            if (e.Status == GestureStatus.Completed || e.Status == GestureStatus.Canceled)
            {
                // Commits the pinch result; during Running _x/_y stay at their pre-pinch values,
                // so the target formula works from the translation at pinch start.
                _currentScale = Content.Scale;
                _x = Content.TranslationX;
                _y = Content.TranslationY;
                UpdateTranslateXAndY();
                RefreshDrawPaint();
            }
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // Zoom in uses scale 2 and a translation of minus half the size, which shows the
            // middle of the content: width 100 maps the view to original x 25..75.
            if (!_zoomed) // Zoom in
            {
                Content.AnchorX = 0;
                Content.AnchorY = 0;
                _currentScale = 2;
                Content.Scale = _currentScale;
                Content.TranslationX = -(Content.Width) / 2;
                Content.TranslationY = -(Content.Height) / 2;
                _x = Content.TranslationX;
                _y = Content.TranslationY;
                SetZoom(true);
                UpdateAchorValue(0.5, 0.5);
            }
            else // Zoom out
            {
                UpdateAchorValue(0.5, 0.5);
                SetZoom(false);
            }
            RefreshDrawPaint();
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // Pan is ignored at scale 1, so unzoomed content cannot move.
            if (_zoomed)
            {
                switch (e.StatusType)
                {
                    case GestureStatus.Started:
                        _panStarted = true;
                        break;
                    case GestureStatus.Running:
                        // Running is acted on only after a Started seen while zoomed, so a pan
                        // begun before zooming does not move the content.
                        if (_panStarted)
                        {
                            // TotalX/TotalY are cumulative since pan start, hence added to the
                            // committed _x/_y rather than to the current translation.
                            double newX = _x + e.TotalX;
                            double newY = _y + e.TotalY;

                            // Constrain the translation values within valid boundaries
                            double maxX = 0;
                            // Lower bound is minus the overflow: width 100 at scale 2 gives minX
                            // -100.
                            double minX = -(Content.Width * Content.Scale - Content.Width);
                            double maxY = 0;
                            double minY = -(Content.Height * Content.Scale - Content.Height);

                            newX = Math.Max(minX, Math.Min(newX, maxX));
                            newY = Math.Max(minY, Math.Min(newY, maxY));

                            Content.TranslationX = newX;
                            Content.TranslationY = newY;
                            UpdateTranslateXAndY();
                        }
                        break;
                    case GestureStatus.Completed:
                    case GestureStatus.Canceled:
                        _x = Content.TranslationX;
                        _y = Content.TranslationY;
                        _panStarted = false;
                        UpdateTranslateXAndY();
                        RefreshDrawPaint();
                        break;
                }
            }
        }

        /// <summary>
        /// Zooming in only sets the flag; zooming out resets scale, translation and the committed
        /// offsets to their defaults.
        /// </summary>
        private void SetZoom(bool zoom)
        {
            if (zoom)
            {
                _zoomed = true;
            }
            else
            {
                Content.Scale = 1;
                _currentScale = 1;
                _startScale = 1;
                Content.TranslationX = 0;
                Content.TranslationY = 0;
                _x = Content.TranslationX;
                _y = Content.TranslationY;
                _zoomed = false;
            }
            UpdateTranslateXAndY();
        }

        public void UpdateAchorValue(double anchorX, double anchorY)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                Content.AnchorX = anchorX;
                Content.AnchorY = anchorY;
            }
        }

        /// <summary>
        /// Publishes translation as a fraction of content size: TranslationX -50 on width 100 gives
        /// OffsetX -0.5.
        /// </summary>
        public void UpdateTranslateXAndY()
        {
            var drawManager = AppManager.Instance.GetManager<IDrawManager>();
            drawManager.OffsetX = (float)(Content.TranslationX / Content.Width);
            drawManager.OffsetY = (float)(Content.TranslationY / Content.Height);
            drawManager.Scale = (float)Content.Scale;
        }

        private void RefreshDrawPaint()
        {
            // The draw manager is refreshed only on iOS.
            if (Device.RuntimePlatform == Device.iOS)
            {
                _drawManager.OnRefresh();
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Any layout pass with a positive size, such as a rotation, discards the current zoom;
            // zero-size passes leave it alone.
            if (width > 0 && height > 0)
            {
                Content.AnchorX = 0.5;
                Content.AnchorY = 0.5;
                Content.Scale = 1;
                UpdateAchorValue(0.5, 0.5);
                SetZoom(false);
            }
        }

        public void Dispose()
        {
            // Only the screen status handler is removed; gesture handlers stay attached until
            // ClearGestureRecognizers runs.
            _screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
        }
    }
}
