/*
 * Edits an atlas block's display options (image border, Column, Row, transparent background and
 * gap), and each setter follows the same pattern. It returns early when the value is unchanged;
 * otherwise it marks the view model changed, wraps the element mutation in an undo operation and
 * notifies. The class also carries the image-list value supplied at construction, and the element
 * counts as configured only once a tag is set.
 */
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class AtlasViewModel : BlockViewModel<AtlasElement>, IInputElementViewModel
    {
        /// <summary>
        /// Kept exactly as passed in and handed out by GetElementValue; nothing in this class
        /// changes it.
        /// </summary>
        private readonly ImageListElementValue _elementValue;

        /// <summary>
        /// 是否為唯讀(數值由系統計算，並非使用者自行設定)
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
                    //建立Undo/Redo的紀錄
                    var undoredoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.HasImageBorder = value;
                    undoredoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoredoOperation);
                    OnPropertyChanged(() => HasImageBorder);
                }
            }
        }

        public int Column
        {
            get => Element.Column;
            set
            {
                if (Element.Column != value)
                {
                    IsChanged = true;
                    //建立Undo/Redo的紀錄
                    var undoredoOperation = CreateUpdateElementUndoRedo(Element);
                    // No range check is made here, so zero or negative values are stored and
                    // recorded as given; the same holds for Row.
                    Element.Column = value;
                    undoredoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoredoOperation);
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
                    //建立Undo/Redo的紀錄
                    var undoredoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.Row = value;
                    undoredoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoredoOperation);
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
                    //建立Undo/Redo的紀錄
                    var undoredoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.TransparentBackground = value;
                    undoredoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoredoOperation);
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
                    //建立Undo/Redo的紀錄
                    var undoredoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.HasGap = value;
                    undoredoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoredoOperation);
                    OnPropertyChanged(() => HasGap);
                }
            }
        }

        public AtlasViewModel(AtlasElement element, ImageListElementValue elementValue) : base(element)
        {
            // Flags the element as needing a tag, which RequiredSettingFinished then checks.
            IsElementTagRequired = true;
            _elementValue = elementValue;
        }

        public IElementValue GetElementValue()
        {
            // Returns the constructor's argument as is, so a null passed in comes back as null.
            return _elementValue;
        }

        /// <summary>
        /// Setup counts as finished when either Tag or MeasureTag is set; with both null it returns
        /// false.
        /// </summary>
        public bool RequiredSettingFinished()
        {
            return Tag != null ||
                   MeasureTag != null;
        }
    }
}
