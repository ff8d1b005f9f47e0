/*
 * View model for an atlas element laid out as a block, exposing border, grid size, background and
 * gap settings as undoable properties, and acting as an input element backed by an image list
 * value. Each setter marks the model changed, records an undo operation around the change and
 * notifies listeners, the same sequence the text view models use. GetElementValue returns the
 * value supplied at construction, and RequiredSettingFinished reports whether a tag or measure tag
 * is set.
 */
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class AtlasViewModel : BlockViewModel<AtlasElement>, IInputElementViewModel
    {
        /// <summary>
        /// Assigned only in the constructor, so GetElementValue returns the same instance for the
        /// life of the view model.
        /// </summary>
        private readonly ImageListElementValue _elementValue;
        /// <summary>
        /// Plain auto-property: changing it raises no PropertyChanged and records no undo.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public bool HasImageBorder
        {
            get => Element.HasImageBorder;
            set
            {
                if (Element.HasImageBorder != value)
                {
                    IsChanged = true;
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.HasImageBorder = value;
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
                    OnPropertyChanged(() => HasImageBorder);
                }
            }
        }

        /// <summary>
        /// Not range-checked here; any integer, including zero or a negative one, is stored and
        /// recorded for undo, and the same holds for Row.
        /// </summary>
        public int Column
        {
            get => Element.Column;
            set
            {
                if (Element.Column != value)
                {
                    IsChanged = true;
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.Column = value;
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
                    OnPropertyChanged(() => Column);
                }
            }
        }

        public int Row
        {
            get => Element.Row;
            set
            {
                if (Element.Row != value)
                {
                    IsChanged = true;
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.Row = value;
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
                    OnPropertyChanged(() => Row);
                }
            }
        }

        public bool TransparentBackground
        {
            get => Element.TransparentBackground;
            set
            {
                if (Element.TransparentBackground != value)
                {
                    IsChanged = true;
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.TransparentBackground = value;
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
                    OnPropertyChanged(() => TransparentBackground);
                }
            }
        }

        public bool HasGap
        {
            get => Element.HasGap;
            set
            {
                if (Element.HasGap != value)
                {
                    IsChanged = true;
                    var operation = CreateUpdateElementUndoRedo(Element);
                    Element.HasGap = value;
                    operation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(operation);
                    OnPropertyChanged(() => HasGap);
                }
            }
        }

        public AtlasViewModel(AtlasElement element, ImageListElementValue elementValue) : base(element)
        {
            // Every atlas view model sets IsElementTagRequired; RequiredSettingFinished returns
            // true once either Tag or MeasureTag is non-null.
            IsElementTagRequired = true;
            _elementValue = elementValue;
        }

        public IElementValue GetElementValue()
        {
            return _elementValue;
        }

        public bool RequiredSettingFinished()
        {
            return Tag != null || MeasureTag != null;
        }
    }
}
