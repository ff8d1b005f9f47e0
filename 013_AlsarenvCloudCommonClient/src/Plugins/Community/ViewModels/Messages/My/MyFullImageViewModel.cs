/*
 * Reads full-size image bytes from a local path once, at construction. A missing file leaves
 * DisplayImage null, and IsLoading is set false because nothing loads later.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
    internal class MyFullImageViewModel: ViewModel, IFullImageViewModel
	{
        public byte[] DisplayImage { get; }
        public bool IsLoading { get; }
        public MyFullImageViewModel(String imagePath)
        {
            IsLoading = false;
            if (File.Exists(imagePath))
            {
                DisplayImage = File.ReadAllBytes(imagePath);
            }
        }
	}
}
