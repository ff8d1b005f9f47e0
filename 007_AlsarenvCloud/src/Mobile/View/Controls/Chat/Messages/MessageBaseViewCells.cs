using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.My
{
    /// <summary>
    /// The base of the cells of messages the user sent.
    /// </summary>
    public class MyMessageBaseViewCell : ViewCell
    {
    }
}

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other
{
    /// <summary>
    /// The base of the cells of messages other users sent.
    /// </summary>
    public class UserMessageBaseViewCell : ViewCell
    {
    }
}
