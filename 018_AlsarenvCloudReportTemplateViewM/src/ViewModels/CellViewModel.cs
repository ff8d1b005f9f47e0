/*
 * Presents one table cell of a report template for editing and keeps it in step with the
 * underlying cell element. The constructor builds a view-model for each existing block and for
 * each border side that exists, then subscribes to the element's block, background and border
 * events; DoDispose removes those same subscriptions. Block additions and removals reported by the
 * element are mirrored into Blocks by index and Id. Background changes and block clearing record
 * before/after clones with the undo/redo manager, while text selection edits are passed on through
 * events to whatever view handles them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class CellViewModel : ElementViewModel<ICell>
    {
        /// <summary>
        /// Passed on to every block view-model this cell creates; may be null when the constructor
        /// gets none.
        /// </summary>
        private readonly ReportInfo _reportInfo;
        /// <summary>
        /// Kept in the same order as Element.Blocks, because added blocks are inserted at the
        /// block's own Index.
        /// </summary>
        public ObservableCollection<IBlockViewModel> Blocks { get; }

        /// <summary>
        /// Text put into the first paragraph created by CreateParagraphForDefaultText, after which
        /// it is reset to null so it is used once.
        /// </summary>
        private string _defaultTextValue;

        public RTColor Background
        {
            get => Element.Background;
            set
            {
                // Setting the value already held does nothing, so no change flag or undo entry is
                // recorded.
                if (!Element.Background.Equals(value))
                {
                    IsChanged = true;
                    // The undo operation captures the element's state before the new colour is
                    // written.
                    var undoRedoOperation = CreateUpdateElementUndoRedo(Element);
                    Element.Background = value;

                    // While IsChanging is set, the undo entry is not pushed, so a background
                    // change driven by the model does not appear as a separate user step.
                    if (!IsChanging)
                    {
                        undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoRedoOperation);
                    }

                    OnPropertyChanged(() => Background);
                }
            }
        }

        public WidthTypeEnum WidthType => Element.WidthType;

        /// <summary>
        /// Unlike Background, a height-type change marks the cell changed but adds no undo entry.
        /// </summary>
        public WidthTypeEnum HeightType
        {
            get => Element.HeightType;
            set
            {
                if (!Element.HeightType.Equals(value))
                {
                    IsChanged = true;
                    Element.HeightType = value;
                    OnPropertyChanged(() => HeightType);
                }
            }
        }

        public string DefaultTextValue
        {
            get => _defaultTextValue;
            set
            {
                if (_defaultTextValue != value)
                {
                    IsChanged = true;
                    _defaultTextValue = value;
                    OnPropertyChanged(() => DefaultTextValue);
                }
            }
        }

        public string SelectionText { get; set; }

        public event EventHandler RemoveSelectedText;

        /// <summary>
        /// Raised by InsertText with the inserted string as the sender and no event args, so
        /// handlers read the text from sender.
        /// </summary>
        public event EventHandler InsertCopyText;
        public BorderViewModel TopBorder { get; set; }
        public BorderViewModel LeftBorder { get; set; }
        public BorderViewModel RightBorder { get; set; }
        public BorderViewModel BottomBorder { get; set; }

        public CellViewModel(ICell element, ReportInfo reportInfo = null) : base(element)
        {
            _reportInfo = reportInfo;
            Blocks = new ObservableCollection<IBlockViewModel>();
            // Blocks must be created before Initialize fills it, and the element events are hooked
            // only after the initial build, so the existing blocks are not added twice.
            Initialize();
            InitializeBorders();
            Element.BlocksCollectionChanged += OnBlockCollectionChanged;
            Element.OnCellBackGroundChanged += OnCellBackGroundChanged;
            Element.OnBordersChanged += OnBordersChanged;
        }

        private void OnBordersChanged(object sender, EventArgs e)
        {
            UpdateAllBorder();
        }

        private void UpdateBackground()
        {
            IsChanging = true;
            Background = Element.Background;
            OnPropertyChanged(() => Background);
            IsChanging = false;
        }

        /// <summary>
        /// Rebuilds all four side view-models from the element and notifies for each, so a side
        /// that no longer has a border becomes null.
        /// </summary>
        private void UpdateAllBorder()
        {
            TopBorder = Element.Borders.Top != null ? new BorderViewModel(Element.Borders.Top) : null;
            OnPropertyChanged(() => TopBorder);
            LeftBorder = Element.Borders.Left != null ? new BorderViewModel(Element.Borders.Left) : null;
            OnPropertyChanged(() => LeftBorder);
            RightBorder = Element.Borders.Right != null ? new BorderViewModel(Element.Borders.Right) : null;
            OnPropertyChanged(() => RightBorder);
            BottomBorder = Element.Borders.Bottom != null ? new BorderViewModel(Element.Borders.Bottom) : null;
            OnPropertyChanged(() => BottomBorder);
        }

        /// <summary>
        /// Applies the same brush, style and thickness to left, top, right and bottom in turn;
        /// UpdateBoder decides per side whether it changes.
        /// </summary>
        public void UpdateBorders(RTColor borderBrush, RTBorderStyle borderStyle, float thickness)
        {
            UpdateBoder(LeftBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(TopBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(RightBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(BottomBorder, borderBrush, borderStyle, thickness);
        }


        /// <summary>
        /// Clears the cell's content rather than removing the cell, with one undo entry holding the
        /// clones from before and after ClearBlocks; the isHeader argument is not used.
        /// </summary>
        public override void Delete(bool? isHeader = null)
        {
            var undoRedoOperation = new UndoRedoOperation();
            undoRedoOperation.OriginalValue = CreateUndoReDoValue(Element.Clone());
            undoRedoOperation.RefrenceElement = Element;
            Element.ClearBlocks();
            undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
            _undoredoManager.AddUndoStack(undoRedoOperation);
        }

        public Paragraph CreateParagraphForDefaultText(bool isAddUndoRedo = false)
        {
            // The paragraph is created with this cell's element as its parent, but it is not in
            // the cell until AddBlock runs below.
            var paragraph = ReportTemplateDocument.CreateElement<Paragraph>(Element);
            // Taken before the paragraph is added, so the undo entry's original value is the cell
            // without the new paragraph.
            var undoRedoOperation = CreateUpdateElementUndoRedo(Element);


            if (!string.IsNullOrEmpty(DefaultTextValue))
            {
                StaticText textElement = new StaticText(paragraph) { Text = DefaultTextValue };
                // The font depends on the UI language at the moment the paragraph is created: the
                // Chinese font name when the language is "Chinese", otherwise Arial.
                textElement.FontName = TranslateHelper.CurrentLanguage == "Chinese" ? "宋体" : "Arial";
                paragraph.AddElement(textElement);
            }


            AddBlock(paragraph);
            // Only callers that pass true get an undo entry; otherwise the operation built above
            // is dropped.
            if (isAddUndoRedo)
            {
                undoRedoOperation.NewValue = CreateUndoReDoValue(Element.Clone());
                _undoredoManager.AddUndoStack(undoRedoOperation);
            }

            DefaultTextValue = null;
            return paragraph;
        }

        public void AddBlock(IBlockElement block)
        {
            IsChanged = true;
            Element.AddBlock(block);
        }

        /// <summary>
        /// Returns the child elements of paragraph and grid blocks first, then the blocks
        /// themselves. For a paragraph with two text elements plus a table, the result has four
        /// items: the two text elements, the paragraph and the table.
        /// </summary>
        public IEnumerable<IElementViewModel> GetAllElements()
        {
            var elements = Blocks.SelectMany(GetElements).ToList();
            elements.AddRange(Blocks);
            return elements;
        }

        /// <summary>
        /// The assignment stores a value equal to the current one, so the setter does nothing and
        /// the explicit notification is what refreshes bindings.
        /// </summary>
        private void OnCellBackGroundChanged(object sender, EventArgs e)
        {
            Background = Element.Background;
            OnPropertyChanged(() => Background);
        }

        private void Initialize()
        {
            foreach (var block in Element.Blocks)
            {
                // Blocks whose view-model is not an IBlockViewModel are skipped, so Blocks can
                // hold fewer entries than Element.Blocks.
                if (CreateElementViewModel(block, this, _reportInfo) is IBlockViewModel viewModel)
                {
                    Blocks.Add(viewModel);
                }
            }
        }

        private IEnumerable<IElementViewModel> GetElements(IBlockViewModel blockViewModel)
        {
            if (blockViewModel is ParagraphViewModel providerVM)
            {
                return providerVM.Elements;
            }

            if (blockViewModel is GridViewModel gridViewModel)
            {
                return gridViewModel.Elements;
            }

            // Tables, image lists and other block kinds have no nested elements here, so they
            // contribute an empty list.
            return new List<IElementViewModel>();
        }

        /// <summary>
        /// Unsubscribes exactly the three handlers the constructor attached.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            Element.BlocksCollectionChanged -= OnBlockCollectionChanged;
            Element.OnCellBackGroundChanged -= OnCellBackGroundChanged;
            Element.OnBordersChanged -= OnBordersChanged;
        }

        /// <summary>
        /// Sides with a null border keep a null view-model, which UpdateBorders skips.
        /// </summary>
        private void InitializeBorders()
        {
            if (Element.Borders.Left != null)
            {
                LeftBorder = new BorderViewModel(Element.Borders.Left);
            }

            if (Element.Borders.Top != null)
            {
                TopBorder = new BorderViewModel(Element.Borders.Top);
            }

            if (Element.Borders.Right != null)
            {
                RightBorder = new BorderViewModel(Element.Borders.Right);
            }

            if (Element.Borders.Bottom != null)
            {
                BottomBorder = new BorderViewModel(Element.Borders.Bottom);
            }
        }

        private void OnBlockCollectionChanged(object sender, CollectionChangedArgs<IBlockElement> e)
        {
            // Any block addition or removal reported by the element marks the cell changed.
            IsChanged = true;
            foreach (var addedBlock in e.AddedItems)
            {
                if (addedBlock is Paragraph paragraph)
                {
                    var viewModel = (ParagraphViewModel) CreateElementViewModel(paragraph, this, _reportInfo);
                    // Uses the block's Index from the element, so additions must arrive in an
                    // order where that index is within the current size of Blocks.
                    Blocks.Insert(addedBlock.Index, viewModel);
                }
                else if (addedBlock is RTTable table)
                {
                    var viewModel = (TableViewModel) CreateElementViewModel(table, this, _reportInfo);
                    Blocks.Insert(addedBlock.Index, viewModel);
                }
                else if (addedBlock is RTGrid grid)
                {
                    var viewModel = (GridViewModel) CreateElementViewModel(grid, this, _reportInfo);
                    Blocks.Insert(addedBlock.Index, viewModel);
                }
                else if (addedBlock is InputImageList list)
                {
                    var viewModel = (InputImageListViewModel) CreateElementViewModel(list, this, _reportInfo);
                    Blocks.Insert(addedBlock.Index, viewModel);
                }
            }

            foreach (var removedBlock in e.RemovedItems)
            {
                // Removed blocks are matched by Id, not by reference or position; an Id with no
                // view-model is ignored.
                var removed = Blocks.FirstOrDefault(b => b.Id == removedBlock.Id);
                if (removed != null)
                {
                    Blocks.Remove(removed);
                }
            }
        }

        private void UpdateBoder(BorderViewModel border, RTColor borderBrush, RTBorderStyle borderStyle, float thickness)
        {
            // A missing side, or one with style None, is left untouched; style is not forced on it.
            if (border == null || border.BorderStyle == RTBorderStyle.None)
            {
                return;
            }

            border.BorderStyle = borderStyle;
            border.BorderBrush = borderBrush;
            border.Thickness = thickness;
        }

        public void DeleteSelectedText()
        {
            // Handlers get this cell as the sender and null event args.
            RemoveSelectedText?.Invoke(this, null);
        }

        public void InsertText(string text)
        {
            InsertCopyText?.Invoke(text, null);
        }
    }
}
