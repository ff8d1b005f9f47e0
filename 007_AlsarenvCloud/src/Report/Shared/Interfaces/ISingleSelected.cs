/*
 * Public text input with a string item list and a display style, the same members IMultiSelected
 * has.
 */
using System.Collections.Generic;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    public interface ISingleSelected : ITextElement, IInLineElemnt, IElement, IReportElement, IInputElement
    {
        SelectorDisplayStyle DisplayStyle { get; set; }
        List<string> Items { get; set; }
    }
}
