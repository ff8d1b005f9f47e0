/*
 * Describes one undoable edit as lists of element snapshots taken before and after it, which
 * UndoRedoManager reads by shape. A null OriginalValue means an addition, a null NewValue means a
 * deletion, and both set means a property change applied to RefrenceElement from the first
 * snapshot.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
	public class UndoRedoOperation
	{
		public List<UndoRedoElement> OriginalValue { get; set; }
		public List<UndoRedoElement> NewValue { get; set; }
		public IReportElement RefrenceElement { get; set; }
		/// <summary>
		/// This is passed on to UnDelete when deleted elements are restored.
		/// </summary>
		public bool? IsHeaderEdit { get; set; }

		public UndoRedoOperation()
		{

		}
		public UndoRedoOperation(List<UndoRedoElement> originalValue, List<UndoRedoElement> newValue, IElement element = null)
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
		/// This is the position used by UnDelete when the element is restored; it defaults to -1.
		/// </summary>
		public int Index { get; set; }

		public UndoRedoElement(IReportElement element, int index = -1)
		{
			Element = element;
			Index = index;
		}
	}
}
