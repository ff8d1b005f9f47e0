/*
 * Disposable gallery page contract: it exposes the selected image paths, whether several images
 * may be picked, and an OK command.
 */
#region using

using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;

#endregion

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IGalleryPageViewModel : IPageViewModel, IDisposable
    {
        ButtonCommand OkCommand { get; }

        List<string> SelectedImagePaths { get; }

        bool IsMultiPick { get; }

    }
}
