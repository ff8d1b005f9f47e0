/*
 * Wraps one report-template element of type T in a bindable view model that exposes the element's
 * tag, measure tag, index, alignments and margin. The setters for tag, measure tag and alignment
 * clone the element before and after the change and push the pair onto the shared undo manager.
 * Delete removes the element from the paragraph, cell, document body, header or footer that holds
 * it, records an undo entry and raises the document's current-element change so a neighbouring
 * block becomes current. CreateElementViewModel builds the view model that matches each element
 * type and fills or seeds its value in the ReportInfo dictionaries. The constructor subscribes to
 * the element's change event, which re-raises notifications for every public property, and
 * DoDispose removes that subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Managers;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    /// <summary>
    /// Generic base for element view models; T is the concrete model type, and all reads and writes
    /// go straight through to that model instance.
    /// </summary>
    public class ElementViewModel<T> : Alsaren.IUS.Common.Client.ViewModels.ViewModel, IElementViewModel where T : class, IElement
    {

        #region Fields

        /// <summary>
        /// Singleton, so every element view model pushes onto the same undo stack.
        /// </summary>
        protected readonly UndoRedoManager _undoredoManager = UndoRedoManager.Instance;
        /// <summary>
        /// Only Delete sets this field: null for the document body, true for the header and false
        /// for the footer. AddUndo copies it onto each operation as IsHeaderEdit.
        /// </summary>
        private bool? _isHeader;

        #endregion Fields

        #region Properties
        /// <summary>
        /// When true, the Tag and MeasureTag setters still change the element but push no undo
        /// entry. The alignment setters ignore this flag.
        /// </summary>
        public bool IsChanging { get; set; }

        public string Id => Element.Id;

        private bool _isSelected;
        /// <summary>
        /// Acts only on a real change. The OnIsSelectedChanged hook runs before the notification,
        /// so subclass state is updated before bindings read it.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnIsSelectedChanged();
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }
        /// <summary>
        /// Setter order matters. CreateUpdateElementUndoRedo clones the element before the
        /// assignment, so it holds the old tag. After the assignment a second clone becomes
        /// NewValue, giving the undo entry both the before and after snapshots.
        /// </summary>
        public ElementTag Tag
        {
            get
            {
                return Element.Tag;
            }
            set
            {
                if (!Equals(Element.Tag, value))
                {
                    IsChanged = true;
                    UndoRedoOperation undoRedo = CreateUpdateElementUndoRedo(Element);
                    Element.Tag = value;
                    if (!IsChanging)
                    {
                        undoRedo.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoRedo);
                    }
                    // Only a tag change calls this hook; MeasureTag has none.
                    OnElementTagChanged();
                    OnPropertyChanged(() => Tag);
                }
            }
        }

        /// <summary>
        /// Follows the same snapshot, assign, snapshot pattern as Tag, including skipping the undo
        /// push while IsChanging is set.
        /// </summary>
        public MeasureTag MeasureTag
        {
            get
            {
                return Element.MeasureTag;
            }
            set
            {
                if (!Equals(Element.MeasureTag, value))
                {
                    IsChanged = true;
                    UndoRedoOperation undoRedo = CreateUpdateElementUndoRedo(Element);
                    Element.MeasureTag = value;
                    if (!IsChanging)
                    {
                        undoRedo.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoRedo);
                    }
                    OnPropertyChanged(() => MeasureTag);
                }
            }
        }
        /// <summary>
        /// Fixed at construction; the model object this view model edits in place.
        /// </summary>
        public T Element { get; }

        /// <summary>
        /// Followed upward by GetParent; null at the top of the tree.
        /// </summary>
        public IElementViewModel Parent { get; set; }

        /// <summary>
        /// Marks the view model changed and notifies, but records no undo entry.
        /// </summary>
        public int Index
        {
            get
            {
                return Element.Index;
            }
            set
            {
                if (Element.Index != value)
                {
                    IsChanged = true;
                    Element.Index = value;
                    OnPropertyChanged(() => Index);
                }
            }
        }

        /// <summary>
        /// Records an undo entry every time the value changes, whatever IsChanging holds.
        /// </summary>
        public HorizontalLayout HorizontalAlignment
        {
            get
            {
                return Element.HorizontalAlignment;
            }
            set
            {
                if (Element.HorizontalAlignment != value)
                {
                    IsChanged = true;
                    UndoRedoOperation undoRedo = CreateUpdateElementUndoRedo(Element);
                    Element.HorizontalAlignment = value;
                    undoRedo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedo);
                    OnPropertyChanged(() => HorizontalAlignment);
                }
            }
        }

        public VerticalLayout VerticalAlignment
        {
            get
            {
                return Element.VerticalAlignment;
            }
            set
            {
                if (Element.VerticalAlignment != value)
                {
                    IsChanged = true;
                    UndoRedoOperation undoRedo = CreateUpdateElementUndoRedo(Element);
                    Element.VerticalAlignment = value;
                    undoRedo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedo);
                    OnPropertyChanged(() => VerticalAlignment);
                }
            }
        }

        /// <summary>
        /// Compares against the current margin through Equals and writes through. It records no
        /// undo entry and raises no property-changed notification.
        /// </summary>
        public RTThickness Margin
        {
            get
            {
                return Element.Margin;
            }
            set
            {
                if (!Margin.Equals(value))
                {
                    IsChanged = true;
                    Element.Margin = value;
                }
            }
        }

        private bool _isChanged;

        /// <summary>
        /// Plain flag with no change notification. The setters here only set it to true; nothing in
        /// this class clears it.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return _isChanged;
            }
            set
            {
                if (_isChanged != value)
                {
                    _isChanged = value;
                }
            }
        }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool IsElementTagRequired { get; set; } = false;


        #endregion Properties

        #region Constructors
        /// <summary>
        /// Subscribes to the element's change event. Call DoDispose to unsubscribe, because until
        /// then the element's event keeps a reference to this view model.
        /// </summary>
        protected ElementViewModel(T element)
        {
            Element = element;
            Element.OnElementPropertyChanged += ElementProperty_OnChanged;
        }

        /// <summary>
        /// A change inside the model can touch any property, so every property is re-announced
        /// rather than only the one that changed.
        /// </summary>
        private void ElementProperty_OnChanged(object sender, EventArgs e)
        {
            UpdateAllProperties();
        }

        #endregion


        #region Actions

        /// <summary>
        /// Removes the element from its container and picks the element that becomes current.
        /// isHeader only steers which document list is searched when a paragraph left empty is
        /// removed from the document. An element with no parent is left alone.
        /// </summary>
        public virtual void Delete(bool? isHeader = null)
        {
            if (Element.Parent == null)
            {
                return;
            }

            _isHeader = isHeader;

            // Resolved once, before any branch removes the element.
            var reportTemplateDocument = Element.GetReportTemplateDocument();

            // If the element is the paragraph's only child, the whole paragraph is deleted and
            // recorded for undo. Otherwise only the element is removed from it.
            if (Element.Parent is Paragraph)
            {
                var paragraph = Element.Parent as Paragraph;
                if (paragraph.Elements.Count == 1)
                {
                    paragraph.Delete();
                    // NewValue is null, meaning the state after the change is the paragraph's
                    // absence.
                    AddUndo(CreateUndoReDoValue(paragraph), null);
                    if (paragraph.Parent is ReportTemplateDocument)
                    {
                        if (!isHeader.HasValue)
                        {
                            // Picks the block whose Index equals the removed paragraph's Index, so
                            // a block now at that position becomes current. If none matches,
                            // ActiveBlock clears the current element.
                            var activeBlock = reportTemplateDocument.Blocks.FirstOrDefault(a => a.Index == (paragraph).Index);
                            ActiveBlock(reportTemplateDocument, activeBlock);
                        }
                        else if (isHeader.Value)
                        {
                            var activeBlock = reportTemplateDocument.Header.FirstOrDefault(a => a.Index == (paragraph).Index);
                            ActiveBlock(reportTemplateDocument, activeBlock);
                        }
                        else
                        {
                            var activeBlock = reportTemplateDocument.Footer.FirstOrDefault(a => a.Index == (paragraph).Index);
                            ActiveBlock(reportTemplateDocument, activeBlock);
                        }
                    }
                    else if (paragraph.Parent is ICell cell)
                    {
                        var activeBlock = cell.Blocks.FirstOrDefault(a => a.Index == paragraph.Index);
                        if (activeBlock != null)
                        {
                            reportTemplateDocument.RaiseCurrentElementChanged(activeBlock);
                        }
                        else
                        {
                            reportTemplateDocument.RaiseCurrentElementChanged(cell);
                        }
                    }
                    else
                    {
                        reportTemplateDocument.RaiseCurrentElementChanged(null);
                    }
                }
                else
                {
                    // Undo records the element after its removal, paired with its index as read
                    // when the entry is created.
                    paragraph.RemoveElement(Element);
                    AddUndo(CreateUndoReDoValue(Element), null);
                    // A sibling now at the removed element's index becomes current; otherwise
                    // nothing does.
                    var activeBlock = paragraph.Elements.FirstOrDefault(a => a.Index == Element.Index);
                    if (activeBlock != null)
                    {
                        reportTemplateDocument.RaiseCurrentElementChanged(activeBlock);
                    }
                    else
                    {
                        reportTemplateDocument.RaiseCurrentElementChanged(null);
                    }
                }
            }

            // Handles an element held directly by a cell. The current element is cleared first and
            // then set to the sibling at the same index, or to the cell, and the method returns.
            if (Element.Parent is ICell cellParent)
            {
                cellParent.RemoveBlock(Element as IBlockElement);
                reportTemplateDocument.RaiseCurrentElementChanged(null);
                AddUndo(CreateUndoReDoValue(Element), null);
                var activeBlock = cellParent.Blocks.FirstOrDefault(a => a.Index == Element.Index);
                if (activeBlock != null)
                {
                    reportTemplateDocument.RaiseCurrentElementChanged(activeBlock);
                }
                else
                {
                    reportTemplateDocument.RaiseCurrentElementChanged(cellParent);
                }
                return;
            }

            // For a document-level element, body blocks are matched by Id first, then footer, then
            // header. The list where it is found overrides _isHeader, whatever value was passed
            // in. In these branches the undo entry is pushed before the removal.
            if (Element.Parent is IReportTemplateDocument)
            {
                if (reportTemplateDocument.Blocks.Any(b => b.Id == Element.Id))
                {
                    AddUndo(CreateUndoReDoValue(Element), null);
                    reportTemplateDocument.RemoveBlock(Element as IBlockElement);
                    var activeBlock = reportTemplateDocument.Blocks.FirstOrDefault(a => a.Index == Element.Index);
                    if (activeBlock != null)
                    {
                        reportTemplateDocument.RaiseCurrentElementChanged(activeBlock);
                    }
                    else
                    {
                        reportTemplateDocument.RaiseCurrentElementChanged(null);
                    }
                }
                else
                {
                    if (reportTemplateDocument.Footer.Any(b => b.Id == Element.Id))
                    {
                        _isHeader = false;
                        AddUndo(CreateUndoReDoValue(Element), null);
                        reportTemplateDocument.RemoveFooterBlock(Element as IBlockElement);
                        var activeBlock = reportTemplateDocument.Footer.FirstOrDefault(a => a.Index == Element.Index);
                        if (activeBlock != null)
                        {
                            reportTemplateDocument.RaiseCurrentElementChanged(activeBlock);
                        }
                        else
                        {
                            reportTemplateDocument.RaiseCurrentElementChanged(null);
                        }
                    }
                    else if (reportTemplateDocument.Header.Any(b => b.Id == Element.Id))
                    {
                        _isHeader = true;
                        AddUndo(CreateUndoReDoValue(Element), null);
                        reportTemplateDocument.RemoveHeaderBlock(Element as IBlockElement);
                        var activeBlock = reportTemplateDocument.Header.FirstOrDefault(a => a.Index == Element.Index);
                        if (activeBlock != null)
                        {
                            reportTemplateDocument.RaiseCurrentElementChanged(activeBlock);
                        }
                        else
                        {
                            reportTemplateDocument.RaiseCurrentElementChanged(null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises the current-element change with the given block, or with null when no block was
        /// found.
        /// </summary>
        private void ActiveBlock(ReportTemplateDocument reportTemplateDocument, IBlockElement activeBlock)
        {
            if (activeBlock != null)
            {
                reportTemplateDocument.RaiseCurrentElementChanged(activeBlock);
            }
            else
            {
                reportTemplateDocument.RaiseCurrentElementChanged(null);
            }
        }

        #endregion


        #region public Method
        /// <summary>
        /// Exposes the model through the non-generic IElement interface.
        /// </summary>
        public IElement GetElement()
        {
            return Element;
        }
        /// <summary>
        /// Searches from Parent upward, never from this instance, and returns the nearest ancestor
        /// of type T1. Returns null if the chain ends first. For example, from a paragraph inside a
        /// cell inside a table, GetParent&lt;TableViewModel&gt;() checks the cell and then finds
        /// the table.
        /// </summary>
        public T1 GetParent<T1>() where T1 : class, IElementViewModel
        {
            if (Parent is T1 parent1)
            {
                return parent1;
            }

            return Parent?.GetParent<T1>();
        }
        #endregion

        #region virtual method
        /// <summary>
        /// Override hook that the Tag setter calls after a real tag change.
        /// </summary>
        protected virtual void OnElementTagChanged() { }

        /// <summary>
        /// Maps a model element to its view model by runtime type, with the first matching case
        /// winning, and sets Parent on the result. Unlisted types return null. With a null
        /// reportInfo every fetched value is null and the two special InputText view models are
        /// never chosen.
        /// </summary>
        protected IElementViewModel CreateElementViewModel(IElement element, IElementViewModel parent, ReportInfo reportInfo = null)
        {
            switch (element)
            {
                case Space _:
                    return new SpaceViewModel(element as Space) { Parent = parent };
                case Line _:
                    return new LineViewModel(element as Line) { Parent = parent };
                case StaticImage _:
                    return new StaticImageViewModel(element as StaticImage) { Parent = parent };
                case InputImage inputImage:
                    // The value is cast with as, so a stored value of another type arrives as
                    // null.
                    var fileImageValue = GetElementValue(reportInfo, inputImage) as FileImageValue;
                    return new InputImageViewModel(inputImage, fileImageValue) { Parent = parent };
                case InputImageList inputImageList:
                    var imageListElementValue = GetElementValue(reportInfo, inputImageList) as ImageListElementValue;
                    return CreateInputImageListElement(inputImageList, imageListElementValue, parent);
                case AtlasElement atlasElement:
                    var atlasElementValue = GetElementValue(reportInfo, atlasElement) as ImageListElementValue;
                    return new AtlasViewModel(atlasElement, atlasElementValue) { Parent = parent };
                case StaticText _:
                    return new StaticTextViewModel(element as StaticText) { Parent = parent };
                case InputText inputText:
                    var textElementValue = GetElementValue(reportInfo, inputText);
                    // InputText resolves in order: a term-attribute tag gives TermTextViewModel,
                    // the remote-consultation description tag gives its own view model, and
                    // anything else gives the plain InputTextViewModel.
                    if (reportInfo != null && element.Tag != null && element.Tag.ElementTagType == ElementTagType.TermAttribute)
                    {
                        return new TermTextViewModel(inputText, textElementValue) { Parent = parent };
                    }

                    if (reportInfo != null && element.Tag != null && element.Tag.Id == ElementTag.DescriptionOfRemoteConsultationPatients.Id)
                    {
                        return new RemotePatientPresentationTextViewModel(inputText, textElementValue) { Parent = parent };
                    }
                    return new InputTextViewModel(inputText, textElementValue) { Parent = parent };
                case SingleSelected _:
                    var singleSelectedValue = GetElementValue(reportInfo, element as SingleSelected);
                    return new SingleSelectedViewModel(element as SingleSelected, singleSelectedValue) { Parent = parent };
                case SingleSelectedVertical _:
                    var singleSelectedVerticalValue = GetElementValue(reportInfo, element as SingleSelectedVertical);
                    return new SingleSelectedVerticalViewModel(element as SingleSelectedVertical, singleSelectedVerticalValue) { Parent = parent };
                case MultiSelected _:
                    var multiSelectedValue = GetElementValue(reportInfo, element as MultiSelected);
                    return new MultiSelectedViewModel(element as MultiSelected, multiSelectedValue) { Parent = parent };
                case MultiSelectedVertical _:
                    var multiSelectedVerticalValue = GetElementValue(reportInfo, element as MultiSelectedVertical);
                    return new MultiSelectedVerticalViewModel(element as MultiSelectedVertical, multiSelectedVerticalValue) { Parent = parent };
                case Paragraph _:
                    return new ParagraphViewModel(element as Paragraph, reportInfo) { Parent = parent };
                case RTTable _:
                    // Table, cell and image-list creation goes through virtual methods that
                    // subclasses can override to return derived view models.
                    return CreateTableElement(element as RTTable, reportInfo, parent);
                case RTGrid _:
                    return new GridViewModel(element as RTGrid, reportInfo) { Parent = parent };
                case RTCell _:
                    return CreateCellElement(element as RTCell, reportInfo, parent);
                case DateTimeElement _:
                    var dateTimeValue = GetElementValue(reportInfo, element as DateTimeElement);
                    return new DateTimeViewModel(element as DateTimeElement, dateTimeValue) { Parent = parent };
                case PageNumberElement _:
                    return new PageNumberElementViewModel(element as PageNumberElement) { Parent = parent };
                default: return null;
            }
        }


        /// <summary>
        /// Override hook; the IsSelected setter calls it before raising its notification.
        /// </summary>
        protected virtual void OnIsSelectedChanged()
        {

        }
        #endregion

        #region protected method

        /// <summary>
        /// Default creation of the image-list view model; subclasses override it to supply another
        /// InputImageListViewModel.
        /// </summary>
        protected virtual InputImageListViewModel CreateInputImageListElement(InputImageList element, ImageListElementValue elementValue,
            IElementViewModel parent)
        {
            return new InputImageListViewModel(element, elementValue) { Parent = parent };
        }

        /// <summary>
        /// Default creation of the table view model; a subclass override changes what
        /// CreateElementViewModel returns for RTTable.
        /// </summary>
        protected virtual TableViewModel CreateTableElement(RTTable rtTable, ReportInfo reportInfo,
            IElementViewModel parent)
        {
            return new TableViewModel(rtTable, reportInfo) { Parent = parent };
        }

        /// <summary>
        /// Default creation of the cell view model, used by CreateElementViewModel for RTCell.
        /// </summary>
        protected virtual CellViewModel CreateCellElement(RTCell rtCell, ReportInfo reportInfo,
            IElementViewModel parent)
        {
            return new CellViewModel(rtCell, reportInfo) { Parent = parent };
        }

        /// <summary>
        /// Finds an element's value in reportInfo and writes a default back when it is missing or
        /// unusable, so later reads see the same object. An element tag takes precedence over a
        /// measure tag. Measure values are used only for InputText with no element tag. A null
        /// reportInfo, or an element with neither tag, yields null.
        /// </summary>
        private IElementValue GetElementValue(ReportInfo reportInfo, IElement element)
        {
            var elementTag = element.Tag;
            var measureTag = element.MeasureTag;
            IElementValue elementValue = null;
            if (reportInfo != null)
            {
                if (elementTag != null)
                {
                    // An existing entry is kept for non-input elements as it is, and may be null.
                    if (reportInfo.ElementValues.ContainsKey(elementTag))
                    {
                        elementValue = reportInfo.ElementValues[elementTag];
                        if (element is IInputElement inputElement)
                        {
                            var defaultValue = inputElement.GetDefaultValue();
                            // The stored value survives only if it is non-null and its ValueType
                            // matches the element's default. For example, a stored value whose
                            // type differs from the default is replaced by the default in both the
                            // result and the dictionary, and the old value is lost.
                            if (elementValue == null || elementValue.ValueType != defaultValue.ValueType)
                            {
                                elementValue = defaultValue;
                                reportInfo.ElementValues[elementTag] = defaultValue;
                            }
                        }
                        else if (element is InputImageList inputImageList)
                        {
                            var defaultValue = inputImageList.GetDefaultValue();
                            if (elementValue == null || elementValue.ValueType != defaultValue.ValueType)
                            {
                                elementValue = defaultValue;
                                reportInfo.ElementValues[elementTag] = defaultValue;
                            }
                        }
                    }
                    else
                    {
                        // No entry yet: input elements and image lists get their default added.
                        // Other tagged elements return null and add nothing.
                        if (element is IInputElement inputElement)
                        {
                            elementValue = inputElement.GetDefaultValue();
                            reportInfo.ElementValues.Add(elementTag, elementValue);
                        }
                        else if (element is InputImageList inputImageList)
                        {
                            elementValue = inputImageList.GetDefaultValue();
                            reportInfo.ElementValues.Add(elementTag, elementValue);
                        }
                    }
                }
                else if (measureTag != null && element is InputText inputText)
                {
                    // Measure values are stored two levels deep: first under the tag from
                    // GetFetusTag, then under the measure tag.
                    var baseTag = element.GetFetusTag();
                    if (reportInfo.MeasureElementValues.ContainsKey(baseTag))
                    {
                        if (reportInfo.MeasureElementValues[baseTag].ContainsKey(measureTag))
                        {
                            elementValue = reportInfo.MeasureElementValues[baseTag][measureTag];
                            // A null stored entry is replaced by empty text, so callers never
                            // receive null along this path.
                            if (elementValue == null)
                            {
                                elementValue = new TextElementValue(string.Empty);
                                reportInfo.MeasureElementValues[baseTag][measureTag] = (TextElementValue)elementValue;
                            }
                        }
                        else
                        {
                            // The inner dictionary exists but lacks this measure tag, so an empty
                            // text value is added.
                            elementValue = new TextElementValue(string.Empty);
                            reportInfo.MeasureElementValues[baseTag].Add(measureTag, (TextElementValue)elementValue);
                        }
                    }
                    else
                    {
                        elementValue = new TextElementValue(string.Empty);
                        // No inner dictionary exists for this base tag yet, so one is created that
                        // already holds the new empty value.
                        Dictionary<MeasureTag, TextElementValue>
                            dictionary = new Dictionary<MeasureTag, TextElementValue>
                            {
                                {measureTag, (TextElementValue)elementValue}
                            };
                        reportInfo.MeasureElementValues.Add(baseTag, dictionary);
                    }
                }
            }
            return elementValue;
        }


        /// <summary>
        /// Wraps the before and after lists in one operation, with its third argument null, and
        /// marks it with the current _isHeader.
        /// </summary>
        protected void AddUndo(List<UndoRedoElement> originalValue, List<UndoRedoElement> newValue)
        {
            _undoredoManager.AddUndoStack(new UndoRedoOperation(originalValue, newValue, null) { IsHeaderEdit = _isHeader });
        }

        /// <summary>
        /// A one-entry list that pairs the element with its Index at the moment of the call, so
        /// later index changes do not affect the snapshot.
        /// </summary>
        protected List<UndoRedoElement> CreateUndoReDoValue(IElement element)
        {
            return new List<UndoRedoElement>()
            {
                new UndoRedoElement(element,element.Index)
            };
        }

        /// <summary>
        /// Captures a clone as the original value and keeps the live element as RefrenceElement.
        /// Callers fill NewValue after changing the element.
        /// </summary>
        protected UndoRedoOperation CreateUpdateElementUndoRedo(IElement element)
        {
            return new UndoRedoOperation()
            {
                OriginalValue = CreateUndoReDoValue(element.Clone()),
                RefrenceElement = element
            };
        }
        #endregion
        /// <summary>
        /// Uses reflection on the runtime type, so public properties declared by subclasses are
        /// announced too. Each is raised by name, one call per property.
        /// </summary>
        protected void UpdateAllProperties()
        {
            foreach (var propertyInfo in (GetType().GetProperties()).ToList())
            {
                OnPropertyChanged(propertyInfo.Name);
            }

        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Unsubscribes after the base cleanup, so later element changes no longer reach this
            // view model.
            Element.OnElementPropertyChanged -= ElementProperty_OnChanged;
        }
    }
}
