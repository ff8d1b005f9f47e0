/*
 * Keeps a table's whole-table settings (background, six border summaries, auto-hide, even column
 * widths, page breaking and margin) in step with its cells and the underlying table element. Each
 * border summary is a clone of one edge cell's border, with its style set to None when the cells
 * on that edge disagree. Editing a summary copies its brush, style and thickness onto every cell
 * on that edge. The summaries and background are rebuilt from the cells at construction, when
 * selection changes and when cells change. Element-level edits push an undo entry built from a
 * snapshot taken before the change and a clone taken after it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    /// <summary>
    /// Cells are keyed by row, column and span, so the edge selectors at the end of the class
    /// decide which cells each table-level border controls.
    /// </summary>
    public class TableViewModel : GridViewModel
    {
        #region variables

        /// <summary>
        /// Table-wide background; it only reflects the cells when all of them share one colour.
        /// </summary>
        private RTColor _background;

        /// <summary>
        /// Background in effect before the most recent change, kept so Element_BackgroundChanged
        /// can put the cells back to it.
        /// </summary>
        private RTColor _originalBackground;

        /// <summary>
        /// Border summaries. Each is rebuilt by InitializeBorders and hooked to a handler that
        /// copies it onto the matching cells.
        /// </summary>
        private BorderViewModel _leftBorder = null;

        private BorderViewModel _topBorder = null;

        private BorderViewModel _rightBorder = null;

        private BorderViewModel _bottomBorder = null;

        private BorderViewModel _verticalBorder = null;

        private BorderViewModel _horizontalBorder = null;

        #endregion

        #region Properties

        public RTColor Background
        {
            get => _background;
            set
            {
                // The setter also runs when the table value already matches but any cell differs.
                // For example, choosing white while one cell is grey still repaints every cell
                // white.
                if (_background.Equals(value) == false || Cells.Values.Any(c => !c.Background.Equals(value)))
                {
                    _originalBackground = _background;

                    IsChanged = true;
                    // The undo entry captures the element's state before the cells are repainted,
                    // and its NewValue is filled in after.
                    var undoRedo = CreateUpdateElementUndoRedo(Element);

                    _background = value;

                    foreach (var cell in Cells.Values)
                    {
                        // Each cell's IsChanging is raised around the write. This is the same flag
                        // this setter checks before pushing undo.
                        cell.IsChanging = true;
                        cell.Background = value;
                        cell.IsChanging = false;
                    }

                    // Undo is only pushed when the table itself is not in an IsChanging batch, so
                    // a caller that sets IsChanging can group edits.
                    if (IsChanging == false)
                    {
                        undoRedo.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoRedo);
                    }

                    OnPropertyChanged(() => Background);
                }
            }
        }

        public BorderViewModel TopBorder
        {
            get => _topBorder;
            // The setters of all six borders are private and run only from InitializeBorders. They
            // move the PropertyChanged subscription from the old summary to the new one so that
            // only the current object drives the cells.
            private set
            {
                // Reference comparison: assigning the same instance again neither re-subscribes
                // nor notifies.
                if (_topBorder != value)
                {
                    if (_topBorder != null)
                    {
                        _topBorder.PropertyChanged -= OnTopBorderPropertyChanged;
                    }
                    _topBorder = value;

                    if (_topBorder != null)
                    {
                        _topBorder.PropertyChanged += OnTopBorderPropertyChanged;
                    }

                    OnPropertyChanged(() => TopBorder);
                }
            }
        }

        public BorderViewModel LeftBorder
        {
            get => _leftBorder;
            private set
            {
                if (_leftBorder != value)
                {
                    if (_leftBorder != null)
                    {
                        _leftBorder.PropertyChanged -= OnLeftBorderPropertyChanged;
                    }

                    _leftBorder = value;

                    if (_leftBorder != null)
                    {
                        _leftBorder.PropertyChanged += OnLeftBorderPropertyChanged;
                    }

                    OnPropertyChanged(() => LeftBorder);
                }
            }
        }

        public BorderViewModel RightBorder
        {
            get => _rightBorder;
            private set
            {
                if (_rightBorder != value)
                {
                    if (_rightBorder != null)
                    {
                        _rightBorder.PropertyChanged -= OnRightBorderPropertyChanged;
                    }

                    _rightBorder = value;

                    if (_rightBorder != null)
                    {
                        _rightBorder.PropertyChanged += OnRightBorderPropertyChanged;
                    }

                    OnPropertyChanged(() => RightBorder);
                }
            }
        }

        public BorderViewModel BottomBorder
        {
            get => _bottomBorder;
            private set
            {
                if (_bottomBorder != value)
                {
                    if (_bottomBorder != null)
                    {
                        _bottomBorder.PropertyChanged -= OnBottomBorderPropertyChanged;
                    }

                    _bottomBorder = value;

                    if (_bottomBorder != null)
                    {
                        _bottomBorder.PropertyChanged += OnBottomBorderPropertyChanged;
                    }

                    OnPropertyChanged(() => BottomBorder);
                }
            }
        }

        public BorderViewModel VerticalBorder
        {
            get => _verticalBorder;
            private set
            {
                if (_verticalBorder != value)
                {
                    if (_verticalBorder != null)
                    {
                        _verticalBorder.PropertyChanged -= OnVerticalBorderPropertyChanged;
                    }

                    _verticalBorder = value;

                    if (_verticalBorder != null)
                    {
                        _verticalBorder.PropertyChanged += OnVerticalBorderPropertyChanged;
                    }

                    OnPropertyChanged(() => VerticalBorder);
                }
            }
        }

        public BorderViewModel HorizontalBorder
        {
            get => _horizontalBorder;
            private set
            {
                if (_horizontalBorder != value)
                {
                    if (_horizontalBorder != null)
                    {
                        _horizontalBorder.PropertyChanged -= OnHorizontalBorderPropertyChanged;
                    }

                    _horizontalBorder = value;

                    if (_horizontalBorder != null)
                    {
                        _horizontalBorder.PropertyChanged += OnHorizontalBorderPropertyChanged;
                    }

                    OnPropertyChanged(() => HorizontalBorder);
                }
            }
        }

        public bool AutoHide
        {
            // Reads straight from the element, which must be an RTTable; a different element type
            // would make the cast throw.
            get => ((RTTable)Element).AutoHide;
            set
            {
                if (((RTTable)Element).AutoHide != value)
                {
                    IsChanged = true;
                    // The snapshot is taken before the flag changes so that undo can restore the
                    // old value.
                    var undoRedo = CreateUpdateElementUndoRedo(Element);

                    ((RTTable)Element).AutoHide = value;

                    undoRedo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedo);

                    OnPropertyChanged(() => AutoHide);
                }
            }
        }

        public bool IsAverageColumnWidth
        {
            get => ((RTTable)Element).IsAverageColumnWidth;
            set
            {
                if (((RTTable)Element).IsAverageColumnWidth != value)
                {
                    IsChanged = true;
                    var undoRedo = CreateUpdateElementUndoRedo(Element);

                    ((RTTable)Element).IsAverageColumnWidth = value;

                    ((RTTable)Element).SetAverageColumnWidth();

                    undoRedo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedo);

                    OnPropertyChanged(() => IsAverageColumnWidth);
                }
            }
        }

        public bool AllowBreakAcrossPages
        {
            get => ((RTTable)Element).AllowBreakAcrossPages;
            set
            {
                if (((RTTable)Element).AllowBreakAcrossPages != value)
                {
                    IsChanged = true;
                    var undoRedo = CreateUpdateElementUndoRedo(Element);
                    ((RTTable)Element).AllowBreakAcrossPages = value;

                    undoRedo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedo);

                    OnPropertyChanged(() => AllowBreakAcrossPages);
                }
            }
        }

        public RTThickness TableMargin
        {
            // Unlike the other element setters, this one writes the margin with no undo entry and
            // only compares with Equals.
            get => ((RTTable)Element).Margin;
            set
            {
                if (((RTTable)Element).Margin.Equals(value) == false)
                {
                    IsChanged = true;

                    ((RTTable)Element).Margin = value;

                    OnPropertyChanged(() => TableMargin);
                }
            }
        }

        #endregion

        #region Constructor

        public TableViewModel(IRTTable element, ReportInfo reportInfo = null)
            : base(element, reportInfo)
        {
            // Both colours start as white. InitializeBackground then replaces _background only if
            // every cell has the same colour.
            _background = RTColor.White;
            _originalBackground = RTColor.White;

            InitializeBackground();
            // Builds the border summaries and attaches their handlers. No cell borders change
            // until a summary is edited.
            InitializeBorders();
        }

        /// <summary>
        /// Repaints every cell with _originalBackground and then stores the current _background as
        /// the new original. Called twice in a row, it swaps the cells back and forth between the
        /// two colours.
        /// </summary>
        private void Element_BackgroundChanged(object sender, System.EventArgs e)
        {
            var currentBackground = _background;
            foreach (var cell in Cells.Values)
            {
                cell.IsChanging = true;
                cell.Background = _originalBackground;
                cell.IsChanging = false;
            }
            _originalBackground = currentBackground;
        }

        #endregion

        /// <summary>
        /// Sets the brush, style and thickness on all six summaries. Each summary's change handler
        /// then copies the values down to the cells on its edge.
        /// </summary>
        public void UpdateBorders(RTColor borderBrush, RTBorderStyle borderStyle, float thickness)
        {
            // Vertical and horizontal summaries are null for a single-column or single-row table;
            // UpdateBoder skips them.
            UpdateBoder(LeftBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(TopBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(RightBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(BottomBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(VerticalBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(HorizontalBorder, borderBrush, borderStyle, thickness);
        }

        private void UpdateBoder(BorderViewModel border, RTColor borderBrush, RTBorderStyle borderStyle, float thickness)
        {
            if (border == null)
            {
                return;
            }

            // Each of these writes may raise PropertyChanged separately. The handler then copies
            // all three values each time, so the cells may briefly hold a new style with the old
            // brush until the last write.
            border.BorderStyle = borderStyle;
            border.BorderBrush = borderBrush;
            border.Thickness = thickness;
        }

        protected override void OnIsSelectedChanged()
        {
            // Selection can change while cells are edited elsewhere, so the summaries are
            // re-derived from the cells rather than kept.
            InitializeBackground();
            InitializeBorders();
        }

        protected override void OnCellChanged(object sender, CellsChangedArgs e)
        {
            // Base processing runs first so that the rebuild reads the updated Cells and
            // definitions.
            base.OnCellChanged(sender, e);
            InitializeBackground();
            InitializeBorders();
        }

        private void OnVerticalBorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;

            // Vertical cells are those whose right edge lies inside the table, so this summary
            // sets the interior column lines through each cell's RightBorder.
            var cells = GetVerticalCells();
            foreach (var cell in cells)
            {
                CopyBorderStyle(VerticalBorder, cell.RightBorder);
            }
        }

        private void OnHorizontalBorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;

            // The interior row lines are the TopBorder of every cell below row 0.
            var cells = GetHorizontalCells();
            foreach (var cell in cells)
            {
                CopyBorderStyle(HorizontalBorder, cell.TopBorder);
            }
        }

        public void Resetmargin()
        {
            // Goes through the TableMargin setter, so nothing is raised when the margin is already
            // zero.
            TableMargin = new RTThickness(0);
        }

        private void OnBottomBorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;

            // Cells whose last spanned row is the final row, so a cell spanning into the last row
            // also counts.
            var cells = GetBottomCells();
            foreach (var cell in cells)
            {
                CopyBorderStyle(BottomBorder, cell.BottomBorder);
            }
        }

        private void OnRightBorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;

            var cells = GetRightCells();
            foreach (var cell in cells)
            {
                CopyBorderStyle(RightBorder, cell.RightBorder);
            }
        }

        private void OnLeftBorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;

            var cells = GetLeftCells();
            foreach (var cell in cells)
            {
                CopyBorderStyle(LeftBorder, cell.LeftBorder);
            }
        }

        private void OnTopBorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;

            var cells = GetTopCells();
            foreach (var cell in cells)
            {
                CopyBorderStyle(TopBorder, cell.TopBorder);
            }
        }

        /// <summary>
        /// Each edge follows the same pattern. The first matching cell's border is cloned, and the
        /// clone's style is set to None if any cell on that edge has a different border. For
        /// example, three top cells with Solid, Solid and Dashed give a TopBorder copied from the
        /// first cell with style None.
        /// </summary>
        private void InitializeBorders()
        {
            var topCells = GetTopCells();
            var leftCells = GetLeftCells();
            var rightCells = GetRightCells();
            var bottomCells = GetBottomCells();
            var verticalCells = GetVerticalCells();
            var horizontalCells = GetHorizontalCells();

            var firstLeftCell = leftCells.FirstOrDefault();
            // With no left cells (an empty grid), LeftBorder keeps its previous value instead of
            // being cleared. The same applies to top, right and bottom.
            if (firstLeftCell != null)
            {
                var firstLeftCellBorder = firstLeftCell.LeftBorder;
                var leftBorder = firstLeftCellBorder.Clone();
                if (leftCells.Any(c => firstLeftCellBorder.Equals(c.LeftBorder) == false))
                {
                    // The clone's style is changed before the clone is assigned, so the setter has
                    // not yet hooked this table's handler to it and no cell is rewritten.
                    leftBorder.BorderStyle = RTBorderStyle.None;
                }

                LeftBorder = leftBorder;
            }

            var firstTopCell = topCells.FirstOrDefault();
            if (firstTopCell != null)
            {
                var firstTopCellBorder = firstTopCell.TopBorder;
                var topBorder = firstTopCellBorder.Clone();
                if (topCells.Any(c => firstTopCellBorder.Equals(c.TopBorder) == false))
                {
                    topBorder.BorderStyle = RTBorderStyle.None;
                }

                TopBorder = topBorder;
            }

            var firstRightCell = rightCells.FirstOrDefault();
            if (firstRightCell != null)
            {
                var firstRightBorder = firstRightCell.RightBorder;
                var rightBorder = firstRightBorder.Clone();
                if (rightCells.Any(c => firstRightBorder.Equals(c.RightBorder) == false))
                {
                    rightBorder.BorderStyle = RTBorderStyle.None;
                }

                RightBorder = rightBorder;
            }

            var firstBottomCell = bottomCells.FirstOrDefault();
            if (firstBottomCell != null)
            {
                var firstBottomCellBorder = firstBottomCell.BottomBorder;
                var bottomBorder = firstBottomCellBorder.Clone();
                if (bottomCells.Any(c => firstBottomCellBorder.Equals(c.BottomBorder) == false))
                {
                    bottomBorder.BorderStyle = RTBorderStyle.None;
                }

                BottomBorder = bottomBorder;
            }

            if (horizontalCells.Any())
            {
                var firstHorizontalCell = horizontalCells.FirstOrDefault();
                if (firstHorizontalCell != null)
                {
                    var firstHorizontalCellBorder = firstHorizontalCell.TopBorder;
                    var horizontalBorder = firstHorizontalCellBorder.Clone();
                    if (horizontalCells.Any(c => firstHorizontalCellBorder.Equals(c.TopBorder) == false))
                    {
                        horizontalBorder.BorderStyle = RTBorderStyle.None;
                    }
                    HorizontalBorder = horizontalBorder;
                }
            }
            else
            {
                // A single-row table has no interior horizontal line, so the summary is cleared
                // and its handler is detached by the setter.
                HorizontalBorder = null;
            }

            if (verticalCells.Any())
            {
                var firstVerticalCell = verticalCells.FirstOrDefault();
                if (firstVerticalCell != null)
                {
                    var firstVerticalCellBorder = firstVerticalCell.RightBorder;
                    var verticalBorder = firstVerticalCellBorder.Clone();
                    if (verticalCells.Any(c => firstVerticalCellBorder.Equals(c.RightBorder) == false))
                    {
                        verticalBorder.BorderStyle = RTBorderStyle.None;
                    }
                    VerticalBorder = verticalBorder;
                }
            }
            else
            {
                VerticalBorder = null;
            }

            // The setters stay silent when the reference is unchanged, so these calls make sure
            // the UI re-reads every border after each rebuild.
            OnPropertyChanged(() => LeftBorder);
            OnPropertyChanged(() => TopBorder);
            OnPropertyChanged(() => RightBorder);
            OnPropertyChanged(() => BottomBorder);
            OnPropertyChanged(() => HorizontalBorder);
            OnPropertyChanged(() => VerticalBorder);
        }

        private void InitializeBackground()
        {
            // With no cells, the background is left at its previous value.
            if (Cells.Any())
            {
                var firstCellBackground = Cells.FirstOrDefault().Value.Background;

                // Mixed backgrounds leave _background as it was. The field is written directly so
                // that no undo entry is made and no cell is repainted.
                if (Cells.Values.All(c => c.Background.Equals(firstCellBackground)))
                {
                    _background = firstCellBackground;
                    OnPropertyChanged(() => Background);
                }
            }
        }

        private List<CellViewModel> GetLeftCells()
        {
            return Cells.Where(c => c.Key.Column == 0).Select(c => c.Value).ToList();
        }

        private List<CellViewModel> GetTopCells()
        {
            return Cells.Where(c => c.Key.Row == 0).Select(c => c.Value).ToList();
        }

        /// <summary>
        /// A cell is on the right edge when its last spanned column is the final column. For
        /// example, with 3 columns, a cell at column 1 spanning 2 gives 1+2-1 = 2, which matches
        /// 3-1.
        /// </summary>
        private List<CellViewModel> GetRightCells()
        {
            return Cells.Where(c => c.Key.Column + c.Key.ColumnSpan - 1 == ColumnDefinitions.Count - 1).Select(c => c.Value).ToList();
        }

        private List<CellViewModel> GetBottomCells()
        {
            return Cells.Where(c => c.Key.Row + c.Key.RowSpan - 1 == RowDefinitions.Count - 1).Select(c => c.Value).ToList();
        }

        private List<CellViewModel> GetHorizontalCells()
        {
            return Cells.Where(c => c.Key.Row > 0).Select(c => c.Value).ToList();
        }

        /// <summary>
        /// Strictly before the final column. With 3 columns, a cell at column 0 spanning 1 gives 0
        /// &lt; 2 and is included, while one spanning columns 1 to 2 is excluded.
        /// </summary>
        private List<CellViewModel> GetVerticalCells()
        {
            return Cells.Where(c => c.Key.Column+c.Key.ColumnSpan - 1 < ColumnDefinitions.Count - 1).Select(c => c.Value).ToList();
        }

        /// <summary>
        /// Copies values onto the cell's border, leaving both objects separate; the cell border
        /// must not be null.
        /// </summary>
        private void CopyBorderStyle(BorderViewModel sourceBorder, BorderViewModel targetBorder)
        {
            targetBorder.BorderBrush = sourceBorder.BorderBrush;
            targetBorder.BorderStyle = sourceBorder.BorderStyle;
            targetBorder.Thickness = sourceBorder.Thickness;
        }
    }
}
