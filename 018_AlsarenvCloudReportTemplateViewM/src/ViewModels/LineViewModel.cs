/*
 * View model for a Line shape. It exposes the line's Width and BorderStyle from the element, and
 * each change is recorded as an undo operation before property notification is raised.
 */
using System;
using System.Linq.Expressions;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public  class LineViewModel : ShapeViewModel<Line>
    {
        private const double Tolerance = 0.0001;

        /// <summary>
        /// Differences of at most 0.0001 are ignored. The undo operation is pushed only when
        /// IsChanging is false.
        /// </summary>
        public double Width
        {
            get { return Element.Width; }
            set
            {
                if (Math.Abs(Element.Width - value) > Tolerance)
                {
                    
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.Width = value;
                    if (!IsChanging)
                    {
                        undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoRedoOperation);
                    }

                    OnPropertyChanged(() => Width);
                }
            }
        }

        /// <summary>
        /// Every differing value pushes an undo operation, whatever IsChanging is.
        /// </summary>
        public RTBorderStyle BorderStyle
        {
            get { return Element.BorderStyle; }
            set
            {
                if (value != Element.BorderStyle)
                {
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.BorderStyle = value;

                    undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOperation);
                    OnPropertyChanged(() => BorderStyle);
                }
            }
        }

        public LineViewModel(Line element) : base(element)
        {
        }
    }
}
