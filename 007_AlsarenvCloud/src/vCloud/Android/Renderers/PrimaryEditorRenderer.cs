/*
 * Draws a PrimaryEditor as a rounded, outlined box behind a scrollable native EditText and
 * switches the window's soft-input mode when the editor gets focus. The native control's own
 * background is made transparent. SetWillNotDraw(false) lets OnDraw paint the element's
 * BackgroundColor, Stroke, Thickness and CornerRadius. On focus, IsSoftInputAdjustPan chooses
 * between pan and resize, and detaching from the window always sets pan again.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Views;
using Android.Text.Method;
using Android.Content.Res;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using vCloud.Android.Utilities;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

namespace vCloud.Android.Renderers
{
    class PrimaryEditorRenderer : EditorRenderer
    {
        PrimaryEditor _editor;

        protected override void Dispose(bool disposing)
        {
            if (_editor != null)
            {
                _editor.Focused -= OnFocused;
            }
            base.Dispose(disposing);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            // Scroll setup runs only for the first element, when the native control has just been
            // created. It sets a TouchListener, a scrolling movement method and an inside-inset
            // vertical scrollbar.
            if (e.OldElement == null)
            {
                var editText = Control;
                editText.OverScrollMode = OverScrollMode.Always;
                editText.ScrollBarStyle = ScrollbarStyles.InsideInset;
                editText.SetOnTouchListener(new TouchListener());
                Control.VerticalScrollBarEnabled = true;
                Control.MovementMethod = ScrollingMovementMethod.Instance;
                Control.ScrollBarStyle = ScrollbarStyles.InsideInset;

                TypedArray typedArray = Control.Context.Theme.ObtainStyledAttributes(new int[] { });
                InitializeScrollbars(typedArray);
                // The TypedArray is recycled right after InitializeScrollbars uses it, as Android
                // requires for obtained styled attributes.
                typedArray.Recycle();
            }

            _editor = e.NewElement as PrimaryEditor;
            if (_editor != null)
            {
                SetWillNotDraw(false);

                // Removing the handler and then adding it keeps the new element at a single
                // OnFocused subscription.
                if (e.OldElement != null)
                {
                    _editor.Focused -= OnFocused;
                }

                _editor.Focused += OnFocused;
                SetControlBackground();
            }
        }

        private void SetControlBackground()
        {
            GradientDrawable bgShape = new GradientDrawable();
            bgShape.SetColor(global::Android.Graphics.Color.Transparent);
            Control?.SetBackground(bgShape);
        }

        /// <summary>
        /// With no PrimaryEditor attached nothing is drawn, and base.OnDraw is not called in either
        /// case.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            if (_editor == null)
            {
                return;
            }

            var rectGeometry = new Rect();
            this.GetDrawingRect(rectGeometry);
            // collisionGeometry refers to the same Rect object as rectGeometry, so the inset
            // applies to both round rects below. For example, a 200×80 view with Thickness 2 gives
            // 196×76 for both the fill and the stroke.
            var collisionGeometry = rectGeometry;
            collisionGeometry.Inset((int)_editor.Thickness, (int)_editor.Thickness);

            var paint = new Paint
            {
                Color = _editor.BackgroundColor.ToAndroid(),
                AntiAlias = true
            };
            canvas.DrawRoundRect(new RectF(collisionGeometry), (float)_editor.CornerRadius, (float)_editor.CornerRadius, paint);

            // The same Paint is reused for the outline, switched to stroke style with width
            // Thickness and drawn after the fill so it sits on top.
            paint.Color = _editor.Stroke.ToAndroid();
            paint.StrokeWidth = (float)_editor.Thickness;
            paint.SetStyle(Paint.Style.Stroke);
            canvas.DrawRoundRect(new RectF(rectGeometry), (float)_editor.CornerRadius, (float)_editor.CornerRadius, paint);
        }

        protected override void OnDetachedFromWindow()
        {
            // Leaving the window always restores pan mode, whatever mode the last focus chose.
            SetSoftInputMode(SoftInput.AdjustPan);
            base.OnDetachedFromWindow();
        }

        private void OnFocused(object sender, FocusEventArgs e)
        {
            if (_editor != null)
            {
                if (_editor.IsSoftInputAdjustPan)
                {
                    SetSoftInputMode(SoftInput.AdjustPan);
                }
                else
                {
                    SetSoftInputMode(SoftInput.AdjustResize);
                }
            }
        }

        private void SetSoftInputMode(SoftInput softInput)
        {
            // Forms.Context must be an Activity to reach its Window; otherwise the soft-input mode
            // is left unchanged.
            if (Forms.Context is global::Android.App.Activity activity)
            {
                activity.Window.SetSoftInputMode(softInput);
            }
        }
    }
}
