/*
 * Builds Android property animations for card views from AnimationArgs and plays them all at once.
 * AnimateTo finds each card's native renderer view and turns its requested translation, scaling
 * and fading into one ObjectAnimator with a decelerating interpolator. Each animator is queued in
 * a shared list, which Animate then starts as a single AnimatorSet and empties. The last animator
 * created is kept in a field, and for translation-only args so are the card's native view and hide
 * flag, so that an end handler can set that view's alpha to zero after a dismiss. Density is read
 * from the first usable view and reused by later calls.
 */
using Android.Animation;
using Android.Views;
using System.Collections.Generic;
using Syncfusion.XForms.Cards;
using Xamarin.Forms.Platform.Android;
using Android.Views.Animations;
using System;

namespace Syncfusion.XForms.Android.Cards
{
    internal class AnimationExtension : IAnimate
    {
        #region Variables
        /// <summary>
        /// Holds only the batch built by the current AnimateTo call; Animate clears it right after
        /// starting the set.
        /// </summary>
        List<ObjectAnimator> objectAnimators = new List<ObjectAnimator>();
        /// <summary>
        /// The last animator created. Animate attaches the end handler to this one only, so with
        /// several args only the final card's animator carries it.
        /// </summary>
        ObjectAnimator objectAnimator;
        /// <summary>
        /// Stays zero until a view with a context is found. Translations are in density-independent
        /// units and are multiplied by this value: 100 units at density 2.5 gives 250 pixels.
        /// </summary>
        float density = 0.0f;
        /// <summary>
        /// Only translation-only args change this flag; other flag combinations leave the earlier
        /// value in place.
        /// </summary>
        bool hideCardOnDismissed;
        /// <summary>
        /// The view whose alpha OnAnimationEnd sets to zero. Like the hide flag, only
        /// translation-only args set it.
        /// </summary>
        View nativeCardView;
        #endregion

        #region Implementation
        /// <summary>
        /// Null args, args without a card, and cards whose renderer is not an Android view or has a
        /// zero handle are skipped. Animate still runs at the end and does nothing if no animator
        /// was queued.
        /// </summary>
        public void AnimateTo(double duration, params AnimationArgs[] animationArgs)
        {
            foreach(var animationArgs1 in animationArgs)
            {
                if(animationArgs1 !=null)
                {
                    var cardView1 = animationArgs1.CardView;
                    if (cardView1 != null)
                    {
                        var nativeCardView1 = Platform.GetRenderer(cardView1) as View;
                        var nativeView = nativeCardView1;
                        // A zero Handle means the managed view no longer has a Java object behind
                        // it, so it cannot be animated.
                        if(nativeCardView1!=null && nativeCardView1.Handle != IntPtr.Zero)
                        {
                            // Density is looked up only while it is still zero, so it is read once
                            // for the first usable view.
                            if (density == 0 && nativeView.Context != null)
                                density = nativeView.Context.Resources.DisplayMetrics.Density;
                            // Each flag combination creates a new animator; args with no flags
                            // are skipped.
                            if(animationArgs1.AllowTranslation && animationArgs1.AllowScaling && animationArgs1.AllowFading)
                            {
                                objectAnimator = ObjectAnimator.OfPropertyValuesHolder(nativeView, GetTranslationHolder(cardView1),GetScaleXHolder(cardView1), GetScaleYHolder(cardView1),GetAlphaHolder(cardView1));
                            }
                            else if(animationArgs1.AllowTranslation && animationArgs1.AllowScaling)
                            {
                                objectAnimator = ObjectAnimator.OfPropertyValuesHolder(nativeView, GetTranslationHolder(cardView1), GetScaleXHolder(cardView1), GetScaleYHolder(cardView1));
                            }
                            else if (animationArgs1.AllowScaling && animationArgs1.AllowFading)
                            {
                                objectAnimator = ObjectAnimator.OfPropertyValuesHolder(nativeView, GetScaleXHolder(cardView1), GetScaleYHolder(cardView1), GetAlphaHolder(cardView1));
                            }
                            else if (animationArgs1.AllowTranslation && animationArgs1.AllowFading)
                            {
                                objectAnimator = ObjectAnimator.OfPropertyValuesHolder(nativeView, GetTranslationHolder(cardView1),GetAlphaHolder(cardView1));
                            }
                            else if (animationArgs1.AllowTranslation)
                            {
                                objectAnimator = ObjectAnimator.OfPropertyValuesHolder(nativeView, GetTranslationHolder(cardView1));
                                // Only this branch records dismiss state. A dismiss that also
                                // scales or fades never hides the view when the animation ends.
                                hideCardOnDismissed = animationArgs1.HideOnDismiss;
                                nativeCardView = nativeView;
                            }
                            else if(animationArgs1.AllowScaling)
                            {
                                objectAnimator = ObjectAnimator.OfPropertyValuesHolder(nativeView,GetScaleXHolder(cardView1), GetScaleYHolder(cardView1));
                            }
                            else if (animationArgs1.AllowFading)
                            {
                                objectAnimator = ObjectAnimator.OfPropertyValuesHolder(nativeView, GetAlphaHolder(cardView1));
                            }
                            else
                            {
                                continue;
                            }
                            // The duration is truncated to a whole number when cast to long.
                            objectAnimator.SetDuration((long)duration);
                            objectAnimator.SetInterpolator(new DecelerateInterpolator());
                            objectAnimators.Add(objectAnimator);
                        }
                    }
                }
            }
            Animate();        
        }

