/*
 * Lays out one chat-list row as a two-row grid. Every part, including the tap command, is bound to
 * paths on the row's BindingContext.
 */
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    /// <summary>
    /// A row of the chat list: avatar, name, last message, time and unread count; a tap opens
    /// the chat (TabbedCommand of the ChatTabCellViewModel).
    /// </summary>
    public class ChatTabCell : TapGrid
    {
        public ChatTabCell()
        {
            Padding = new Thickness(10, 8);
            ColumnSpacing = 10;
            // Three columns: a fixed 48-unit avatar column, the name and summary taking the
            // remaining width, and a column sized to fit the time or the count.
            ColumnDefinitions.Add(new ColumnDefinition { Width = 48 });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var icon = new Image { WidthRequest = 48, HeightRequest = 48 };
            icon.SetBinding(Image.SourceProperty, new Binding("Icon", converter: new BytesToImageSourceConvertExtension()));
            // Spans column 0 and both rows (left 0, right 1, top 0, bottom 2), so the avatar stays
            // beside both lines of text.
            Children.Add(icon, 0, 1, 0, 2);
            var name = new Label { FontSize = 16, LineBreakMode = LineBreakMode.TailTruncation };
            name.SetBinding(Label.TextProperty, "Name");
            Children.Add(name, 1, 0);
            var summary = new Label { FontSize = 13, TextColor = Color.Gray, LineBreakMode = LineBreakMode.TailTruncation };
            summary.SetBinding(Label.TextProperty, "MessageSummary");
            Children.Add(summary, 1, 1);
            var time = new Label { FontSize = 12, TextColor = Color.Gray };
            time.SetBinding(Label.TextProperty, "LatestTime");
            Children.Add(time, 2, 0);
            // End alignment keeps the badge at the right of its cell, under the time.
            var count = new Label { FontSize = 12, TextColor = Color.White, BackgroundColor = Color.Red, HorizontalOptions = LayoutOptions.End, Padding = new Thickness(5, 0) };
            count.SetBinding(Label.TextProperty, "MessageCount");
            // Visibility follows MessageCount through the converter, separately from the badge
            // text.
            count.SetBinding(IsVisibleProperty, new Binding("MessageCount", converter: new CountToVisibleConverter()));
            Children.Add(count, 2, 1);
            // Taps run TabbedCommand from the BindingContext.
            this.SetBinding(CommandProperty, "TabbedCommand");
        }
    }
}
