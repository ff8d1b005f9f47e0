/*
 * Keeps undo and redo history for report template edits in two stacks on one shared lazily created
 * instance. AddUndoStack records an operation, caps the history at ten, and empties redo. Undo and
 * Redo move an operation between the stacks and then apply it. The shape of an operation decides
 * the action: only new elements means add, only original elements means delete, and both means a
 * property change. StackChanged fires after each change to the stacks, so the UI can refresh.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Managers
{
    public class UndoRedoManager
    {
        private static UndoRedoManager _instance;
        /// <summary>
        /// This is the maximum number of operations kept in UndoStack.
        /// </summary>
        private readonly int _limitCount = 10;

        public static UndoRedoManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UndoRedoManager();
                }

                return _instance;
            }
        }

        public Stack<UndoRedoOperation> UndoStack { get; set; }

        public Stack<UndoRedoOperation> RedoStack { get; set; }

        /// <summary>
        /// While this is false, AddUndoStack ignores new operations and leaves both stacks and the
        /// redo history unchanged.
        /// </summary>
        public bool CanAddUndoRedo = true;

        public UndoRedoManager()
        {
            UndoStack = new Stack<UndoRedoOperation>();
            RedoStack = new Stack<UndoRedoOperation>();
        }

        public void ClearStack()
        {
            UndoStack.Clear();
            RedoStack.Clear();
            StackChanged?.Invoke(this, EventArgs.Empty);
        }

        public void AddUndoStack(UndoRedoOperation undoReDoViewModel)
        {
            if (!CanAddUndoRedo) return;

            // Stack.ToArray lists items from top to bottom, so pushing from index Length-2 down to
            // 0 rebuilds the stack in its old order without the bottom entry. For example, with
            // ten entries the oldest is dropped, and after the push there are ten again.
            if (UndoStack.Count >= _limitCount)
            {
                var temp = UndoStack.ToArray();
                UndoStack.Clear();
                for (var i = temp.Length - 2; i >= 0; i--)
                {
                    UndoStack.Push(temp[i]);
                }
            }
            UndoStack.Push(undoReDoViewModel);
            // A new edit makes the stored redo history invalid.
            RedoStack.Clear();
            StackChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Undo()
        {
            if (UndoStack.Count <= 0) return;

            var item = UndoStack.Pop();
            if (item == null) return;
            // The item goes on the redo stack before it is applied, so a later Redo can replay it.
            RedoStack.Push(item);

            DoUndo(item);
            StackChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Redo()
        {
            if (RedoStack.Count <= 0) return;

            var item = RedoStack.Pop();
            if (item == null) return;
            UndoStack.Push(item);

            DoRedo(item);
            StackChanged?.Invoke(this, EventArgs.Empty);
        }

        private void DoRedo(UndoRedoOperation redoItem)
        {
            // Redo replays the original change: a deletion deletes the original elements again, an
            // addition restores the new elements at their stored Index, and a property change
            // copies NewValue[0] onto the reference element.
            if (redoItem.OriginalValue == null && redoItem.NewValue == null) return;
            if (redoItem.NewValue == null && redoItem.OriginalValue != null)
            {
                foreach (var element in redoItem.OriginalValue)
                {
                    ((IElement)element.Element).Delete();
                }
            }
            else if (redoItem.NewValue != null && redoItem.OriginalValue == null)
            {
                foreach (var element in redoItem.NewValue)
                {
                    ((IElement)element.Element).UnDelete(redoItem.IsHeaderEdit, element.Index);
                }
            }
            else if (redoItem.NewValue != null && redoItem.OriginalValue != null)
            {
                // Only the first snapshot is used, and only when the reference is an IElement or
                // an IReportTemplateDocument; any other reference leaves everything as it is.
                if (redoItem.RefrenceElement is IElement)
                {
                    ((IElement)redoItem.RefrenceElement).UpdateElementProperty((IElement)redoItem.NewValue[0].Element);
                }
                else if (redoItem.RefrenceElement is IReportTemplateDocument)
                {
                    ((IReportTemplateDocument)redoItem.RefrenceElement).UpdateElementProperty((IReportTemplateDocument)redoItem.NewValue[0].Element);
                }
            }
        }

        private void DoUndo(UndoRedoOperation undoItem)
        {
            // Undo is the mirror of DoRedo: an addition is undone by deleting the new elements, a
            // deletion by restoring the original ones, and a property change by copying
            // OriginalValue[0] back.
            if (undoItem.OriginalValue == null && undoItem.NewValue == null) return;
            if (undoItem.OriginalValue == null && undoItem.NewValue != null)
            {
                foreach (var element in undoItem.NewValue)
                {
                    ((IElement)element.Element).Delete();
                }
            }
            else if (undoItem.OriginalValue != null && undoItem.NewValue == null)
            {
                foreach (var element in undoItem.OriginalValue)
                {
                    ((IElement)element.Element).UnDelete(undoItem.IsHeaderEdit, element.Index);
                }
            }
            else if (undoItem.OriginalValue != null && undoItem.NewValue != null)
            {
                if (undoItem.RefrenceElement is IElement)
                {
                    ((IElement)undoItem.RefrenceElement).UpdateElementProperty((IElement)undoItem.OriginalValue[0].Element);
                }
                else if (undoItem.RefrenceElement is IReportTemplateDocument)
                {
                    ((IReportTemplateDocument)undoItem.RefrenceElement).UpdateElementProperty((IReportTemplateDocument)undoItem.OriginalValue[0].Element);
                }
            }
        }

        public event EventHandler StackChanged;
    }
}