        private PropertyValuesHolder GetTranslationHolder(SfCardView cardView)
        {
            // Moves translationX from the previous to the current offset, both scaled to pixels.
            // For example, previous 0 and current 120 at density 2 animate from 0 to 240.
            return PropertyValuesHolder.OfFloat("translationX", (float)cardView.PrevTranslationX * density, (float)cardView.CurrentTranslationX * density);
        }

        private PropertyValuesHolder GetScaleXHolder(SfCardView cardView)
        {
            // Given only one value, the animator starts from the view's present scaleX and ends at
            // CurrentScale.
            return PropertyValuesHolder.OfFloat("scaleX", (float)cardView.CurrentScale);
        }

        private PropertyValuesHolder GetScaleYHolder(SfCardView cardView)
        {
            return PropertyValuesHolder.OfFloat("scaleY",(float)cardView.CurrentScale);
        }

        private PropertyValuesHolder GetAlphaHolder(SfCardView cardView)
        {
            // Opacity is not scaled by density; the view fades from the previous opacity to the
            // current one.
            return PropertyValuesHolder.OfFloat("alpha", (float)cardView.PrevOpacity,(float)cardView.CurrentOpacity);
        }

        private void Animate()
        {
            var animatorSet = new AnimatorSet();
            if (objectAnimators.Count > 0)
            {
                Animator[] animatorArray = null;
                var animators = objectAnimators.ToArray();
                animatorArray = animators;
                // The handler goes on the last animator only. All animators share one duration and
                // start together, so it fires when the batch finishes.
                if (hideCardOnDismissed)
                {
                    objectAnimator.AnimationEnd += OnAnimationEnd;
                }
                animatorSet.PlayTogether(animatorArray);
                animatorSet.Start();
                // The set has already received its own array, so clearing the list here does not
                // affect the running animation.
                objectAnimators.Clear();
                animatorArray = null;
            }
        }

        private void OnAnimationEnd(object sender, EventArgs e)
        {
            // The view is touched only while it still has a native handle. The handler is removed
            // only inside this branch, so each hide is matched to one subscription.
            if (nativeCardView != null && nativeCardView.Handle!=IntPtr.Zero)
            {
                nativeCardView.Alpha = 0;
                objectAnimator.AnimationEnd -= OnAnimationEnd;
            }
        }
        #endregion
    }
}
