/*
 * Arranges SfCardView children as a deck in which the card at VisibleCardIndex is on top,
 * lower-index cards sit behind it scaled down and offset sideways, and higher-index cards are
 * moved aside as swiped. Touch code calls OnTouchMove, OnTouchEnded and OnTapped with drag
 * distances and tap points. Moves animate the cards that follow the finger and raise
 * VisibleCardIndexChanging, while a touch end either commits a new VisibleCardIndex or snaps the
 * cards back. Setting VisibleCardIndex runs its change handler, which updates each card's IsSwiped
 * and IsAddedInLayout flags and then has UpdateCards compute target scale, opacity and translation
 * for the IAnimate dependency service. LayoutChildren must run first: it sizes the cards, picks
 * the default top card and enables index adjustment when children are later added or removed.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.Cards
{
    public class SfCardLayout : Layout<View>
    {
        #region Fields
        /// <summary>
        /// Width of the strip of the last swiped card left on screen when ShowSwipedCard is true;
        /// UpdateSwipedCardTranslationX subtracts it from the off-screen offset.
        /// </summary>
        private readonly double swipedCardWidth = 7.5;
        /// <summary>
        /// Per-level shrink of stacked cards and, multiplied by card width, the sideways step
        /// between them; with 0.05 the card two levels under the top is drawn at scale 0.9.
        /// </summary>
        private readonly double scaleRatio = Device.RuntimePlatform == "UWP" ? 0.025 : 0.05;
        /// <summary>
        /// Duration handed to IAnimate.AnimateTo while a card follows the finger, and also for the
        /// snap-back in OnTouchEnded.
        /// </summary>
        private readonly int animationDurationOnTouchMove = 100;
        /// <summary>
        /// Duration UpdateCards uses for the partial update that follows a one-step index change.
        /// </summary>
        private readonly int animationDurationOnTouchEnd = 250;

        /// <summary>
        /// When false, the next VisibleCardIndex change handler does no work and only sets this
        /// back to true; code that moves the index internally clears it first.
        /// </summary>
        private bool allowVisibleCardIndexPropertyChanged = true;

        /// <summary>
        /// Set by the first LayoutChildren; before it, added or removed children leave
        /// VisibleCardIndex alone, since LayoutChildren then picks the default.
        /// </summary>
        private bool isLayoutCompleted = false;

        /// <summary>
        /// Size of the sideways offset of a swiped card, positive for Right swipes and negated for
        /// Left; half of it is the drag distance needed to commit a swipe.
        /// </summary>
        private double swipedCardTranslationX;

        /// <summary>
        /// Kept from the last OnTouchMove so OnTouchEnded can see whether a handler cancelled the
        /// change; null if no move happened.
        /// </summary>
        private VisibleCardIndexChangingEventArgs visibleCardIndexChangingEventArgs;

        private VisibleCardIndexChangedEventArgs visibleCardIndexChangedEventArgs;

        private TappedEventArgs tappedEventArgs;

        #endregion

        #region Properties

        /// <summary>
        /// Number of cards shown in the stack, the top card included; it drives the scales, offsets
        /// and which cards are flagged IsAddedInLayout.
        /// </summary>
        internal int VisibleCardsCount { get; set; } = 3;

        #endregion

        #region Events
        /// <summary>
        /// Raised only when the tap falls inside the top card's bounds as currently translated.
        /// </summary>
        public event EventHandler<TappedEventArgs> CardTapped;

        /// <summary>
        /// Raised on every touch-move step; setting Cancel stops that step's animation and prevents
        /// the commit at touch end.
        /// </summary>
        public event EventHandler<VisibleCardIndexChangingEventArgs> VisibleCardIndexChanging;

        /// <summary>
        /// Raised after a committed swipe; NewCard is null when the new index is outside the
        /// children.
        /// </summary>
        public event EventHandler<VisibleCardIndexChangedEventArgs> VisibleCardIndexChanged;

        #endregion

        #region Bindable Properties
        /// <summary>
        /// Changes force a new layout; by default it leaves 15 on each side and 5 at the top and
        /// bottom.
        /// </summary>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(SfCardLayout), new Thickness(15, 5, 15, 5), BindingMode.Default, null, OnPaddingPropertyChanged, null, null, null);

        public static readonly BindableProperty SwipeDirectionProperty = BindableProperty.Create(nameof(SwipeDirection), typeof(CardSwipeDirection), typeof(SfCardLayout), CardSwipeDirection.Right, BindingMode.Default, null, OnSwipeDirectionPropertyChanged, null, null, null);

        public static readonly BindableProperty ShowSwipedCardProperty = BindableProperty.Create(nameof(ShowSwipedCard), typeof(bool), typeof(SfCardLayout), true, BindingMode.Default, null, OnShowSwipedCardPropertyChanged, null, null, null);

        /// <summary>
        /// The default -1 means no top card chosen yet; LayoutChildren replaces it with the last
        /// child's index. Two-way binding lets a bound source follow swipes.
        /// </summary>
        public static readonly BindableProperty VisibleCardIndexProperty = BindableProperty.Create(nameof(VisibleCardIndex), typeof(int), typeof(SfCardLayout), -1, BindingMode.TwoWay, null, OnVisibleCardIndexPropertyChanged, null, null, null);

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        public CardSwipeDirection SwipeDirection
        {
            get { return (CardSwipeDirection)GetValue(SwipeDirectionProperty); }
            set { SetValue(SwipeDirectionProperty, value); }
        }

        public bool ShowSwipedCard
        {
            get { return (bool)GetValue(ShowSwipedCardProperty); }
            set { SetValue(ShowSwipedCardProperty, value); }
        }

        public int VisibleCardIndex
        {
            get { return (int)GetValue(VisibleCardIndexProperty); }
            set { SetValue(VisibleCardIndexProperty, value); }
        }

        #endregion

        #region Internal Method     
        /// <summary>
        /// Compares the point with the top card's frame shifted by its CurrentTranslationX, so a
        /// partly dragged card is hit where it is drawn.
        /// </summary>
        internal void OnTapped(double x, double y)
        {
            if (VisibleCardIndex > -1 && VisibleCardIndex < Children.Count)
            {
                var cardView = Children[VisibleCardIndex] as SfCardView;
                tappedEventArgs = new TappedEventArgs(cardView);

                var rectBounds = new Rectangle(cardView.X + cardView.CurrentTranslationX, cardView.Y, cardView.Width, cardView.Height);
                if (rectBounds.Contains(x, y))
                {
                    CardTapped?.Invoke(this, tappedEventArgs);
                }
            }
        }

        /// <summary>
        /// translateTo is the drag offset from the card's resting position. A rightward swipe in
        /// Right mode drags the top card away, while the opposite swipe pulls the last swiped card
        /// back over the stack.
        /// </summary>
        internal void OnTouchMove(double translateTo, bool isSwipedRight)
        {
            SfCardView visibleCard = GetCurrentSwipingCard(isSwipedRight);
            if (visibleCard == null)
            { return; }

            // Normalises the gesture so "right" means away from the stack in either
            // SwipeDirection; dismissing lowers the index by one, pulling back raises it by one.
            var swipeRight = SwipeDirection == CardSwipeDirection.Right ? isSwipedRight : !isSwipedRight;
            var newCardViewIndex = VisibleCardIndex + (swipeRight ? -1 : 1);
            visibleCardIndexChangingEventArgs = new VisibleCardIndexChangingEventArgs()
            {
                OldCard = visibleCard,
                NewCard = newCardViewIndex > -1 && newCardViewIndex < Children.Count ? Children[newCardViewIndex] as SfCardView : null
            };

            InvokeVisibleCardIndexChangingEvent();
            if (!visibleCardIndexChangingEventArgs.Cancel)
            {
                // The previous translation is stored first so the animation runs from where the
                // card was to its clamped new position.
                visibleCard.PrevTranslationX = visibleCard.CurrentTranslationX;
                visibleCard.CurrentTranslationX = ValidateTranslationPosition(visibleCard, isSwipedRight, translateTo);

                AnimationArgs swipedCardArgs = null;
                // When the dragged card is a swiped one coming back, the current top card is
                // re-aimed at its resting stack position so it stays put beneath it.
                if (visibleCard.IsSwiped && VisibleCardIndex > -1 && VisibleCardIndex < Children.Count)
                {
                    var swipedCard = Children[VisibleCardIndex] as SfCardView;
                    swipedCard.PrevTranslationX = swipedCard.CurrentTranslationX;
                    swipedCard.CurrentTranslationX = GetActualPosition(swipedCard);
                    swipedCardArgs = new AnimationArgs(swipedCard, true, false);
                }

                AnimationArgs previouslySwipedCardArgs = null;
                // While dismissing, the card swiped just before (index + 1) travels by the same
                // drag so it moves further off screen ahead of the dragged card.
                var previouslySwipedCard = GetPreviouslySwipedCard(isSwipedRight);
                if (previouslySwipedCard != null)
                {
                    previouslySwipedCard.PrevTranslationX = previouslySwipedCard.CurrentTranslationX;
                    previouslySwipedCard.CurrentTranslationX += translateTo;
                    previouslySwipedCardArgs = new AnimationArgs(previouslySwipedCard, true, false);
                }

                // Card arguments that do not apply are passed as null.
                DependencyService.Get<IAnimate>().AnimateTo(animationDurationOnTouchMove, swipedCardArgs, new AnimationArgs(visibleCard, true, false), previouslySwipedCardArgs);
            }
        }

        /// <summary>
        /// Commits when the preceding move was not cancelled and the gesture was a fling or passed
        /// half of swipedCardTranslationX; with an offset of 300 a 151 drag commits and a 150 drag
        /// snaps back.
        /// </summary>
        internal void OnTouchEnded(double translateTo, bool isSwipedRight, bool isFlinged)
        {
            SfCardView visibleCard = GetCurrentSwipingCard(isSwipedRight);
            if (visibleCard == null)
            { return; }

            bool isSwipeDirectionRight = (SwipeDirection == CardSwipeDirection.Right);
            if (visibleCardIndexChangingEventArgs != null && !visibleCardIndexChangingEventArgs.Cancel && (isFlinged || Math.Abs(translateTo) > swipedCardTranslationX / 2))
            {
                var visibleCardsCount = Children.Count;
                visibleCardIndexChangedEventArgs = new VisibleCardIndexChangedEventArgs() { OldCard = visibleCard };
                // Setting the property runs OnVisibleCardIndexPropertyChanged, which updates the
                // card flags and animates the cards to their new places.
                VisibleCardIndex += (isSwipeDirectionRight && isSwipedRight) || (!isSwipeDirectionRight && !isSwipedRight) ? -1 : 1;
                visibleCardIndexChangedEventArgs.NewCard = VisibleCardIndex > -1 && VisibleCardIndex < visibleCardsCount ? Children[VisibleCardIndex] as SfCardView : null;

                InvokeVisibleCardIndexChangedEvent();
            }
            else
            {
                // Snap back: the dragged card returns to its resting position and the card swiped
                // before it returns to the usual swiped offset.
                visibleCard.PrevTranslationX = visibleCard.CurrentTranslationX;
                visibleCard.CurrentTranslationX = GetActualPosition(visibleCard);
                AnimationArgs previouslySwipedCardArgs = null;
                var previouslySwipedCard = GetPreviouslySwipedCard(isSwipedRight);
                if (previouslySwipedCard != null)
                {
                    previouslySwipedCard.PrevTranslationX = previouslySwipedCard.CurrentTranslationX;
                    previouslySwipedCard.CurrentTranslationX = isSwipeDirectionRight ? swipedCardTranslationX : -swipedCardTranslationX;
                    previouslySwipedCardArgs = new AnimationArgs(previouslySwipedCard, true, false);
                }

                DependencyService.Get<IAnimate>().AnimateTo(animationDurationOnTouchMove, new AnimationArgs(visibleCard, true, false), previouslySwipedCardArgs);
            }
        }
        #endregion


        #region Protected Methods
        /// <summary>
        /// Rejects any child that is not an SfCardView, so later code casts children without
        /// checks, and applies the deck's border and shadow look. After the first layout it keeps
        /// the top card sensible: if the top was the previous last card, the new last card becomes
        /// the top (3 cards at index 2, adding one moves it to 3); if the index is unset or the new
        /// card is inserted at or below the top, the index is raised by one so the same card stays
        /// on top. The change handler is suppressed for these adjustments.
        /// </summary>
        protected override void OnChildAdded(Element child)
        {
            var cardView = child as SfCardView;
            if(cardView==null)
            { throw new NotSupportedException("SfCardLayout supports only SfCardView as a child."); }

            cardView.HasShadow = false;
            cardView.BorderWidth = 0.5;
            cardView.BorderColor = Color.DarkGray;
            cardView.FadeOutOnSwiping = false;
            cardView.CardLayout = this;
            
            if (isLayoutCompleted)
            {
                var lastIndex = Children.Count - 1;
                if (VisibleCardIndex != lastIndex && VisibleCardIndex + 1 == lastIndex)
                {
                    allowVisibleCardIndexPropertyChanged = false;
                    VisibleCardIndex = lastIndex;
                }
                else if (VisibleCardIndex == -1 || VisibleCardIndex >= Children.IndexOf(child))
                {
                    allowVisibleCardIndexPropertyChanged = false;
                    VisibleCardIndex += 1;
                }
            }
            base.OnChildAdded(child);
        }

        /// <summary>
        /// After the first layout, if the top index now points one past the new last child (4 cards
        /// at index 3, one removed) it is moved to the new last index; otherwise removing a
        /// scaled-down card from under the top lowers the index by one so the same card stays on
        /// top. The removed child is cast without a check, relying on OnChildAdded.
        /// </summary>
        protected override void OnChildRemoved(Element child)
        {
            if (isLayoutCompleted)
            {
                var lastIndex = Children.Count - 1;
                if (VisibleCardIndex - 1 == lastIndex)
                {
                    allowVisibleCardIndexPropertyChanged = false;
                    VisibleCardIndex = lastIndex;
                }
                else if ((child as SfCardView).CurrentScale < 1.0)
                {
                    allowVisibleCardIndexPropertyChanged = false;
                    VisibleCardIndex -= 1;
                }
            }
            base.OnChildRemoved(child);
        }

        /// <summary>
        /// Gives every child the same bounds, narrowed and shifted to leave room for the sideways
        /// stack steps. With Width 400, ratio 0.05 and 3 visible cards, verticalScaleValue is 0.05
        /// and offsetValue becomes 20 then (400 - 20) × 0.05 = 19; in Right mode the bounds start
        /// at 15 - 19 = -4 and are 400 - 30 - 19 = 351 wide, while Left mode starts at 15 + 38 =
        /// 53.
        /// </summary>
        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            double padLeft = Padding.Left;
            double padTop = Padding.Top;
            double verticalScaleValue = scaleRatio * (VisibleCardsCount - 1) / 2;

            double offsetValue = Width * verticalScaleValue;
            offsetValue = (Width - offsetValue) * verticalScaleValue;
            Rectangle newBounds = new Rectangle(padLeft - (SwipeDirection == CardSwipeDirection.Right ? offsetValue : -2 * offsetValue), padTop, Width - padLeft - Padding.Right - offsetValue, Height - padTop - Padding.Bottom);

            Children.ForEach(child => LayoutChildIntoBoundingRegion(child, newBounds));
            // Recomputed here because it depends on Width, and UpdateCards below needs it.
            UpdateSwipedCardTranslationX();
            // With no top card chosen yet, the last child becomes the top, without running the
            // change handler.
            if (VisibleCardIndex == -1)
            {
                allowVisibleCardIndexPropertyChanged = false;
                VisibleCardIndex = Children.Count - 1;
            }
            // Recomputes all card flags and then updates every card, including hidden ones, with a
            // zero or near-zero duration.
            UpdateCardsState(Children.Count);
            UpdateCards(true);
            isLayoutCompleted = true;
        }
        #endregion

        #region Private methods      
        private static void OnSwipeDirectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cardLayout = bindable as SfCardLayout;
            cardLayout.OnSwipeDirectionPropertyChanged(oldValue, newValue);
        }

        private static void OnShowSwipedCardPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cardLayout = bindable as SfCardLayout;
            cardLayout.OnShowSwipedCardPropertyChanged(oldValue, newValue);
        }

        private static void OnVisibleCardIndexPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cardLayout = bindable as SfCardLayout;
            cardLayout.OnVisibleCardIndexPropertyChanged(oldValue, newValue);
        }

        private static void OnPaddingPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cardLayout = bindable as SfCardLayout;
            cardLayout.OnPaddingPropertyChanged(oldValue, newValue);
        }
        
        private void OnSwipeDirectionPropertyChanged(object oldValue, object newValue)
        {
            ForceLayout();
        }

        private void OnShowSwipedCardPropertyChanged(object oldValue, object newValue)
        {
            UpdateSwipedCardTranslationX();
        }

        /// <summary>
        /// Handles one-step changes incrementally and any larger jump by recomputing every card.
        /// </summary>
        private void OnVisibleCardIndexPropertyChanged(object oldValue, object newValue)
        {
            if (allowVisibleCardIndexPropertyChanged)
            {
                var oldVisibleCardIndex = (int)oldValue;
                var newVisibleCardIndex = (int)newValue;
                var count = Children.Count;
                var updateAllCards = false;

                // A swiped card came back: it becomes the top, and the card that drops out of the
                // stack is removed from it. With 3 visible cards and index 2→3, card 3 is
                // un-swiped, card 0 leaves the stack and card 4's flag is recomputed (4 >= 1, so
                // it stays included).
                if (oldVisibleCardIndex + 1 == newVisibleCardIndex)
                {
                    updateAllCards = false;
                    if (newVisibleCardIndex > -1 && newVisibleCardIndex < count)
                    {
                        var newVisibleCard = (Children[newVisibleCardIndex] as SfCardView);
                        newVisibleCard.IsSwiped = false;
                        newVisibleCard.IsAddedInLayout = true;
                    }
                    var unwantedCardIndex = newVisibleCardIndex - VisibleCardsCount;
                    if (unwantedCardIndex > -1 && unwantedCardIndex < count)
                    {
                        (Children[unwantedCardIndex] as SfCardView).IsAddedInLayout = false;
                    }

                    var nextVisibleCardIndex = newVisibleCardIndex + 1;
                    if (nextVisibleCardIndex > -1 && nextVisibleCardIndex < count)
                    {
                        (Children[nextVisibleCardIndex] as SfCardView).IsAddedInLayout = IsCardAddedInLayout(nextVisibleCardIndex);
                    }
                }
                else if (oldVisibleCardIndex - 1 == newVisibleCardIndex)
                {
                    updateAllCards = false;
                    if (oldVisibleCardIndex > -1 && oldVisibleCardIndex < count)
                    {
                        (Children[oldVisibleCardIndex] as SfCardView).IsSwiped = true;
                    }

                    var unwantedCardIndex = newVisibleCardIndex - VisibleCardsCount + 1;
                    if (unwantedCardIndex > -1 && unwantedCardIndex < count)
                    {
                        (Children[unwantedCardIndex] as SfCardView).IsAddedInLayout = true;
                    }
                }
                else
                {
                    updateAllCards = true;
                    UpdateCardsState(count);
                }
                UpdateCards(updateAllCards);
            }
            else
            {
                // The internal change is consumed here, and the flag is re-armed for the next
                // change.
                allowVisibleCardIndexPropertyChanged = true;
            }
        }

        private void OnPaddingPropertyChanged(object oldValue, object newValue)
        {
            ForceLayout();
        }

        /// <summary>
        /// Sets each card's flags from its position relative to VisibleCardIndex.
        /// </summary>
        private void UpdateCardsState(int cardsCount)
        {
            for (int i = 0; i < cardsCount; i++)
            {
                var cardView = Children[i] as SfCardView;
                cardView.IsAddedInLayout = IsCardAddedInLayout(i);
                cardView.IsSwiped = IsCardSwiped(i);
            }
        }

        /// <summary>
        /// True for the stacked cards and every card above the top; with index 5 and 3 visible
        /// cards, cards 3 and up.
        /// </summary>
        private bool IsCardAddedInLayout(int cardIndex)
        {
            return cardIndex >= VisibleCardIndex - (VisibleCardsCount - 1);
        }

        /// <summary>
        /// Every card above the top card is swiped.
        /// </summary>
        private bool IsCardSwiped(int cardIndex)
        {
            return cardIndex > VisibleCardIndex;
        }

        /// <summary>
        /// With Width 400, ratio 0.05 and 3 visible cards the extra term is 20, giving 400 + 20 -
        /// 7.5 - 15 = 397.5 when ShowSwipedCard is true and 420 when it is false.
        /// </summary>
        private void UpdateSwipedCardTranslationX()
        {
            double verticalScaleValue = Width * scaleRatio * (VisibleCardsCount - 1) / 2;
            swipedCardTranslationX = ShowSwipedCard ? Width + verticalScaleValue - swipedCardWidth - Padding.Left : Width + verticalScaleValue;
        }

        /// <summary>
        /// Returns how many cards actually form the stack: VisibleCardIndex + 1 near the start of
        /// the deck, otherwise VisibleCardsCount.
        /// </summary>
        private int GetStackedVisibleCardsCount(int childCount = -1)
        {
            childCount = childCount == -1 ? Children.Count : childCount;

            var firstActualVisibleCardIndex = VisibleCardIndex - VisibleCardsCount - 1;
            firstActualVisibleCardIndex = firstActualVisibleCardIndex < 0 ? 0 : firstActualVisibleCardIndex;
            return VisibleCardIndex + 1 >= VisibleCardsCount ? VisibleCardsCount : VisibleCardIndex + 1;
        }

        /// <summary>
        /// Computes target state for cards from one below the stack's bottom up to two above the
        /// top card, and for every other card too when canUpdateAllCards is set, then passes them
        /// all to IAnimate.
        /// </summary>
        private void UpdateCards(bool canUpdateAllCards = false)
        {
            if (Children.Count > 0)
            {
                var index = 0;
                var visibleCardsCount = Children.Count;
                bool isRightDirection = SwipeDirection == CardSwipeDirection.Right;

                var lastVisibleCardIndex = VisibleCardsCount - 1;
                var firstVisibleCardIndex = VisibleCardIndex - lastVisibleCardIndex;
                firstVisibleCardIndex = firstVisibleCardIndex < 0 ? 0 : firstVisibleCardIndex;
                // Cards in the stack: index + 1 when fewer than VisibleCardsCount exist below and
                // including the top, the count from firstVisibleCardIndex when the index passes
                // the child count, else VisibleCardsCount.
                var stackedVisibleCardsCount = VisibleCardIndex + 1 >= VisibleCardsCount ? VisibleCardIndex + 1 > visibleCardsCount ? (visibleCardsCount - firstVisibleCardIndex) : VisibleCardsCount : VisibleCardIndex + 1;

                // One step smaller than the bottom stacked card, so hidden cards sit behind it; 1
                // - 3 × 0.05 = 0.85.
                var hiddenCardScale = 1.0 - (VisibleCardsCount * scaleRatio);
                // A partial update covers at most the stack plus one card below and two above,
                // hence VisibleCardsCount + 3 slots.
                AnimationArgs[] cardViewArgs = new AnimationArgs[canUpdateAllCards ? visibleCardsCount : VisibleCardsCount + 3];

                for (int unUpdatedCardIndex = VisibleCardIndex + 2, permanentlyHiddenCardIndex = 0; permanentlyHiddenCardIndex < visibleCardsCount; permanentlyHiddenCardIndex++)
                {
                    var cardView = Children[permanentlyHiddenCardIndex] as SfCardView;

                    // Only cards in the window from just below the stack to two above the top are
                    // handled here.
                    if (permanentlyHiddenCardIndex <= unUpdatedCardIndex && permanentlyHiddenCardIndex >= (firstVisibleCardIndex - 1))
                    {
                        if (cardView.IsAddedInLayout)
                        {
                            cardView.PrevScale = cardView.CurrentScale;
                            cardView.PrevOpacity = cardView.CurrentOpacity;
                            cardView.PrevTranslationX = cardView.CurrentTranslationX;
                            if (cardView.IsSwiped)
                            {
                                // The card two above the top is pushed twice as far so it is fully
                                // off screen, while the one just above keeps the visible strip.
                                cardView.CurrentTranslationX = permanentlyHiddenCardIndex == (VisibleCardIndex + 2) ? 2 * swipedCardTranslationX : swipedCardTranslationX;
                                cardView.CurrentTranslationX *= isRightDirection ? 1 : -1;
                                cardView.CurrentScale = 1.0;
                            }
                            else if (permanentlyHiddenCardIndex <= VisibleCardIndex)
                            {
                                // Rebases the child index to a position in the stack where 0 is
                                // the bottom; with index 5 and 3 visible cards, card 3 maps to 0
                                // and card 5 to 2, giving scales 0.9 and 1.0.
                                var actualCardIndex = VisibleCardIndex < VisibleCardsCount ? permanentlyHiddenCardIndex : permanentlyHiddenCardIndex - VisibleCardIndex + lastVisibleCardIndex;
                                cardView.CurrentTranslationX = GetActualPosition(cardView, actualCardIndex, stackedVisibleCardsCount);
                                cardView.CurrentScale = 1.0 - ((stackedVisibleCardsCount - 1 - actualCardIndex) * scaleRatio);
                            }
                            cardView.CurrentOpacity = 1.0;
                            // The last argument tells the animator whether opacity changed.
                            cardViewArgs[index] = new AnimationArgs(cardView, true, true, cardView.PrevOpacity != cardView.CurrentOpacity);
                        }
                        else
                        {
                            UpdateHiddenCards(cardView, hiddenCardScale, isRightDirection, out cardViewArgs[index]);
                        }
                        index++;
                    }
                    else if (canUpdateAllCards)
                    {
                        UpdateHiddenCards(cardView, hiddenCardScale, isRightDirection, out cardViewArgs[index]);
                        index++;
                    }
                }
                // A full update on UWP is posted to the main thread with duration 0; otherwise a
                // full update uses 1 on Android and 0 elsewhere, and a partial update uses
                // animationDurationOnTouchEnd.
                if (Device.RuntimePlatform == "UWP" & canUpdateAllCards)
                {
                    Device.BeginInvokeOnMainThread(() => DependencyService.Get<IAnimate>().AnimateTo(0, cardViewArgs));
                }
                else
                {
                    DependencyService.Get<IAnimate>().AnimateTo(canUpdateAllCards ? Device.RuntimePlatform == "Android" ? 1 : 0 : animationDurationOnTouchEnd, cardViewArgs);
                }
            }
        }

        /// <summary>
        /// A swiped card rests at the signed swipe offset. A stacked card rests at its stack
        /// position times the step of card width × scaleRatio, defaulting to the top of the stack.
        /// A short stack adds 1.5 steps divided by its size: with a step of 17.5, the top of a
        /// 3-card stack sits at 35 and the top of a 2-card stack at 17.5 + 13.125 = 30.625.
        /// </summary>
        private double GetActualPosition(SfCardView cardView, int cardActualIndexInStack = -1, int stackedVisibleCardsCount = -1)
        {
            bool isRightDirectionSwipe = SwipeDirection == CardSwipeDirection.Right;
            if (cardView.IsSwiped)
            {
                return swipedCardTranslationX * (isRightDirectionSwipe ? 1 : -1);
            }
            else
            {
                stackedVisibleCardsCount = stackedVisibleCardsCount == -1 ? GetStackedVisibleCardsCount() : stackedVisibleCardsCount;
                cardActualIndexInStack = cardActualIndexInStack == -1 ? (stackedVisibleCardsCount - 1) : cardActualIndexInStack;
                double cardScaleWidth = cardView.Width * scaleRatio;
                double translationValue = cardActualIndexInStack * cardScaleWidth * (isRightDirectionSwipe ? 1 : -1);
                if (stackedVisibleCardsCount < VisibleCardsCount)
                {
                    var adjustingValue = cardScaleWidth * (1.0 / stackedVisibleCardsCount);
                    adjustingValue += (adjustingValue / 2);
                    translationValue += SwipeDirection == CardSwipeDirection.Right ? adjustingValue : -adjustingValue;
                }
                return translationValue;
            }
        }

        /// <summary>
        /// Hidden cards fade to opacity 0 and shrink to hiddenCardScale; swiped hidden cards
        /// instead keep scale 1 and move to twice the swipe offset.
        /// </summary>
        private void UpdateHiddenCards(SfCardView cardView, double hiddenCardScale, bool isRightDirection, out AnimationArgs cardViewArgs)
        {
            cardView.PrevOpacity = cardView.CurrentOpacity;
            cardView.CurrentOpacity = 0.0;
            cardView.PrevScale = cardView.CurrentScale;
            if (cardView.IsSwiped)
            {
                hiddenCardScale = 1.0;
                cardView.PrevTranslationX = cardView.CurrentTranslationX;
                cardView.CurrentTranslationX = 2 * (isRightDirection ? swipedCardTranslationX : -swipedCardTranslationX);
            }
            cardView.CurrentScale = hiddenCardScale;
            cardViewArgs = new AnimationArgs(cardView, cardView.IsSwiped, true, cardView.PrevOpacity != cardView.CurrentOpacity);
        }

        /// <summary>
        /// A normalised right swipe drags the top card; otherwise it drags the card just above it,
        /// the most recently swiped one. Returns null when that index has no card.
        /// </summary>
        private SfCardView GetCurrentSwipingCard(bool isSwipedRight)
        {
            var childCount = Children.Count;
            isSwipedRight = SwipeDirection == CardSwipeDirection.Right ? isSwipedRight : !isSwipedRight;
            return isSwipedRight ? VisibleCardIndex > -1 && VisibleCardIndex < childCount ? Children[VisibleCardIndex] as SfCardView : null : (VisibleCardIndex + 1) < childCount ? Children[VisibleCardIndex + 1] as SfCardView : null;
        }

        /// <summary>
        /// Only a normalised right swipe with a card above the top returns one, namely the card at
        /// index + 1.
        /// </summary>
        private SfCardView GetPreviouslySwipedCard(bool isSwipedRight)
        {
            if (VisibleCardIndex > -1 && VisibleCardIndex < Children.Count - 1)
            {
                isSwipedRight = SwipeDirection == CardSwipeDirection.Right ? isSwipedRight : !isSwipedRight;
                return isSwipedRight ? Children[VisibleCardIndex + 1] as SfCardView : null;
            }
            return null;
        }

        /// <summary>
        /// Adds the drag to the card's resting position and clamps the result between a lower limit
        /// and the swipe offset. A stacked card cannot move behind its resting spot, and a
        /// returning swiped card cannot pass the top card; with no top card, 1.5 steps is used. In
        /// Right mode with resting 35 and offset 397.5, a 500 drag gives 397.5 and a -50 drag gives
        /// 35.
        /// </summary>
        private double ValidateTranslationPosition(SfCardView cardView, bool isSwipedRight, double translateTo)
        {
            double boundaryLimit = 0.0;
            bool isSwipeDirectionRight = SwipeDirection == CardSwipeDirection.Right;
            var actualTranslationPosition = GetActualPosition(cardView);
            if (!cardView.IsSwiped)
            {
                boundaryLimit = actualTranslationPosition;
            }
            else
            {
                if (VisibleCardIndex > -1 && VisibleCardIndex < Children.Count)
                {
                    boundaryLimit = (Children[VisibleCardIndex] as SfCardView).CurrentTranslationX;
                }
                else
                {
                    boundaryLimit = cardView.Width * scaleRatio * (isSwipeDirectionRight ? 1 : -1);
                    boundaryLimit += boundaryLimit / 2;
                }
            }

            var validatedTranslateTo = actualTranslationPosition + translateTo;
            if (isSwipeDirectionRight)
            {
                return validatedTranslateTo < boundaryLimit ? boundaryLimit : validatedTranslateTo > swipedCardTranslationX ? swipedCardTranslationX : validatedTranslateTo;
            }
            else
            {
                return validatedTranslateTo > boundaryLimit ? boundaryLimit : validatedTranslateTo < -swipedCardTranslationX ? -swipedCardTranslationX : validatedTranslateTo;
            }
        }

        /// <summary>
        /// Raised only when there are subscribers and the arguments have been built.
        /// </summary>
        private void InvokeVisibleCardIndexChangingEvent()
        {
            if (VisibleCardIndexChanging != null && visibleCardIndexChangingEventArgs != null)
            {
                VisibleCardIndexChanging(this, visibleCardIndexChangingEventArgs);
            }
        }

        private void InvokeVisibleCardIndexChangedEvent()
        {
            if (VisibleCardIndexChanged != null && visibleCardIndexChangedEventArgs != null)
            {
                VisibleCardIndexChanged(this, visibleCardIndexChangedEventArgs);
            }
        }

        #endregion
    }
}
