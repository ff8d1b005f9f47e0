/*
 * Renders a card that wraps user content next to a coloured indicator strip inside a bordered,
 * shadowed base, and lets the user swipe it away horizontally. The inner stack holds the indicator
 * and a content host, and the indicator position property decides the stack orientation and which
 * side the strip sits on. Swipe input enters through Swipe, which sends finger movement to
 * OnTouchMove and release to OnTouchEnded. OnTouchMove raises Dismissing on every move and stores
 * those args, which OnTouchEnded then checks. On release the card either slides a full parent
 * width off-screen and raises Dismissed, or animates back to rest. Translation and opacity are
 * kept as previous/current pairs and handed, with the card, to a platform IAnimate service.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Syncfusion.XForms.Themes;
using Syncfusion.XForms.Border;

namespace Syncfusion.XForms.Cards
{
    [ContentProperty("Content")]
    public class SfCardView : SfBorder, IParentThemeElement
    {
        #region Fields

        /// <summary>
        /// Created on every touch move and read at touch end, then cleared, so a release with no
        /// move before it cannot dismiss the card.
        /// </summary>
        private DismissingEventArgs dismissingEventArgs;
        private DismissedEventArgs dismissedEventArgs;
        /// <summary>
        /// Captured from the parent at size allocation and used both as the off-screen slide
        /// distance and in the dismiss threshold; it stays 0 if the parent is not a VisualElement.
        /// </summary>
        private double parentWidth;
        /// <summary>
        /// Holds the indicator and the content host; the child order sets which side the indicator
        /// appears on.
        /// </summary>
        private readonly StackLayout baseLayout = new StackLayout();
        private readonly ContentView contentLayout = new ContentView();
        private readonly BoxView indicatorView = new BoxView();

        #endregion

        #region Internal Properties

        /// <summary>
        /// Each change first copies Current into Prev and then assigns the new Current, so the
        /// animator gets both a start value and a target value.
        /// </summary>
        internal double PrevScale { get; set; } = 1;
        internal double CurrentScale { get; set; } = 1;
        internal double PrevOpacity { get; set; } = 1;
        internal double CurrentOpacity { get; set; } = 1;

        #endregion

        #region Constructor

        public SfCardView()
        {
            // On UWP a thin grey border stands in for the shadow that the other platforms use.
            if (Device.RuntimePlatform == "UWP")
            {
                this.BorderWidth = 0.5;
                this.BorderColor = Color.DarkGray;
            }
            else
            {
                if(Device.RuntimePlatform == "Android")
                {
                    this.LeftShadowWidth = 10;
                    this.TopShadowHeight = 10;
                    this.RightShadowWidth = 10;
                    this.BottomShadowHeight = 10;
                }

                this.BorderWidth = 0;
                this.HasShadow = true;
            }
            // Copies the card's own BackgroundColor (default white) onto the base border so that
            // the border corners match the card fill.
            base.BackgroundColor = this.BackgroundColor;
            this.CornerRadius = 7;
            baseLayout.Spacing = 0;
            baseLayout.Orientation = StackOrientation.Horizontal;

            baseLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            baseLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            contentLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            contentLayout.VerticalOptions = LayoutOptions.FillAndExpand;

            // IndicatorThickness defaults to 0, so the strip stays invisible until it is set; both
            // sizes are requested because the orientation decides which one is used.
            indicatorView.WidthRequest = this.IndicatorThickness;
            indicatorView.HeightRequest = this.IndicatorThickness;
            indicatorView.BackgroundColor = this.IndicatorColor;

            // Indicator goes first, which matches the default Left position and the horizontal
            // orientation.
            baseLayout.Children.Add(indicatorView);
            baseLayout.Children.Add(contentLayout);

            base.Content = baseLayout;
            ThemeElement.InitializeThemeResources(this, "SfCardViewTheme");
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Hides the base Content: the value is placed inside contentLayout, so the base keeps
        /// baseLayout as its content and the indicator stays in place.
        /// </summary>
        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        /// <summary>
        /// Hides the base BackgroundColor; its change callback forwards the value to the base
        /// border.
        /// </summary>
        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        public Color IndicatorColor
        {
            get => (Color)GetValue(IndicatorColorProperty);
            set => SetValue(IndicatorColorProperty, value);
        }

        public double IndicatorThickness
        {
            get => (double)GetValue(IndicatorThicknessProperty);
            set => SetValue(IndicatorThicknessProperty, value);
        }

        public IndicatorPosition IndicatorPosition
        {
            get => (IndicatorPosition)GetValue(IndicatorPositionProperty);
            set => SetValue(IndicatorPositionProperty, value);
        }

        public bool SwipeToDismiss
        {
            get => (bool)GetValue(SwipeToDismissProperty);
            set => SetValue(SwipeToDismissProperty, value);
        }

        public bool FadeOutOnSwiping
        {
            get => (bool)GetValue(FadeOutOnSwipingProperty);
            set => SetValue(FadeOutOnSwipingProperty, value);
        }

        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.Create(
                "BackgroundColor",
                typeof(Color),
                typeof(SfCardView),
                Color.White,
                propertyChanged: OnBackgroundColorPropertyChanged);

        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(
                nameof(Content),
                typeof(View),
                typeof(SfCardView),
                defaultValue: null,
                propertyChanged: OnContentChanged);


        public static readonly BindableProperty IndicatorColorProperty =
            BindableProperty.Create(
                nameof(IndicatorColor),
                typeof(Color),
                typeof(SfCardView),
                Color.Accent,
                propertyChanged: OnIndicatorColorChanged);

        public static readonly BindableProperty IndicatorThicknessProperty =
            BindableProperty.Create(
                nameof(IndicatorThickness),
                typeof(double),
                typeof(SfCardView),
                0d,
                propertyChanged: OnIndicatorThicknessChanged);

        public static readonly BindableProperty IndicatorPositionProperty =
            BindableProperty.Create(
                nameof(IndicatorPosition),
                typeof(IndicatorPosition),
                typeof(SfCardView),
                Cards.IndicatorPosition.Left,
                propertyChanged: OnIndicatorPositionChanged);

        public static readonly BindableProperty SwipeToDismissProperty =
            BindableProperty.Create(
                nameof(SwipeToDismiss),
                typeof(bool),
                typeof(SfCardView),
                false);

        /// <summary>
        /// Defaults to true; it decides whether swipes change the opacity and is also passed to the
        /// animator.
        /// </summary>
        public static readonly BindableProperty FadeOutOnSwipingProperty =
            BindableProperty.Create(
                nameof(FadeOutOnSwiping),
                typeof(bool),
                typeof(SfCardView),
                true);

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a card is dismissing its visibility, which has been done using swiping.
        /// </summary>
        public event EventHandler<DismissingEventArgs> Dismissing;

        /// <summary>
         /// Occurs when a card is dismissed its visibility, which has been done using swiping.
         /// </summary>
        public event EventHandler<DismissedEventArgs> Dismissed;

        #endregion

        #region Internal Properties

        /// <summary>
        /// Used as the fallback when an Invoke method is called without arguments.
        /// </summary>
        internal DismissingEventArgs DismissingEventArgs { get; set; }

        internal DismissedEventArgs DismissedEventArgs { get; set; }

        internal SfCardLayout CardLayout { get; set; }
        internal double PrevTranslationX { get; set; } = 0;
        internal double CurrentTranslationX { get; set; }

        internal bool IsAddedInLayout { get; set; }

        internal bool IsSwiped { get; set; }

        #endregion

        #region IParentThemeElement Implementation
        ResourceDictionary IParentThemeElement.GetThemeDictionary()
        {
            return new SfCardViewStyles();
        }
        #endregion

        #region Interface Implementation

        /// <summary>
        /// difference is the horizontal offset of the touch; isTouchUp decides whether the gesture
        /// is ending or still moving.
        /// </summary>
        internal void Swipe(double difference, bool isTouchUp, bool isFlinged, bool isSwipedRight)
        {
                if (isTouchUp)
                {
                    OnTouchEnded(difference, isFlinged, isSwipedRight);
                }
                else
                {
                    OnTouchMove(difference, isSwipedRight);
                }
        }

        /// <summary>
        /// Animates back over 200 ms to translation 0 and full opacity, with hideOnDismiss left
        /// false so the card stays visible.
        /// </summary>
        internal void ResetCardToActualPosition()
        {
            // Reset the card to the actual position when it is not dissmissed by swiping
            PrevOpacity = CurrentOpacity;
            CurrentOpacity = 1;
            PrevTranslationX = CurrentTranslationX;
            CurrentTranslationX = 0;
            Animate(200);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Reapplies the current translation and opacity at once after each layout pass, and
        /// refreshes parentWidth for the dismiss calculations.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            var parent = Parent as VisualElement;
            if (parent != null)
            {
                parentWidth = parent.Width;
            }
            Animate(0);
        }

        /// <summary>
        /// Each static callback is registered only on SfCardView properties, so the cast finds a
        /// card and the call goes on to the instance handler.
        /// </summary>
        private static void OnIndicatorColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfCardView cardView = bindable as SfCardView;
            cardView.OnIndicatorColorChanged(oldValue, newValue);
        }

        private static void OnIndicatorThicknessChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfCardView cardView = bindable as SfCardView;
            cardView.OnIndicatorThicknessChanged(oldValue, newValue);
        }

        private static void OnIndicatorPositionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfCardView cardView = bindable as SfCardView;
            cardView.OnIndicatorPositionChanged(oldValue, newValue);
        }

        private static void OnContentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfCardView cardView = bindable as SfCardView;
            cardView.OnContentChanged(oldValue, newValue);
        }

        private static void OnBackgroundColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cardView = bindable as SfCardView;
            cardView.OnBackgroundColorPropertyChanged(oldValue, newValue);
        }

        private void OnBackgroundColorPropertyChanged(object oldValue, object newValue)
        {
            // Added to fix the border issue for cards in android platform
            // Adding border color to the corners of the cards using border backgroundcolor
            // so passing the card background color to the border.
            base.BackgroundColor = (Color)newValue;
        }

        /// <summary>
        /// Raises the <see cref="Dismissing"/> event.
        /// </summary>
        /// <param name="eventArgs">null by default</param>
        private void InvokeDismissingEvent(DismissingEventArgs eventArgs = null)
        {
            // An explicit argument wins; otherwise the internal DismissingEventArgs property is
            // passed, which may be null.
            Dismissing?.Invoke(this, eventArgs ?? this.DismissingEventArgs);
        }

        /// <summary>
        /// Raises the <see cref="Dismissed"/> event.
        /// </summary>
        /// <param name="eventArgs">null by default</param>
        private void InvokeDismissedEvent(DismissedEventArgs eventArgs = null)
        {
            Dismissed?.Invoke(this, eventArgs ?? this.DismissedEventArgs);
        }

        private void OnIndicatorColorChanged(object oldValue, object newValue)
        {
            indicatorView.BackgroundColor = this.IndicatorColor;
        }

        /// <summary>
        /// Only the size across the strip is updated: width for a side strip, height for a top or
        /// bottom strip.
        /// </summary>
        private void OnIndicatorThicknessChanged(object oldValue, object newValue)
        {
            if (this.IndicatorPosition is IndicatorPosition.Left || this.IndicatorPosition is IndicatorPosition.Right)
            {
                indicatorView.WidthRequest = this.IndicatorThickness;
            }
            else
            {
                indicatorView.HeightRequest = this.IndicatorThickness;
            }
        }

        /// <summary>
        /// For example, choosing Bottom makes the stack vertical and moves the indicator to index
        /// 1, below the content.
        /// </summary>
        private void OnIndicatorPositionChanged(object oldValue, object newValue)
        {
            if (this.IndicatorPosition is IndicatorPosition.Left || this.IndicatorPosition is IndicatorPosition.Right)
            {
                indicatorView.WidthRequest = this.IndicatorThickness;
                baseLayout.Orientation = StackOrientation.Horizontal;
            }
            else
            {
                indicatorView.HeightRequest = this.IndicatorThickness;
                baseLayout.Orientation = StackOrientation.Vertical;
            }

            // Left or Top puts the indicator at index 0, and Right or Bottom at 1; it is removed
            // first so that it appears only once after the insert.
            int position = this.IndicatorPosition is IndicatorPosition.Left || this.IndicatorPosition is IndicatorPosition.Top ? 0 : 1;
            baseLayout.Children.Remove(indicatorView);
            baseLayout.Children.Insert(position, indicatorView);
        }

        private void OnContentChanged(object oldValue, object newValue)
        {
            // Reads the property rather than newValue; both hold the same view at this point.
            contentLayout.Content = Content;
        }

        // This method will be called while clicking the card and moving
        // This method moves the card with the touch and reduces its opacity based on the moved distance.
        private void OnTouchMove(double difference, bool isSwipedRight)
        {
            // A fresh args object is made for each move, so a handler's Cancel applies only to
            // this move and to the touch-end check that follows it.
            dismissingEventArgs = new DismissingEventArgs();
            dismissingEventArgs.DismissDirection = isSwipedRight ? DismissDirection.Right : DismissDirection.Left;
            InvokeDismissingEvent(dismissingEventArgs);

            if (dismissingEventArgs.Cancel)
            {
                // A cancelled move animates the card back rather than following the finger.
                ResetCardToActualPosition();
            }
            else
            {
                PrevTranslationX = CurrentTranslationX;
                CurrentTranslationX = difference;

                //Reduce opacity only when "FadeOutOnSwiping" is true
                if (FadeOutOnSwiping)
                {
                    PrevOpacity = CurrentOpacity;
                    // Opacity fades in step with the distance: with Width 300 and difference -150,
                    // the result is 1 - 0.5 = 0.5.
                    CurrentOpacity = 1 - Math.Abs(difference / this.Width);
                }

                // Duration 0 makes the card follow the finger without lag.
                Animate(0);
            }
        }

        // This method will be called while touch up from the card
        // Based on swiping, we assign the translationX value and change the opacity of the selected card.
        // We animate the selected card and dismiss to ignore the card sequentially.
        // Check if the current X is greater than the half of the parentWidth, if true, move the card towards right.
        // Check if the current X is less than the half of the parentWidth, if true, move the card towards left based
        // on the swiping direction.
        private void OnTouchEnded(double difference, bool isFlinged, bool isSwipedRight)
        {
            // Dismissal slides the card a full parent width toward the swipe side.
            double translationX = isSwipedRight ? parentWidth : -parentWidth;
            // Threshold example: with X 0 and parentWidth 400, a right swipe needs difference >
            // 200 and a left swipe needs difference < -200.
            var canDismiss = isSwipedRight ? difference > (this.X + parentWidth) / 2 : difference < (this.X - parentWidth) / 2;

            // Dismisses only when a move was recorded, that move was not cancelled, and the
            // gesture was either a fling or passed the threshold.
            if (dismissingEventArgs != null && !dismissingEventArgs.Cancel 
                && ((isFlinged || canDismiss)))
            {
                PrevTranslationX = CurrentTranslationX;
                CurrentTranslationX = translationX;

                //Reduce opacity only when "FadeOutOnSwiping" is true
                if (FadeOutOnSwiping)
                {
                    PrevOpacity = CurrentOpacity;
                    CurrentOpacity = 0;
                }
                // hideOnDismiss is true here, unlike the reset path.
                Animate(200, true);
                dismissedEventArgs = new DismissedEventArgs();
                dismissedEventArgs.DismissDirection = isSwipedRight ? DismissDirection.Right : DismissDirection.Left;
                InvokeDismissedEvent(dismissedEventArgs);
            }
            else
            {
                ResetCardToActualPosition();
            }

            // Cleared so that the next gesture starts without stale args.
            dismissingEventArgs = null;
            dismissedEventArgs = null;
        }

        private void Animate(int animationDuration, bool hideOnDismiss = false)
        {
            // The platform animator is resolved on every call; the card itself is passed so the
            // implementation can act on it.
            var animate = DependencyService.Get<IAnimate>();
            animate.AnimateTo(animationDuration, new AnimationArgs(this, true, false, FadeOutOnSwiping, hideOnDismiss));
        }

        #endregion
    }
}
