/*
 * Image-picking page model exposing a confirm command, the chosen image paths and whether several
 * images may be picked.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    internal interface IGalleryPageViewModel : IPageViewModel
    {
        ButtonCommand OkCommand { get; }

        List<string> SelectedImagePaths { get; }

        bool IsMultiPick { get; }
    }
}
