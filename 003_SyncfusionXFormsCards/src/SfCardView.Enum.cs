using System;

namespace Syncfusion.XForms.Cards
{
    #region Enums
    /// <summary>
    /// Specifies the direction when card is dismissed.
    /// </summary>
    /// <example>
    /// [Xaml]
    /// <cards:SfCardView
    ///     x:Name="cardView"
    ///     Grid.Row="0"
    ///     Margin="5"
    ///     HorizontalOptions="FillAndExpand"
    ///     SwipeToDismiss="true"
    ///     VerticalOptions="FillAndExpand">
    /// </cards:SfCardView>
    ///
    /// [C#]
    /// SfCardView cardView = new SfCardView()
    /// {
    ///     SwipeToDismiss = true,
    ///     VerticalOptions = LayoutOptions.FillAndExpand,
    ///     HorizontalOptions = LayoutOptions.FillAndExpand,
    ///     Margin = 5
    /// };
    /// cardView.Dismissed += OnDismissed;
    /// private void OnDismissed(object sender, DismissedEventArgs args)
    /// {
    ///     activityIndicator1.IsRunning = true;
    ///     if (args.DismissDirection == DismissDirection.Right)
    ///     {
    ///         label.Text = "Shortlisted to the next round!!!";
    ///     }
    ///     else
    ///     {
    ///         label.Text = "Rejected... Not lucky this time.";
    ///     }
    ///     Device.BeginInvokeOnMainThread(async () =>
    ///     {
    ///         await Task.Delay(2000);
    ///         activityIndicator1.IsRunning = false;
    ///         label.Text = "Just swipe left or right to submit your feedback";
    ///     });
    /// }
    /// </example>
    /// <remarks>
    /// SfCardView is a slider control, that supports the sliding state of a control.
    /// Swipe this control based on the direction and shows the appropriate message.
    /// </remarks>
    public enum CardSwipeDirection
    {
        /// <summary>
        /// This type is separate from DismissDirection, which is what DismissingEventArgs and
        /// DismissedEventArgs report. The two share member names, but their values need a cast to
        /// convert between them. Left is declared first, so default(CardSwipeDirection) is Left.
        /// </summary>
        Left,
        Right
    }

    /// <summary>
    /// Indicates the direction from where the card is swiped.
    /// </summary>
    /// <example>
    /// [Xaml]
    /// <cards:SfCardView
    ///     x:Name="cardView"
    ///     Grid.Row="0"
    ///     Margin="5"
    ///     HorizontalOptions="FillAndExpand"
    ///     SwipeToDismiss="true"
    ///     VerticalOptions="FillAndExpand">
    /// </cards:SfCardView>
    ///
    /// [C#]
    /// SfCardView cardView = new SfCardView()
    /// {
    ///     SwipeToDismiss = true,
    ///     VerticalOptions = LayoutOptions.FillAndExpand,
    ///     HorizontalOptions = LayoutOptions.FillAndExpand,
    ///     Margin = 5
    /// };
    /// cardView.Dismissed += OnDismissed;
    /// private void OnDismissed(object sender, DismissedEventArgs args)
    /// {
    ///     activityIndicator1.IsRunning = true;
    ///     if (args.DismissDirection == DismissDirection.Right)
    ///     {
    ///         label.Text = "Shortlisted to the next round!!!";
    ///     }
    ///     else
    ///     {
    ///         label.Text = "Rejected... Not lucky this time.";
    ///     }
    ///     Device.BeginInvokeOnMainThread(async () =>
    ///     {
    ///         await Task.Delay(2000);
    ///         activityIndicator1.IsRunning = false;
    ///         label.Text = "Just swipe left or right to submit your feedback";
    ///     });
    /// }
    /// </example>
    /// <remarks>
    /// Execute the dismissed card based on its directions, which can be shown the appropriate message from the code behind file.
    /// </remarks>
    public enum DismissDirection { Left, Right }
    #endregion
}
