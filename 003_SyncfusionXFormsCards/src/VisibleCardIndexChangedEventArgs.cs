using System;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    ///  Event arguments for VisibleCardIndexChanging event.
    /// </summary>
    public class VisibleCardIndexChangingEventArgs : Syncfusion.XForms.Core.CancelEventArgs
    {
        /// <summary>
        /// Gets the currently visible card.
        /// </summary>
        public SfCardView OldCard { get; internal set; }

        /// <summary>
        /// Gets the card which will be visible after transition.
        /// </summary>
        public SfCardView NewCard { get; internal set; }
    }

    /// <summary>
    ///  Event arguments for VisibleCardIndexChanged event.
    /// </summary>
    public class VisibleCardIndexChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the previously visible card.
        /// </summary>
        public SfCardView OldCard { get; internal set; }

        /// <summary>
        /// Gets the card visible currently.
        /// </summary>
        public SfCardView NewCard { get; internal set; }
    }

    /// <summary>
    /// Event arguments for Dismissing event.
    /// </summary>
    public class DismissingEventArgs : Syncfusion.XForms.Core.CancelEventArgs
    {
        /// <summary>
        /// Gets the dismissed direction.
        /// </summary>
        public DismissDirection DismissDirection { get; internal set; }
    }

    /// <summary>
    /// Event arguments for Dismissed event.
    /// </summary>
    public class DismissedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the dismissed direction.
        /// </summary>
        public DismissDirection DismissDirection { get; internal set; }
    }


    /// <summary>
    /// Class for animation properties
    /// </summary>
    internal class AnimationArgs
    {
        /// <summary>
        /// Carries one card's animation settings; each Allow flag turns on one kind of motion, so
        /// false leaves that property of the card as it is during the animation.
        /// </summary>
        internal AnimationArgs(SfCardView cardView, bool allowTranslation, bool allowScaling, bool allowFading = false, bool hideOnDismiss = false)
        {
            // The card is stored as given, with no null check, so a null card reaches whatever
            // code runs the animation.
            this.CardView = cardView;
            // The three flags are independent: any mix of translation, scaling and fading is
            // allowed, including all false.
            this.AllowTranslation = allowTranslation;
            this.AllowScaling = allowScaling;
            this.AllowFading = allowFading;
            // AllowFading and HideOnDismiss default to false: callers that omit them leave the
            // card's opacity alone and keep it visible once its animation ends.
            this.HideOnDismiss = hideOnDismiss;
        }

        /// <summary>
        /// Gets and sets the card view.
        /// </summary>
        internal SfCardView CardView { get; set; }

        /// <summary>
        /// Gets and sets whether translation allowed for animation
        /// </summary>
        internal bool AllowTranslation { get; set; }

        /// <summary>
        /// Gets and sets whether scale allowed for animation
        /// </summary>
        internal bool AllowScaling { get; set; }

        /// <summary>
        /// Gets and sets whether fade allowed for animation
        /// </summary>
        internal bool AllowFading { get; set; }

        /// <summary>
        /// Gets and sets whether to hide card after animation
        /// </summary>
        internal bool HideOnDismiss { get; set; }
    }
}
