/*
 * Holds one undo or redo step: the element lists before and after a change, a reference element
 * and a header-edit flag. Each UndoRedoElement pairs a report element with an index.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class UndoRedoOperation
    {
        public List<UndoRedoElement> OriginalValue { get; set; }
        public List<UndoRedoElement> NewValue { get; set; }
        public IReportElement RefrenceElement { get; set; }
        /// <summary>
        /// Neither constructor sets this flag, so it stays null unless it is assigned directly.
        /// </summary>
        public bool? IsHeaderEdit { get; set; }

        public UndoRedoOperation()
        {
        }

        public UndoRedoOperation(List<UndoRedoElement> originalValue,
            List<UndoRedoElement> newValue, IElement element = null)
        {
            OriginalValue = originalValue;
            NewValue = newValue;
            RefrenceElement = element;
        }
    }

    public class UndoRedoElement
    {
        public IReportElement Element { get; set; }
        /// <summary>
        /// The index defaults to -1 when the constructor is not given one.
        /// </summary>
        public int Index { get; set; }

        public UndoRedoElement(IReportElement element, int index = -1)
        {
            Element = element;
            Index = index;
        }
    }
}
