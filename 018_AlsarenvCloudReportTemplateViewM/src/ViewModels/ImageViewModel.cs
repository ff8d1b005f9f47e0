/*
 * Abstract base for view models over IImage elements. It exposes Stretch, Width and Height by
 * reading and writing the wrapped element directly. Width and Height changes mark the model
 * changed and record an undo operation; Stretch only raises notification.
 */
using System;
using System.Linq.Expressions;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public abstract class ImageViewModel<T> : InlineElementViewModel<T>, IImageViewModel
        where T : class, IImage
    {
        /// <summary>
        /// Width and Height changes of at most 0.0001 are ignored. For example, going from 100 to
        /// 100.00005 does nothing.
        /// </summary>
        private const double Tolerance = 0.0001;

        public ImageStretch Stretch
        {
            get => Element.Stretch;
            set
            {
                if (Element.Stretch != value)
                {
                    Element.Stretch = value;
                    OnPropertyChanged(() => Stretch);
                }
            }
        }

        public double Width
        {
            get { return Element.Width; }
            set
            {
                // The undo operation snapshots the element before the assignment. The post-change
                // clone is recorded and pushed only when IsChanging is false; otherwise the
                // operation is dropped and only the notification is raised.
                if (Math.Abs(Element.Width - value) > Tolerance)
                {
                    IsChanged = true;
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

        public double Height
        {
            get { return Element.Height; }
            set
            {
                if (Math.Abs(Element.Height - value) > Tolerance)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.Height = value;
                    if (!IsChanging)
                    {
                        undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoRedoOperation);
                    }

                    OnPropertyChanged(() => Height);
                }
            }
        }

        protected ImageViewModel(T element) : base(element)
        {
        }
    }
}
