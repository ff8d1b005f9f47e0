/*
 * Wraps one report element of type T for the template editor. It exposes the element's properties,
 * records undo/redo snapshots when they are edited, and deletes the element from its container
 * while choosing the next current element. It also builds child view models for elements, with
 * values looked up in a ReportInfo. The constructor subscribes to the element's change event, so
 * any change made to the element re-raises change notifications for every public property;
 * DoDispose removes that subscription. Edits and deletions push operations onto the shared
 * UndoRedoManager instance, and deletions carry a header/footer/body flag kept in _isHeader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Managers;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    /// <summary>
    /// T is restricted to reference types implementing IElement, so Element can be compared, cloned
    /// and tested for parent types; concrete element view models derive from this with their own T.
    /// </summary>
    public class ElementViewModel<T> : Alsaren.IUS.Common.Client.ViewModels.ViewModel, IElementViewModel where T : class, IElement
    {
        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="element">
        /// Element instance
        /// </param>
        protected ElementViewModel(T element)
        {
            Element = element;
            // This subscription keeps the view model reachable from the element; DoDispose removes
            // it, and skipping disposal leaves the handler attached.
            Element.OnElementPropertyChanged += ElementProperty_OnChanged;
        }

        private void ElementProperty_OnChanged(object sender, EventArgs e)
        {
            // The event carries no property name, so every public property is re-announced rather
            // than just the one that changed.
            UpdateAllProperties();
        }

        /// <summary>
        /// UndoRedo manager
        /// </summary>
        protected readonly UndoRedoManager _undoredoManager = UndoRedoManager.Instance;

        /// <summary>
        /// Null means a body block, true a header block and false a footer block; Delete sets it
        /// and AddUndo copies it onto each operation it pushes.
        /// </summary>
        private bool? _isHeader;

        private bool _isSelected;
        /// <summary>
        /// Is selected
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                    return;
                _isSelected = value;
                // The subclass hook runs before the notification, so listeners reacting to
                // IsSelected see state the hook has already updated.
                OnIsSelectedChanged();
                OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Is changing
        /// </summary>
        public bool IsChanging { get; set; }

        /// <summary>
        /// Id
        /// </summary>
        public string Id => Element.Id;

        /// <summary>
        /// Only the setters in this class set this to true and nothing here resets it; no change
        /// notification is raised for it.
        /// </summary>
        private bool _isChanged;
        /// <summary>
        /// Is changed
        /// </summary>
        public bool IsChanged
        {
            get => _isChanged;
            set
            {
                if (_isChanged == value)
                    return;
                _isChanged = value;
            }
        }

        /// <summary>
        /// This element is ElementTag required.
        /// </summary>
        public bool IsElementTagRequired { get; set; }

        /// <summary>
        /// Tag
        /// </summary>
        public ElementTag Tag
        {
            get => Element.Tag;
            set
            {
                if (Equals(Element.Tag, value))
                    return;
                IsChanged = true;
                // The before-snapshot is a clone taken before the mutation, and the operation also
                // keeps a reference to the live element.
                var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                Element.Tag = value;
                // While IsChanging is true the tag is changed without pushing an undo entry, and
                // the before-snapshot is discarded.
                if (!IsChanging)
                {
                    undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOperation);
                }
                // The subclass hook runs before the Tag notification is raised.
                OnElementTagChanged();
                OnPropertyChanged(() => Tag);
            }
        }

        /// <summary>
        /// Measure tag
        /// </summary>
        public MeasureTag MeasureTag
        {
            get => Element.MeasureTag;
            set
            {
                if (Equals(Element.MeasureTag, value))
                    return;
                IsChanged = true;
                // Same pattern as Tag: clone before, mutate, clone after, push only when
                // IsChanging is false; no OnElementTagChanged-style hook here.
                var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                Element.MeasureTag = value;
                if (!IsChanging)
                {
                    undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedoOperation);
                }
                OnPropertyChanged(() => MeasureTag);
            }
        }

        /// <summary>
        /// Element
        /// </summary>
        public T Element { get; }

        /// <summary>
        /// Element Parent
        /// </summary>
        public IElementViewModel Parent { get; set; }

        /// <summary>
        /// Element index
        /// </summary>
        public int Index
        {
            get => Element.Index;
            set
            {
                if (Element.Index == value)
                    return;
                IsChanged = true;
                // Index changes are recorded only in IsChanged; no undo entry is created for them.
                Element.Index = value;
                OnPropertyChanged(() => Index);
            }
        }

        /// <summary>
        /// HorizontalAlignment
        /// </summary>
        public HorizontalLayout HorizontalAlignment
        {
            get => Element.HorizontalAlignment;
            set
            {
                if (Element.HorizontalAlignment == value)
                    return;
                IsChanged = true;
                var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                Element.HorizontalAlignment = value;
                // Unlike Tag and MeasureTag, the alignment setters push an undo entry regardless
                // of IsChanging.
                undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(undoRedoOperation);
                OnPropertyChanged(() => HorizontalAlignment);
            }
        }

        /// <summary>
        /// VerticalAlignment
        /// </summary>
        public VerticalLayout VerticalAlignment
        {
            get => Element.VerticalAlignment;
            set
            {
                if (Element.VerticalAlignment == value)
                    return;
                IsChanged = true;
                var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                Element.VerticalAlignment = value;
                undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(undoRedoOperation);
                OnPropertyChanged(() => VerticalAlignment);
            }
        }

        /// <summary>
        /// Margin
        /// </summary>
        public RTThickness Margin
        {
            get => Element.Margin;
            set
            {
                // Margin changes create no undo entry and raise no property notification; only
                // IsChanged is set.
                if (Margin.Equals(value))
                    return;
                IsChanged = true;
                Element.Margin = value;
            }
        }

        /// <summary>
        /// Delete Element
        /// </summary>
        public virtual void Delete(bool? isHeader = null)
        {

            // An element with no parent is not in any container, so nothing is removed and no undo
            // entry is recorded.
            if (Element.Parent == null)
                return;
            // Stored before any AddUndo call so the pushed operations carry the caller's region;
            // the document branch below may overwrite it.
            _isHeader = isHeader;
            var reportTemplateDocument = Element.GetReportTemplateDocument();

            if (Element.Parent is Paragraph paragraph)
            {
                // When this is the paragraph's only element the whole paragraph is removed, and
                // the undo entry records the paragraph rather than this element.
                if (paragraph.Elements.Count == 1)
                {
                    paragraph.Delete();
                    // The undo entry's original value holds the removed item with its index and
                    // its new value is null, marking the step as a deletion.
                    AddUndo(CreateUndoReDoValue(paragraph), null);
                    if (paragraph.Parent is ReportTemplateDocument)
                    {
                        // For a paragraph directly in the document, isHeader picks the collection
                        // searched for the next current block: body when null, header when true,
                        // footer when false.
                        if (isHeader == null)
                        {//body block
                            // The next current block is the one whose Index equals the removed
                            // paragraph's Index; if none has it, the current element is cleared.
                            var activeBlock = reportTemplateDocument.Blocks.FirstOrDefault(a => a.Index == paragraph.Index);
                            ActiveBlock(reportTemplateDocument, activeBlock);
                        }
                        else
                        {
                            if ((bool)isHeader)
                            {//header block
                                var activeBlock = reportTemplateDocument.Header.FirstOrDefault(a => a.Index == paragraph.Index);
                                ActiveBlock(reportTemplateDocument, activeBlock);
                            }
                            else
                            {//footer block
                                var activeBlock = reportTemplateDocument.Footer.FirstOrDefault(a => a.Index == paragraph.Index);
                                ActiveBlock(reportTemplateDocument, activeBlock);
                            }
                        }
                    }
                    else if (paragraph.Parent is ICell cell)
                    {
                        // Inside a cell, the block at the removed paragraph's index becomes
                        // current, falling back to the cell itself when there is none.
                        var activeBlock = cell.Blocks.FirstOrDefault(a => a.Index == paragraph.Index);
                        if (activeBlock != null)
                            reportTemplateDocument.RaiseCurrentElementChanged(activeBlock);
                        else
                            reportTemplateDocument.RaiseCurrentElementChanged(cell);
                    }
                    else
                        reportTemplateDocument.RaiseCurrentElementChanged(null);
                }
                else
                {
                    // The paragraph still has other elements, so only this element is removed and
                    // only it is recorded for undo.
                    paragraph.RemoveElement(Element);
                    AddUndo(CreateUndoReDoValue(Element), null);
                    // The sibling now holding this element's Index becomes current, or nothing if
                    // none matches.
                    var activeelement = paragraph.Elements.FirstOrDefault(a => a.Index == Element.Index);
                    if (activeelement != null)
                        reportTemplateDocument.RaiseCurrentElementChanged(activeelement);
                    else
                        reportTemplateDocument.RaiseCurrentElementChanged(null);
                }
            }
            // This test is not chained to the paragraph branch above, so it is evaluated even
            // after that branch has run.
            if (Element.Parent is ICell cell2)
            {
                // The element is cast to IBlockElement; a non-block element gives null here.
                cell2.RemoveBlock(Element as IBlockElement);
                // The current element is cleared first and then set again below to a neighbouring
                // block or the cell.
                reportTemplateDocument.RaiseCurrentElementChanged(null);
                AddUndo(CreateUndoReDoValue(Element), null);
                var activeBlock2 = cell2.Blocks.FirstOrDefault(a => a.Index == Element.Index);
                if (activeBlock2 != null)
                    reportTemplateDocument.RaiseCurrentElementChanged(activeBlock2);
                else
                    reportTemplateDocument.RaiseCurrentElementChanged(cell2);
            }
            else if (Element.Parent is IReportTemplateDocument)
            {
                // The element's region is found by Id, checking body, then footer, then header;
                // the first collection that holds it decides the removal method.
                if (reportTemplateDocument.Blocks.Any(b => b.Id == Element.Id))
                {
                    // In the document branches the undo entry is recorded before removal, while in
                    // the cell and paragraph branches it is recorded after.
                    AddUndo(CreateUndoReDoValue(Element), null);
                    reportTemplateDocument.RemoveBlock(Element as IBlockElement);
                    var activeBlock = reportTemplateDocument.Blocks.FirstOrDefault(a => a.Index == Element.Index);
                    if (activeBlock != null)
                        reportTemplateDocument.RaiseCurrentElementChanged(activeBlock);
                    else
                        reportTemplateDocument.RaiseCurrentElementChanged(null);
                }
                else if (reportTemplateDocument.Footer.Any(b => b.Id == Element.Id))
                {
                    // The flag is overwritten from where the element was actually found, so the
                    // undo entry names the footer whatever isHeader was passed.
                    _isHeader = false;
                    AddUndo(CreateUndoReDoValue(Element), null);
                    reportTemplateDocument.RemoveFooterBlock(Element as IBlockElement);
                    var activeBlock = reportTemplateDocument.Footer.FirstOrDefault(a => a.Index == Element.Index);
                    if (activeBlock != null)
                        reportTemplateDocument.RaiseCurrentElementChanged(activeBlock);
                    else
                        reportTemplateDocument.RaiseCurrentElementChanged(null);
                }
                else if (reportTemplateDocument.Header.Any(b => b.Id == Element.Id))
                {
                    // Likewise forced to true so the undo entry names the header region.
                    _isHeader = true;
                    AddUndo(CreateUndoReDoValue(Element), null);
                    reportTemplateDocument.RemoveHeaderBlock(Element as IBlockElement);
                    var activeBlock = reportTemplateDocument.Header.FirstOrDefault(a => a.Index == Element.Index);
                    if (activeBlock != null)
                        reportTemplateDocument.RaiseCurrentElementChanged(activeBlock);
                    else
                        reportTemplateDocument.RaiseCurrentElementChanged(null);
                }
            }
        }

        /// <summary>
        /// Makes the given block current, or clears the current element when no block was found.
        /// </summary>
        private void ActiveBlock(ReportTemplateDocument reportTemplateDocument, IBlockElement activeBlock)
        {
            if (activeBlock != null)
                reportTemplateDocument.RaiseCurrentElementChanged(activeBlock);
            else
                reportTemplateDocument.RaiseCurrentElementChanged(null);
        }

        /// <summary>
        /// Get element
        /// </summary>
        /// <returns>
        /// Element
        /// </returns>
        public IElement GetElement()
        {
            return Element;
        }

        /// <summary>
        /// Get parent by type
        /// </summary>
        /// <typeparam name="T1">
        /// T1
        /// </typeparam>
        /// <returns>
        /// Parent
        /// </returns>
        public T1 GetParent<T1>() where T1 : class, IElementViewModel
        {
            // Walks up the chain: returns the direct parent if it is a T1, otherwise asks that
            // parent, ending with null once a view model has no Parent.
            if (Parent is T1 p)
                return p;
            return Parent?.GetParent<T1>();
        }

        /// <summary>
        /// OnElementTagChanged
        /// </summary>
        protected virtual void OnElementTagChanged()
        {
        }

        /// <summary>
        /// Create element view model
        /// </summary>
        /// <param name="element">
        /// element
        /// </param>
        /// <param name="parent">
        /// parent
        /// </param>
        /// <param name="reportInfo">
        /// reportInfo
        /// </param>
        /// <returns>
        /// ElementViewModel
        /// </returns>
        protected IElementViewModel CreateElementViewModel(IElement element, IElementViewModel parent, ReportInfo reportInfo = null)
        {
            // Each element type is tested in this order and the first match builds the view model;
            // types that take a value get it from GetElementValue, which may add defaults to
            // reportInfo.
            if (element is Space spaceElement)
                return new SpaceViewModel(spaceElement) { Parent = parent };
            if (element is Line lineElement)
                return new LineViewModel(lineElement) { Parent = parent };
            if (element is StaticImage staticImage)
                return new StaticImageViewModel(staticImage) { Parent = parent };
            if (element is InputImage inputImageElement)
            {

                // A missing value or one of another type gives the image view model a null value
                // instead of failing.
                if (GetElementValue(reportInfo, element.Tag, inputImageElement) is not FileImageValue value)
                {
                    return new InputImageViewModel(inputImageElement, null) { Parent = parent };
                }

                return new InputImageViewModel(inputImageElement, value) { Parent = parent };
            }
            if (element is InputImageList inputImageListElement)
            {
                var value = GetElementValue(reportInfo, element.Tag, inputImageListElement) as ImageListElementValue;
                return CreateInputImageListElement(inputImageListElement, value, parent);
            }
            if (element is AtlasElement atlasElement)
            {
                var value = GetElementValue(reportInfo, element.Tag, atlasElement) as ImageListElementValue;
                return new AtlasViewModel(atlasElement, value) { Parent = parent };
            }
            if (element is StaticText staticTextElement)
                return new StaticTextViewModel(staticTextElement) { Parent = parent };
            if (element is InputText inputTextElement)
            {
                var elementValue = GetElementValue(reportInfo, element.Tag, inputTextElement);
                // A text element tagged as DiagnosticEntry gets a TermTextViewModel, but only when
                // reportInfo is given; otherwise it gets a plain InputTextViewModel.
                if (reportInfo != null && element.Tag != null && element.Tag.ElementTagType == ElementTagType.DiagnosticEntry)
                {
                    return new TermTextViewModel(inputTextElement, elementValue) { Parent = parent };
                }
                else
                {
                    return new InputTextViewModel(inputTextElement, elementValue) { Parent = parent };
                }
            }
            if (element is SingleSelected singleSelectedElement)
            {
                var selected = GetElementValue(reportInfo, element.Tag, singleSelectedElement);
                return new SingleSelectedViewModel(singleSelectedElement, selected) { Parent = parent };
            }
            if (element is SingleSelectedVertical verticalsingleSelectedElement)
            {
                var elementValue = GetElementValue(reportInfo, element.Tag, verticalsingleSelectedElement);
                return new SingleSelectedVerticalViewModel(verticalsingleSelectedElement, elementValue) { Parent = parent };
            }
            if (element is MultiSelected multiSelectedElement)
            {
                var multiSelected = GetElementValue(reportInfo, element.Tag, multiSelectedElement);
                return new MultiSelectedViewModel(multiSelectedElement, multiSelected) { Parent = parent };
            }
            if (element is MultiSelectedVertical multiSelectedVerticalElement)
            {
                var multiSelected = GetElementValue(reportInfo, element.Tag, multiSelectedVerticalElement);
                return new MultiSelectedVerticalViewModel(multiSelectedVerticalElement, multiSelected) { Parent = parent };
            }
            if (element is Paragraph paragraphElement)
                return new ParagraphViewModel(paragraphElement, reportInfo) { Parent = parent };
            // Tables, cells and image lists go through virtual factory methods so derived view
            // models can return their own subclasses.
            if (element is RTTable tableElement)
                return CreateTableElement(tableElement, reportInfo, parent);
            if (element is RTGrid gridElement)
                return new GridViewModel(gridElement, reportInfo) { Parent = parent };
            if (element is RTCell cellElement)
                return CreateCellElement(cellElement, reportInfo, parent);
            if (element is DateTimeElement dateTimeElement)
            {
                var elementValue = GetElementValue(reportInfo, element.Tag, dateTimeElement);
                return new DateTimeViewModel(dateTimeElement, elementValue)
                {
                    Parent = parent
                };
            }
            if (element is PageNumberElement pageNumberElement)
            {
                return new PageNumberElementViewModel(pageNumberElement)
                {
                    Parent = parent
                };
            }
            // Element types not listed above produce no view model.
            return null;
        }

        /// <summary>
        /// Call when the value of IsSelected has changed
        /// </summary>
        protected virtual void OnIsSelectedChanged() { }

        /// <summary>
        /// Create input image list element.
        /// </summary>
        /// <param name="element">
        /// element
        /// </param>
        /// <param name="elementValue">
        /// Input element value
        /// </param>
        /// <param name="parent">
        /// Parent
        /// </param>
        protected virtual InputImageListViewModel CreateInputImageListElement(InputImageList element, ImageListElementValue elementValue, IElementViewModel parent)
        {
            // Default factory for image lists; derived classes can override it to return a
            // different InputImageListViewModel.
            return new InputImageListViewModel(element, elementValue) { Parent = parent };
        }

        protected virtual TableViewModel CreateTableElement(RTTable rtTable, ReportInfo reportInfo, IElementViewModel parent)
        {
            return new TableViewModel(rtTable, reportInfo) { Parent = parent };
        }

        protected virtual CellViewModel CreateCellElement(RTCell rtCell, ReportInfo reportInfo, IElementViewModel parent)
        {
            return new CellViewModel(rtCell, reportInfo) { Parent = parent };
        }

        /// <summary>
        /// Returns null when reportInfo or the tag is null. For a stored value on an input element,
        /// a null value or one whose ValueType differs from the element's default is replaced by
        /// the default, both in the result and in the dictionary. Example: a tag storing a text
        /// value that now belongs to a selection element returns and stores that element's default.
        /// A missing tag on an input element adds the default under that tag; a missing tag on a
        /// non-input element returns null and adds nothing.
        /// </summary>
        private IElementValue GetElementValue(ReportInfo reportInfo, ElementTag elementTag, IElement element)
        {
            IElementValue elementValue = null;
            if (reportInfo != null && elementTag != null)
                if (reportInfo.ElementValues.ContainsKey(elementTag))
                {
                    elementValue = reportInfo.ElementValues[elementTag];
                    if (element is IInputElement inputElement)
                    {
                        var defaultValue = inputElement.GetDefaultValue();
                        if (elementValue == null || elementValue.ValueType != defaultValue.ValueType)
                        {
                            elementValue = defaultValue;
                            reportInfo.ElementValues[elementTag] = defaultValue;
                        }
                    }
                }
                else if (element is IInputElement inputElement)
                {
                    elementValue = inputElement.GetDefaultValue();
                    reportInfo.ElementValues.Add(elementTag, elementValue);
                }
            return elementValue;
        }

        /// <summary>
        /// Builds a deletion-style operation from the given snapshots, passing null as the third
        /// constructor argument, and stamps it with the current _isHeader before pushing it.
        /// </summary>
        protected void AddUndo(List<UndoRedoElement> originalValue, List<UndoRedoElement> newValue)
        {
            var undoRedoOperation = new UndoRedoOperation(originalValue, newValue, null);
            undoRedoOperation.IsHeaderEdit = _isHeader;
            _undoredoManager.AddUndoStack(undoRedoOperation);
        }

        /// <summary>
        /// Produces a one-item list pairing the element with its Index as read at call time, so a
        /// later index change does not alter the snapshot.
        /// </summary>
        protected List<UndoRedoElement> CreateUndoReDoValue(IElement element)
        {
            List<UndoRedoElement> undoReDoValues = new List<UndoRedoElement>();
            undoReDoValues.Add(new UndoRedoElement(element, element.Index));
            return undoReDoValues;
        }

        /// <summary>
        /// Clones the element before any change; callers mutate the element afterwards, then set
        /// NewValue from a second clone and push the operation.
        /// </summary>
        protected UndoRedoOperation CreateUpdateElementUndoRedo(IElement element)
        {
            UndoRedoOperation undoRedoOperation = new UndoRedoOperation();
            undoRedoOperation.OriginalValue = CreateUndoReDoValue(element.Clone());
            undoRedoOperation.RefrenceElement = element;
            return undoRedoOperation;
        }

        protected void UpdateAllProperties()
        {
            // Uses reflection on the runtime type, so inherited and subclass public properties are
            // all announced, one notification per property.
            foreach (var prop in GetType().GetProperties().ToList())
            {
                OnPropertyChanged(prop.Name);
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // The base disposal runs first, then the element handler is detached so the element no
            // longer calls UpdateAllProperties on this instance.
            Element.OnElementPropertyChanged -= ElementProperty_OnChanged;
        }
    }
}
