/*
 * An image message with preview bytes, a tap event and a factory for its full-image view.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces
{
    internal interface IImageMessageViewModel
    {
        byte[] PreviewImage { get; }

        event EventHandler ImageTapped;

        IFullImageViewModel CreateFullImage();
    }
}
