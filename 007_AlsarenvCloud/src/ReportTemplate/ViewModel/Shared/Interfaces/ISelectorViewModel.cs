/*
 * Merges the text-styling and input-element contracts into one selector element, adding its string
 * items, a display style and a flag for showing that style.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces
{
    public interface ISelectorViewModel : ITextViewModel, IElementViewModel, IViewModel, IDisposable,
        IInputElementViewModel
    {
        SelectorDisplayStyle DisplayStyle { get; set; }
        List<string> Items { get; set; }
        bool ShowDisplayStyle { get; set; }
    }
}
