// Stands in for Rg.Plugins.Popup: PopupPage is a ContentPage that PopupNavigation pushes as a modal page over the
// current page and pops again; the popup stack is the PopupPages on the application's modal stack.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

[assembly: XmlnsDefinition("clr-namespace:Rg.Plugins.Popup.Pages;assembly=Rg.Plugins.Popup", "Rg.Plugins.Popup.Pages")]

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
    }
}

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task RemovePageAsync(PopupPage page, bool animate = true);
    }

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new ModalPopupNavigation();

        private class ModalPopupNavigation : IPopupNavigation
        {
            private static INavigation Navigation => Application.Current.MainPage.Navigation;

            public IReadOnlyList<PopupPage> PopupStack =>
                Application.Current?.MainPage?.Navigation.ModalStack.OfType<PopupPage>().ToList() ?? new List<PopupPage>();

            public Task PushAsync(PopupPage page, bool animate = true) => Navigation.PushModalAsync(page, animate);

            public Task PopAsync(bool animate = true)
            {
                var top = PopupStack.LastOrDefault();
                return top == null ? Task.CompletedTask : RemovePageAsync(top, animate);
            }

            /// <summary>Pops the modal pages down to <paramref name="page"/>, then pushes back the ones above it.</summary>
            public async Task RemovePageAsync(PopupPage page, bool animate = true)
            {
                var stack = Navigation.ModalStack.ToList();
                var index = stack.IndexOf(page);
                if (index < 0)
                    return;
                for (var i = stack.Count - 1; i >= index; i--)
                    await Navigation.PopModalAsync(animate && i == index);
                for (var i = index + 1; i < stack.Count; i++)
                    await Navigation.PushModalAsync(stack[i], false);
            }
        }
    }
}

// Imported by the code, which uses nothing from them.
namespace Rg.Plugins.Popup
{
    public static class Popup
    {
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
    }
}
