using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    /// <summary>
    /// The "add contacts" row at the top of the new friends list; a tap runs Command.
    /// </summary>
    public class AddContactsCenterItem : TabbedView
    {
        public AddContactsCenterItem()
        {
            BackgroundColor = Color.White;
            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(20, 10),
                Spacing = 10,
                Children =
                {
                    new Image { Source = ImageResourceHelper.GetImageSource("AddFriend"), WidthRequest = 40, HeightRequest = 40 },
                    new Label { Text = TranslateHelper.Translate("AddContacts"), VerticalOptions = LayoutOptions.Center }
                }
            };
        }
    }

    /// <summary>
    /// The place of the device camera's own picture in a call: black, as this view shows no
    /// picture by itself (the platform draws the preview over it).
    /// </summary>
    public class CameraView : ContentView
    {
        public CameraView()
        {
            Content = new BoxView { Color = Color.Black };
        }
    }
}
