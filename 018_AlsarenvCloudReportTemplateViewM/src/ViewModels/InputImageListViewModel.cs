/*
 * View model for an image-list input block. Layout properties (column count, image size, border,
 * background, gap) write through to the InputImageList element, and each change records an undo
 * operation. The optional ImageListElementValue carries the images. When it is present, the
 * constructor calls Initialize and then subscribes OnImageListValueChanged; both are empty here,
 * leaving subclasses to fill Images. The element's ColumnChanged is re-raised as OnColumnChanged,
 * and DoDispose detaches the list-value handler.
 */
using System;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public  class InputImageListViewModel : BlockViewModel<InputImageList>,
        IInputElementViewModel
    {
        private const double Tolerance = 0.0001;
        /// <summary>
        /// May be null. In that case Images stays empty and no list-change handler is attached.
        /// </summary>
        protected ImageListElementValue ElementValue { get; }

        /// <summary>
        /// Raised with EventArgs.Empty and this as sender whenever the element raises
        /// ColumnChanged.
        /// </summary>
        public event EventHandler OnColumnChanged;

        /// <summary>
        /// Column, HasImageBorder, TransparentBackground and HasGap always push their undo
        /// operation. ImageWidth and ImageHeight skip the push while IsChanging is true. Each
        /// setter snapshots before the assignment and clones after it.
        /// </summary>
        public int Column
        {
            get { return Element.Column; }
            set
            {
                if (Element.Column != value)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.Column = value;
                    undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOperation);
                    OnPropertyChanged(() => Column);
                }
            }
        }

        public double ImageWidth
        {
            get { return Element.ImageWidth; }
            set
            {
                // Differences of at most 0.0001 are treated as no change.
                if (Math.Abs(Element.ImageWidth - value) > Tolerance)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.ImageWidth = value;
                    if (!IsChanging)
                    {
                        undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoRedoOperation);
                    }

                    OnPropertyChanged(() => ImageWidth);
                }
            }
        }

        public double ImageHeight
        {
            get { return Element.ImageHeight; }
            set
            {
                if (Math.Abs(Element.ImageHeight - value) > Tolerance)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.ImageHeight = value;
                    if (!IsChanging)
                    {
                        undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoRedoOperation);
                    }

                    OnPropertyChanged(() => ImageHeight);
                }
            }
        }

        /// <summary>
        /// Created empty in the constructor; subclass code is expected to populate it.
        /// </summary>
        public ObservableCollection<ImageItemViewModel> Images { get; }

        /// <summary>
        /// Plain flag with no change notification, and it is not stored on the element.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public bool HasImageBorder
        {
            get { return Element.HasImageBorder; }
            set
            {
                if (Element.HasImageBorder != value)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.HasImageBorder = value;
                    undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOperation);
                    OnPropertyChanged(() => HasImageBorder);
                }
            }
        }

        public bool TransparentBackground
        {
            get { return Element.TransparentBackground; }
            set
            {
                if (Element.TransparentBackground != value)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.TransparentBackground = value;
                    undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOperation);
                    OnPropertyChanged(() => TransparentBackground);
                }
            }
        }

        public bool HasGap
        {
            get { return Element.HasGap; }
            set
            {
                if (Element.HasGap != value)
                {
                    IsChanged = true;
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.HasGap = value;
                    undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOperation);
                    OnPropertyChanged(() => HasGap);
                }
            }
        }

        public InputImageListViewModel(InputImageList element, ImageListElementValue elementValue) : base(element)
        {
            IsElementTagRequired = true;
            ElementValue = elementValue;
            Images = new ObservableCollection<ImageItemViewModel>();
            if (ElementValue != null)
            {
                // Initialize is virtual and called from the constructor. An override runs with
                // ElementValue already set, but before any derived constructor body and before
                // list-change events are subscribed.
                Initialize();

                ElementValue.ListValueChanged += OnImageListValueChanged;
            }

            element.ColumnChanged += Element_ColumnChanged;
        }

        private void Element_ColumnChanged(object sender, EventArgs e)
        {
            OnColumnChanged?.Invoke(this, EventArgs.Empty);
        }

        public IElementValue GetElementValue()
        {
            return ElementValue;
        }

        /// <summary>
        /// True only when a Tag or MeasureTag is set and Column is positive. For example, a Tag
        /// with Column 0 gives false.
        /// </summary>
        public bool RequiredSettingFinished()
        {
            return (Tag != null || MeasureTag != null) && Column > 0;
        }

        /// <summary>
        /// Empty hook for subclasses to react to images being added to or removed from
        /// ElementValue.
        /// </summary>
        protected virtual void OnImageListValueChanged(object sender,
            CollectionChangedArgs<IImageElementValue> e)
        {
        }

        protected virtual void Initialize()
        {
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            if (ElementValue != null)
            {
                ElementValue.ListValueChanged -= OnImageListValueChanged;
            }
        }
    }
}
