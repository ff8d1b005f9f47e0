/*
 * Adds image sizing to the element contract: a stretch mode plus a width and height as doubles.
 */
using System;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces
{
    public interface IImageViewModel : IElementViewModel, IViewModel, IDisposable
    {
        ImageStretch Stretch { get; set; }
        double Width { get; set; }
        double Height { get; set; }
    }
}
