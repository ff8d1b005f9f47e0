// Stands in for Rg.Plugins.Popup: PopupPage is a ContentPage that PopupNavigation shows over the current page on a
// stack of its own, apart from the application's modal stack (so popping a modal page never takes a popup), as the
// package's platform layer does; a popup appears as it is pushed and disappears as it is removed. A screen shows the top popup over the pages (PopupStack).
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

        // Back on a popup is PopupNavigation's to handle: a popup page pops no modal page.
        protected override bool OnBackButtonPressed() => false;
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
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        private class PopupStackNavigation : IPopupNavigation
        {
            private readonly List<PopupPage> _stack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack
            {
                get { lock (_stack) return _stack.ToList(); }
            }

            public Task PushAsync(PopupPage page, bool animate = true)
            {
                lock (_stack)
                    _stack.Add(page);
                page.Parent = Application.Current;
                page.SendAppearing();
                return Task.CompletedTask;
            }

            public Task PopAsync(bool animate = true)
            {
                var top = PopupStack.LastOrDefault();
                return top == null ? Task.CompletedTask : RemovePageAsync(top, animate);
            }

            public Task RemovePageAsync(PopupPage page, bool animate = true)
            {
                bool removed;
                lock (_stack)
                    removed = _stack.Remove(page);
                if (removed)
                {
                    page.SendDisappearing();
                    page.Parent = null;
                }
                return Task.CompletedTask;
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
