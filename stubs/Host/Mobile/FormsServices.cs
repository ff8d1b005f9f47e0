// Stands in for the Android head's DependencyService implementations (Utilities/CustomHandler.cs HandlerService,
// Utilities/ImageSizeHelper.cs): the busy pop-ups of MainDispatcher.DoModalAction on the UI loop, and image sizes
// read by SkiaSharp. The start registers both.
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using Xamarin.Forms;
using Alsaren.vCloud.Mobile.Interface;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Pages;

namespace Stubs.Host.Mobile
{
    public class HandlerService : IHandlerService
    {
        private readonly ConcurrentDictionary<string, ModalActionPage> _pages = new ConcurrentDictionary<string, ModalActionPage>();

        // 1 shows the busy pop-up of that description, 2 removes it (MainDispatcher.ShowModalPage/HideModalPage).
        public void SendCustomMessage(int what, string msg)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (what == MainDispatcher.ShowModalPage)
                {
                    // A description already shown keeps its one page on the popup stack.
                    var page = _pages.GetOrAdd(msg ?? string.Empty, d => new ModalActionPage(d));
                    if (!PopupNavigation.Instance.PopupStack.Contains(page))
                    {
                        await PopupNavigation.Instance.PushAsync(page);
                    }
                }
                else if (what == MainDispatcher.HideModalPage && _pages.TryRemove(msg ?? string.Empty, out var page) &&
                         PopupNavigation.Instance.PopupStack.Contains(page))
                {
                    await PopupNavigation.Instance.RemovePageAsync(page);
                }
            });
        }
    }

    public class ImageSizeHelper : IImageSizeHelper
    {
        public Size GetImageSize(string url)
        {
            if (string.IsNullOrEmpty(url) || !File.Exists(url))
            {
                return new Size(0, 0);
            }

            return GetImageSize(File.ReadAllBytes(url));
        }

        public Size GetImageSize(byte[] bytes)
        {
            using (var codec = bytes == null || bytes.Length == 0 ? null : SKCodec.Create(new MemoryStream(bytes)))
            {
                return codec == null ? new Size(0, 0) : new Size(codec.Info.Width, codec.Info.Height);
            }
        }

        // No video decoder on this machine: the size is unknown, as on Android when the retriever fails.
        public Size GetVideoSize(string url)
        {
            return new Size(0, 0);
        }
    }
}
