/*
 * Edits static text with optional undo recording. DeleteSelectedText and InsertText only raise
 * events, so a view can apply deletions and insertions to its own selection.
 */
using System;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    /// <summary>
    /// StaticTextViewModel的定义
    /// </summary>
    public class StaticTextViewModel : AbstractTextViewModel<IStaticText>
    {
        public event EventHandler RemoveSelectedText;
        public event EventHandler InsertCopyText;

        public bool IsNeedUndo { get; set; }

        /// <summary>
        /// 静态文本
        /// </summary>
        public string Text
        {
            get => Element.Text;
            set
            {
                if (Element.Text != value)
                {
                    IsChanged = true;

                    var undoRedoOp = CreateUpdateElementUndoRedo(Element);
                    
                    Element.Text = value;

                    // An undo step is pushed only when IsNeedUndo (true from the constructor) and
                    // the element's IgnoreUndo are both true; otherwise the prepared operation is
                    // dropped and only the text changes.
                    if (IsNeedUndo && Element.IgnoreUndo)
                    {
                        undoRedoOp.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoRedoOp);
                    }

                    OnPropertyChanged(() => Text);
                }
            }
        }

        public string SelectionText { get; set; }

        public StaticTextViewModel(IStaticText element) : base(element)
        {
            IsNeedUndo = true;
        }

        private void Text_OnChanged(object sender, EventArgs e)
        {
            Text = Element.Text;

            OnPropertyChanged(() => Text);
        }

        protected override void DoDispose()
        {
            base.DoDispose();
        }

        public void DeleteSelectedText()
        {
            RemoveSelectedText?.Invoke(this, null);
        }

        public void InsertText(string text)
        {
            // The text travels as the event's sender with null arguments, so handlers must read it
            // from the sender parameter.
            InsertCopyText?.Invoke(text, null);
        }

        public void RemoveUndo()
        {
            // The count check skips the pop on an empty stack; otherwise the most recent undo
            // entry is discarded without being applied.
            if (_undoredoManager.UndoStack.Count > 0)
                _undoredoManager.UndoStack.Pop();
        }
    }
}
