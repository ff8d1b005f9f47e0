/*
 * Shows and hides ModalActionPage popups on the main thread. HandlerService creates one
 * CustomHandler bound to the main looper on first use and posts messages to it. Each message's
 * what code selects the action, and its text both labels the page and keys it in _pages.
 */
using System.Collections.Concurrent;
using System.Linq;
using Android.OS;
using Java.Lang;
using Rg.Plugins.Popup.Services;
using Alsaren.vCloud.Mobile.Interface;
using Alsaren.vCloud.Mobile.View.Pages;

namespace vCloud.Android.Utilities;

public class CustomHandler : Handler
{
    /// <summary>
    /// Maps each description to the page shown for it, so a later close message with the same text
    /// finds that page.
    /// </summary>
    private ConcurrentDictionary<string, ModalActionPage> _pages = new();
    public CustomHandler() : base(Looper.MainLooper)
    {
    }

    public override async void HandleMessage(Message msg)
    {
        base.HandleMessage(msg);

        if (msg.What == 1)
        {
            var description = msg.Obj?.ToString();
            var page = _pages.GetOrAdd(description, new ModalActionPage(description));
            // A page already on the popup stack is not pushed again, so repeated show messages for
            // one description show it once.
            if (!PopupNavigation.Instance.PopupStack.Contains(page))
            {
                await PopupNavigation.Instance.PushAsync(page);
            }
        }

        if (msg.What == 2)
        {
            var description = msg.Obj?.ToString();
            // The entry is removed even when the page is no longer on the stack.
            if (_pages.TryRemove(description, out var page))
            {
                if (PopupNavigation.Instance.PopupStack.Contains(page))
                {
                    await PopupNavigation.Instance.RemovePageAsync(page);
                }
            }
        }
    }

    public void SendCustomMessage(int what, string msg)
    {
        var customMsg = ObtainMessage();
        customMsg.What = what;
        customMsg.Obj = msg;
        SendMessage(customMsg);
    }
}

public class HandlerService : IHandlerService
{
    private CustomHandler _handler;
    public void SendCustomMessage(int what, string msg)
    {
        if (_handler == null)
        {
            // The handler is created on first use, after which every message goes through it.
            _handler = new CustomHandler();
        }

        _handler.SendCustomMessage(what, msg);
    }
}
