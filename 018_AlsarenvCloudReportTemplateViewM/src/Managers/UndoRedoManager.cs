/*
 * Keeps a bounded history of edits to report template elements and replays them in either
 * direction. Callers record each edit as an UndoRedoOperation through AddUndoStack, which caps the
 * undo history and empties the redo history. Undo and Redo move one operation between the two
 * stacks and then apply it through DoUndo or DoRedo. Those two methods check whether OriginalValue
 * and NewValue are null to tell an addition, a deletion and a property change apart. Each stack
 * change these methods make raises StackChanged, and one shared instance is reachable through
 * Instance.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Managers
{
    public class UndoRedoManager
    {
        #region Singleton

        private static UndoRedoManager _instance;

        /// <summary>
        /// The instance is created on first access and reused after that; the public constructor
        /// still allows separate instances with their own stacks.
        /// </summary>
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

        #endregion Singleton

        #region Properties & Event

        public Stack<UndoRedoOperation> UndoStack { get; set; }

        public Stack<UndoRedoOperation> RedoStack { get; set; }

        public event EventHandler StackChanged;

        #endregion Properties & Event

        #region Field

        // デフォルトの変更管理数
        private readonly int _limitCount = 10;
        /// <summary>
        /// While false, AddUndoStack returns at once, leaving both stacks unchanged and raising no
        /// event.
        /// </summary>
        public bool CanAddUndoRedo = true;

        #endregion Field

        #region Constructor

        public UndoRedoManager()
        {
            UndoStack = new Stack<UndoRedoOperation>();
            RedoStack = new Stack<UndoRedoOperation>();
        }

        #endregion Constructor

        #region Public Functions

        /// <summary>
        /// Undo と Redo の Stack を クリア
        /// </summary>
        public void ClearStack()
        {
            UndoStack.Clear();
            RedoStack.Clear();
            StackChanged?.Invoke(this, EventArgs.Empty);
        }

        public void AddUndoStack(UndoRedoOperation undoReDoViewModel)
        {
            // Add Can Undo Redo Flag
            if (!CanAddUndoRedo)
            {
                return;
            }

            // Drops the oldest entry once the cap is reached. ToArray lists the top first, so with
            // 10 entries index 9 is the oldest; pushing indexes 8 down to 0 rebuilds the same
            // order with 9 entries, and the push below brings it back to 10.
            if (UndoStack.Count >= _limitCount)
            {
                //古いItemをなくす
                var undoRedoArray = UndoStack.ToArray();
                UndoStack.Clear();
                for (var i = undoRedoArray.Length - 2; i >= 0; i--)
                {
                    UndoStack.Push(undoRedoArray[i]);
                }
            }

            UndoStack.Push(undoReDoViewModel);
            // A new edit invalidates the redo history, so it is discarded.
            RedoStack.Clear();
            StackChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Undo()
        {
            if (UndoStack.Count > 0)
            {
                // A null entry is popped and dropped without being applied or raising
                // StackChanged.
                var undoItem = UndoStack.Pop();
                if (undoItem != null)
                {
                    // The operation moves to the redo stack before it is applied, so if DoUndo
                    // throws, it stays there and StackChanged is not raised.
                    RedoStack.Push(undoItem);
                    DoUndo(undoItem);
                    StackChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public void Redo()
        {
            if (RedoStack.Count > 0)
            {
                var redoItem = RedoStack.Pop();
                if (redoItem != null)
                {
                    UndoStack.Push(redoItem);
                    DoRedo(redoItem);
                    StackChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        #endregion Public Functions

        #region Private Functions

        /// <summary>
        /// Reapplies an operation: a deletion is deleted again, an addition is restored at each
        /// entry's Index, and a property change copies the first NewValue element onto
        /// RefrenceElement.
        /// </summary>
        private void DoRedo(UndoRedoOperation redoItem)
        {
            // null を設定した場合はundoをredoの状態にしない
            if (redoItem.OriginalValue == null && redoItem.NewValue == null)
            {
                return;
            }

            // 削除を行った操作をredo した場合
            if (redoItem.NewValue == null && redoItem.OriginalValue != null)
            {
                foreach (var element in redoItem.OriginalValue)
                {
                    ((IElement)element.Element).Delete();
                }
            }

            // 追加を行った操作をredoした場合
            if (redoItem.NewValue != null && redoItem.OriginalValue == null)
            {
                foreach (var element in redoItem.NewValue)
                {
                    ((IElement)element.Element).UnDelete(redoItem.IsHeaderEdit, element.Index);
                }
            }

            //　既存のElementの値を復活する場合
            if (redoItem.NewValue != null && redoItem.OriginalValue != null)
            {
                // Only the first NewValue entry is used; RefrenceElement is tried as an IElement
                // and then as an IReportTemplateDocument, and nothing happens if it is neither.
                var module = redoItem.RefrenceElement as IElement;
                if (module != null)
                {
                    module.UpdateElementProperty((IElement)redoItem.NewValue[0].Element);
                }
                else
                {
                    var templateDocumnet = redoItem.RefrenceElement as IReportTemplateDocument;
                    templateDocumnet?.UpdateElementProperty((IReportTemplateDocument)redoItem.NewValue[0].Element);
                }
            }
        }

        /// <summary>
        /// Reverses an operation, mirroring DoRedo.
        /// </summary>
        private void DoUndo(UndoRedoOperation undoItem)
        {
            if (undoItem.OriginalValue == null && undoItem.NewValue == null)
            {
                return;
            }

            // An addition is undone by deleting each added element.
            if (undoItem.OriginalValue == null && undoItem.NewValue != null)
            {
                foreach (var element in undoItem.NewValue)
                {
                    ((IElement)element.Element).Delete();
                }
            }

            // ノードの削除を行ってundoした場合
            if (undoItem.OriginalValue != null && undoItem.NewValue == null)
            {
                foreach (var element in undoItem.OriginalValue)
                {
                    ((IElement)element.Element).UnDelete(undoItem.IsHeaderEdit, element.Index);
                }
            }

            // 既存のElementの値を戻す場合
            if (undoItem.OriginalValue != null && undoItem.NewValue != null)
            {
                // A property change is undone by copying the first OriginalValue element back onto
                // RefrenceElement, with the same IElement-then-document fallback as DoRedo.
                var module = undoItem.RefrenceElement as IElement;
                if (module != null)
                {
                    module.UpdateElementProperty((IElement)undoItem.OriginalValue[0].Element);
                }
                else
                {
                    var templateDocumnet = undoItem.RefrenceElement as IReportTemplateDocument;
                    templateDocumnet?.UpdateElementProperty((IReportTemplateDocument)undoItem.OriginalValue[0].Element);
                }
            }
        }

        #endregion Private Functions
    }
}
