/*
 * Internal text input offering a string item list shown in one of two display styles.
 */
using System.Collections.Generic;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    internal interface IMultiSelected : ITextElement, IInLineElemnt, IElement, IReportElement, IInputElement
    {
        SelectorDisplayStyle DisplayStyle { get; set; }
        List<string> Items { get; set; }
    }
}
