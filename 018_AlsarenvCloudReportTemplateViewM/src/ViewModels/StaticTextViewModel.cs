/*
 * Edits a static text element, can record undo entries for text changes, and lets the view carry
 * out selection edits through events.
 */
using System;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class StaticTextViewModel : AbstractTextViewModel<IStaticText>
    {

        public bool IsNeedUndo { get; set; }
        public string Text
        {
            get => Element.Text;
            set
            {
                if (Element.Text != value)
                {
                    IsChanged = true;
                    var undoOperations = CreateUpdateElementUndoRedo(Element);
                    Element.Text = value;
                    // An undo entry is pushed only when both IsNeedUndo (true from the
                    // constructor) and the element's IgnoreUndo are set; otherwise the prepared
                    // operation is dropped.
                    if (IsNeedUndo && Element.IgnoreUndo)
                    {
                        undoOperations.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoOperations);
                    }
                    OnPropertyChanged(() => Text);
                }
            }
        }

        public string SelectionText
        {
            get;set;
        }

        public event EventHandler RemoveSelectedText;
        public event EventHandler InsertCopyText;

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
            // Raised with this view model as sender and null event args.
            RemoveSelectedText?.Invoke(this, null);
        }

        public void InsertText(string text)
        {
            // The inserted text is passed as the event sender with null args, so handlers must
            // read it from sender.
            InsertCopyText?.Invoke(text, null);
        }

        public void RemoveUndo()
        {
            // Discards the newest undo entry, if any; an empty stack is left alone.
            if (_undoredoManager.UndoStack.Count > 0)
                _undoredoManager.UndoStack.Pop();
        }
    }
}
