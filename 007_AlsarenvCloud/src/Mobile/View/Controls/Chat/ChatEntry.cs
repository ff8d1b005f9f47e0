/*
 * Entry subclass for chat input whose constructor only calls Entry's.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    internal class ChatEntry : Entry
    {
        public ChatEntry() : base()
        {
        }

    }
}
