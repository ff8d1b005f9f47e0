/*
 * Wraps a report cell element for editing. It mirrors the cell's blocks as view models, exposes
 * background, height type and four border view models, and records undo/redo steps for some edits.
 * The constructor builds blocks and borders from the element, then subscribes to the element's
 * block, background and border events so later model changes flow back into Blocks, Background and
 * the borders. Undo entries pair a clone of the element taken before a change with a clone taken
 * after it, and are pushed onto the undo stack as one step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
	public class CellViewModel : ElementViewModel<ICell>
	{
		/// <summary>
		/// Passed to every block view model this cell creates; may be null.
		/// </summary>
		private readonly ReportInfo _reportInfo;
		/// <summary>
		/// Text placed into the next paragraph built by CreateParagraphForDefaultText, which then
		/// clears it.
		/// </summary>
		private string _defaultTextValue;

		public ObservableCollection<IBlockViewModel> Blocks { get; }

		public RTColor Background
		{
			get { return Element.Background; }
			set
			{
				if (!Element.Background.Equals(value))
				{
					IsChanged = true;
					// The operation is built before the assignment so it can hold the element as
					// it was; NewValue is filled and pushed only when IsChanging is false, so
					// refreshes raised from the model add no undo step.
					UndoRedoOperation operation = CreateUpdateElementUndoRedo(Element);
					Element.Background = value;
					if (!IsChanging)
					{
						operation.NewValue = CreateUndoReDoValue(Element.Clone());
						_undoredoManager.AddUndoStack(operation);
					}
					OnPropertyChanged(() => Background);
				}
			}
		}

		public WidthTypeEnum WidthType
		{
			get { return Element.WidthType; }
		}

		public WidthTypeEnum HeightType
		{
			get { return Element.HeightType; }
			set
			{
				if (!Element.HeightType.Equals(value))
				{
					IsChanged = true;
					// Height type edits mark the cell changed but record no undo step.
					Element.HeightType = value;
					OnPropertyChanged(() => HeightType);
				}
			}
		}

		public string DefaultTextValue
		{
			get { return _defaultTextValue; }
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

		public event EventHandler InsertCopyText;

		public BorderViewModel TopBorder { get; set; }

		public BorderViewModel LeftBorder { get; set; }

		public BorderViewModel RightBorder { get; set; }

		public BorderViewModel BottomBorder { get; set; }

		public CellViewModel(ICell element, ReportInfo reportInfo = null) : base(element)
		{
			_reportInfo = reportInfo;
			// Blocks is filled by Initialize before the element events are subscribed, so
			// afterwards Blocks follows the element only through OnBlockCollectionChanged.
			Blocks = new ObservableCollection<IBlockViewModel>();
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

		/// <summary>
		/// The element already holds this value, so the setter's Equals check fails; only the
		/// explicit notification reaches the view.
		/// </summary>
		private void UpdateBackground()
		{
			IsChanging = true;
			Background = Element.Background;
			OnPropertyChanged(() => Background);
			IsChanging = false;
		}

		/// <summary>
		/// A side whose border is null becomes null here and still raises a notification, unlike
		/// InitializeBorders, which leaves that property untouched.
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
		/// UpdateBoder skips sides that are null or styled None, so hidden borders stay hidden.
		/// </summary>
		public void UpdateBorders(RTColor borderBrush, RTBorderStyle borderStyle, float thickness)
		{
			UpdateBoder(LeftBorder, borderBrush, borderStyle, thickness);
			UpdateBoder(TopBorder, borderBrush, borderStyle, thickness);
			UpdateBoder(RightBorder, borderBrush, borderStyle, thickness);
			UpdateBoder(BottomBorder, borderBrush, borderStyle, thickness);
		}

		public override void Delete(bool? isHeader = null)
		{
			// Deleting clears the cell's blocks rather than removing the cell, and the before and
			// after snapshots form one undo step.
			UndoRedoOperation operation = new UndoRedoOperation();
			operation.OriginalValue = CreateUndoReDoValue(Element.Clone());
			operation.RefrenceElement = Element;
			Element.ClearBlocks();
			operation.NewValue = CreateUndoReDoValue(Element.Clone());
			_undoredoManager.AddUndoStack(operation);
		}

		public Paragraph CreateParagraphForDefaultText(bool isAddUndoRedo = false)
		{
			Paragraph paragraph = ReportTemplateDocument.CreateElement<Paragraph>(Element);
			UndoRedoOperation operation = CreateUpdateElementUndoRedo(Element);
			if (!string.IsNullOrEmpty(DefaultTextValue))
			{
				StaticText defaultText = new StaticText(paragraph) { Text = DefaultTextValue };
				// The font is "宋体" when the current language is "Chinese", otherwise Arial.
				defaultText.FontName = TranslateHelper.CurrentLanguage == "Chinese" ? "宋体" : "Arial";
				paragraph.AddElement(defaultText);
			}
			// AddBlock only changes the element; the matching view model enters Blocks when the
			// element raises BlocksCollectionChanged.
			AddBlock(paragraph);
			if (isAddUndoRedo)
			{
				operation.NewValue = CreateUndoReDoValue(Element.Clone());
				_undoredoManager.AddUndoStack(operation);
			}
			// Because the value is cleared, a second call yields an empty paragraph unless
			// DefaultTextValue is set again.
			DefaultTextValue = null;
			return paragraph;
		}

		public void AddBlock(IBlockElement block)
		{
			IsChanged = true;
			Element.AddBlock(block);
		}

		/// <summary>
		/// Children come before their blocks: for blocks [P1(a,b), G1(c)] the result is [a, b, c,
		/// P1, G1]. Blocks that are neither paragraphs nor grids contribute only themselves.
		/// </summary>
		public IEnumerable<IElementViewModel> GetAllElements()
		{
			List<IElementViewModel> elements =
				Blocks.SelectMany(GetElements).ToList();
			elements.AddRange(Blocks);
			return elements;
		}

		private void OnCellBackGroundChanged(object sender, EventArgs e)
		{
			// Same equal-value case as UpdateBackground: the explicit notification below is what
			// updates the view.
			Background = Element.Background;
			OnPropertyChanged(() => Background);
		}

		private void Initialize()
		{
			foreach (IBlockElement block in Element.Blocks)
			{
				// Block elements whose view model is not an IBlockViewModel are left out of
				// Blocks.
				IBlockViewModel blockViewModel = CreateElementViewModel(block, this, _reportInfo) as IBlockViewModel;
				if (blockViewModel != null)
				{
					Blocks.Add(blockViewModel);
				}
			}
		}

		private IEnumerable<IElementViewModel> GetElements(IBlockViewModel blockViewModel)
		{
			ParagraphViewModel paragraphViewModel = blockViewModel as ParagraphViewModel;
			if (paragraphViewModel != null)
			{
				return paragraphViewModel.Elements;
			}
			GridViewModel gridViewModel = blockViewModel as GridViewModel;
			if (gridViewModel != null)
			{
				return gridViewModel.Elements;
			}
			return new List<IElementViewModel>();
		}

		protected override void DoDispose()
		{
			base.DoDispose();
			Element.BlocksCollectionChanged -= OnBlockCollectionChanged;
			Element.OnCellBackGroundChanged -= OnCellBackGroundChanged;
		}

		private void InitializeBorders()
		{
			if (Element.Borders.Left != null) LeftBorder = new BorderViewModel(Element.Borders.Left);
			if (Element.Borders.Top != null) TopBorder = new BorderViewModel(Element.Borders.Top);
			if (Element.Borders.Right != null) RightBorder = new BorderViewModel(Element.Borders.Right);
			if (Element.Borders.Bottom != null) BottomBorder = new BorderViewModel(Element.Borders.Bottom);
		}

		private void OnBlockCollectionChanged(object sender, CollectionChangedArgs<IBlockElement> e)
		{
			// Each added block is inserted at its own Index, which must not exceed the current
			// Blocks count or Insert throws. Block types other than Paragraph, RTTable, RTGrid and
			// InputImageList are ignored.
			IsChanged = true;
			foreach (IBlockElement block in e.AddedItems)
			{
				Paragraph paragraph = block as Paragraph;
				if (paragraph != null)
				{
					ParagraphViewModel paragraphViewModel =
						(ParagraphViewModel) CreateElementViewModel(paragraph, this, _reportInfo);
					Blocks.Insert(block.Index, paragraphViewModel);
				}
				else
				{
					RTTable rtTable = block as RTTable;
					if (rtTable != null)
					{
						TableViewModel tableViewModel =
							(TableViewModel) CreateElementViewModel(rtTable, this, _reportInfo);
						Blocks.Insert(block.Index, tableViewModel);
					}
					else
					{
						RTGrid rtGrid = block as RTGrid;
						if (rtGrid != null)
						{
							GridViewModel gridViewModel =
								(GridViewModel) CreateElementViewModel(rtGrid, this, _reportInfo);
							Blocks.Insert(block.Index, gridViewModel);
						}

						InputImageList list = block as InputImageList;
						if (list != null)
						{
							InputImageListViewModel listViewModel =
								(InputImageListViewModel) CreateElementViewModel(list, this, _reportInfo);
							Blocks.Insert(block.Index, listViewModel);
						}
					}
				}
			}

			foreach (IBlockElement removedBlock in e.RemovedItems)
			{
				// Removed blocks are matched by Id; an Id with no view model is ignored.
				IBlockViewModel blockViewModel = Blocks.FirstOrDefault(b => b.Id == removedBlock.Id);
				if (blockViewModel != null)
				{
					Blocks.Remove(blockViewModel);
				}
			}
		}

		private void UpdateBoder(BorderViewModel border, RTColor borderBrush, RTBorderStyle borderStyle, float thickness)
		{
			// Only borders that exist and are visible are restyled.
			if (border != null && border.BorderStyle != RTBorderStyle.None)
			{
				border.BorderStyle = borderStyle;
				border.BorderBrush = borderBrush;
				border.Thickness = thickness;
			}
		}

		public void DeleteSelectedText()
		{
			// The subscriber performs the deletion; the cell is the sender and the arguments are
			// null.
			RemoveSelectedText?.Invoke(this, null);
		}

		public void InsertText(string text)
		{
			// The text itself is passed as the sender, not this cell.
			InsertCopyText?.Invoke(text, null);
		}
	}
}
