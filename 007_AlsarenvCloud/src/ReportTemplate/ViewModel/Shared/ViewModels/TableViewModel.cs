/*
 * Presents a report table as an editable grid, with a table-wide background, six aggregate borders
 * (four outer edges plus inner vertical and horizontal lines) and table-level flags, each mapped
 * onto the cells or the RTTable element. The aggregate background and borders are rebuilt from the
 * cells at construction, on selection change and on cell change. A shared cell background is
 * adopted as the table background. Each border is a clone of the first matching cell's border,
 * shown with style None when those cells disagree. Changing a property of an aggregate border runs
 * its handler, which copies brush, style and thickness onto the matching cell borders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    /// <summary>
    /// 报表控件中表格视图模型。
    /// </summary>
    public class TableViewModel : GridViewModel
    {
        /// <summary>
        /// Table-wide background shown to the view; it only tracks the cells when every cell has
        /// the same background (see InitializeBackground).
        /// </summary>
        private RTColor _background;
        /// <summary>
        /// Background that was in effect before the last Background change;
        /// Element_BackgroundChanged swaps it with the current one.
        /// </summary>
        private RTColor _originalBackground;
        /// <summary>
        /// The six aggregate borders are detached clones of cell borders, so editing them never
        /// touches a cell directly; their PropertyChanged handlers push the changes onto the cells.
        /// </summary>
        private BorderViewModel _leftBorder;
        private BorderViewModel _topBorder;
        private BorderViewModel _rightBorder;
        private BorderViewModel _bottomBorder;
        private BorderViewModel _verticalBorder;
        private BorderViewModel _horizontalBorder;

        #region 构造方法

        /// <summary>
        /// 初始化 TableViewMode 类的新实例。
        /// </summary>
        /// <param name="element">表格元素。</param>
        /// <param name="reportInfo">报表信息模型。</param>
        public TableViewModel(IRTTable element, ReportInfo reportInfo = null)
            : base(element, reportInfo)
        {
            // White is the fallback kept when the table has no cells or the cells have mixed
            // backgrounds, because InitializeBackground then leaves these fields untouched.
            _background = RTColor.White;
            _originalBackground = RTColor.White;
            // Both initializers read Cells, so they must run after the base constructor has built
            // the grid.
            InitializeBackground();
            InitializeBorders();
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// 获取或设置背景。
        /// </summary>
        public RTColor Background
        {
            get { return _background; }
            set
            {
                // The change is applied even when the value equals _background if any cell still
                // differs. Example: _background is White and the cells are White and Red; setting
                // White still repaints the Red cell.
                if (!_background.Equals(value) || Cells.Values.Any(c => !c.Background.Equals(value)))
                {
                    // The old value is kept before overwriting so Element_BackgroundChanged can
                    // restore it.
                    _originalBackground = _background;
                    IsChanged = true;
                    // The undo entry is created from the element before any cell changes, and its
                    // new value is taken from a clone after all cells are repainted.
                    var undoRedo = CreateUpdateElementUndoRedo(Element);
                    _background = value;
                    foreach (var cellView in Cells.Values)
                    {
                        // The cell's IsChanging flag is raised only around its own assignment; in
                        // this class the same flag is what keeps a background change off the undo
                        // stack.
                        cellView.IsChanging = true;
                        cellView.Background = value;
                        cellView.IsChanging = false;
                    }

                    // While IsChanging is set, the whole change is applied but no undo entry is
                    // pushed.
                    if (!IsChanging)
                    {
                        undoRedo.NewValue = CreateUndoReDoValue(Element.Clone());
                        _undoredoManager.AddUndoStack(undoRedo);
                    }
                    OnPropertyChanged(() => Background);
                }
            }
        }

        /// <summary>
        /// 获取上边框。
        /// </summary>
        public BorderViewModel TopBorder
        {
            get { return _topBorder; }
            private set
            {
                // Same pattern for all six border setters: the handler moves from the old border
                // to the new one, so only the current aggregate border pushes changes to cells.
                // Nothing is raised when the same reference is assigned again.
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

        /// <summary>
        /// 获取左边框。
        /// </summary>
        public BorderViewModel LeftBorder
        {
            get { return _leftBorder; }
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

        /// <summary>
        /// 获取右边框。
        /// </summary>
        public BorderViewModel RightBorder
        {
            get { return _rightBorder; }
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

        /// <summary>
        /// 获取下边框。
        /// </summary>
        public BorderViewModel BottomBorder
        {
            get { return _bottomBorder; }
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

        /// <summary>
        /// 获取竖直边框。
        /// </summary>
        public BorderViewModel VerticalBorder
        {
            get { return _verticalBorder; }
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

        /// <summary>
        /// 获取水平边框。
        /// </summary>
        public BorderViewModel HorizontalBorder
        {
            get { return _horizontalBorder; }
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

        /// <summary>
        /// 获取或设置是否自动隐藏表格。
        /// </summary>
        public bool AutoHide
        {
            get { return ((RTTable)Element).AutoHide; }
            set
            {
                if (((RTTable)Element).AutoHide != value)
                {
                    IsChanged = true;
                    // Snapshot before the change and clone after it form one undo step; the same
                    // before/after pattern is used by IsAverageColumnWidth and
                    // AllowBreakAcrossPages.
                    var undoRedo = CreateUpdateElementUndoRedo(Element);
                    ((RTTable)Element).AutoHide = value;
                    undoRedo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedo);
                    OnPropertyChanged(() => AutoHide);
                }
            }
        }

        /// <summary>
        /// 获取或设置是否自动调整所有列宽度。
        /// </summary>
        public bool IsAverageColumnWidth
        {
            get { return ((RTTable)Element).IsAverageColumnWidth;  }
            set
            {
                if (((RTTable)Element).IsAverageColumnWidth != value)
                {
                    IsChanged = true;
                    // SetAverageColumnWidth runs before the new snapshot is cloned, so undoing and
                    // redoing restore the recalculated column widths together with the flag.
                    var undoRedo = CreateUpdateElementUndoRedo(Element);
                    ((RTTable)Element).IsAverageColumnWidth = value;
                    ((RTTable)Element).SetAverageColumnWidth();
                    undoRedo.NewValue = CreateUndoReDoValue(Element.Clone());
                    _undoredoManager.AddUndoStack(undoRedo);
                    OnPropertyChanged(() => IsAverageColumnWidth);
                }
            }
        }
        
        /// <summary>
        /// 获取或设置表格是否能在页面上自动截断分布。
        /// </summary>
        public bool AllowBreakAcrossPages
        {
            get { return ((RTTable)Element).AllowBreakAcrossPages; }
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

        /// <summary>
        /// 获取或设置表格外边距。
        /// </summary>
        public RTThickness TableMargin
        {
            get { return ((RTTable)Element).Margin; }
            set
            {
                // Only marks the table changed and notifies; this setter creates no undo entry.
                if (!((RTTable)Element).Margin.Equals(value))
                {
                    IsChanged = true;
                    ((RTTable)Element).Margin = value;
                    OnPropertyChanged(() => TableMargin);
                }
            }
        }

        #endregion


        #region 事件方法

        /// <summary>
        /// Resets every cell to the previous background and stores the current one as the previous.
        /// Example: _background Red, _originalBackground White gives White cells and
        /// _originalBackground Red. _background itself is not changed here.
        /// </summary>
        private void Element_BackgroundChanged(object sender, EventArgs e)
        {
            var temBackground = _background;

            foreach (var cellView in Cells.Values)
            {
                cellView.IsChanging = true;
                cellView.Background = _originalBackground;
                cellView.IsChanging = false;
            }

            _originalBackground = temBackground;
        }

        /// <summary>
        /// 根据参数更新表格边框。
        /// </summary>
        /// <param name="borderBrush">边框画刷。</param>
        /// <param name="borderStyle">边框样式。</param>
        /// <param name="thickness">边框宽度。</param>
        public void UpdateBorders(RTColor borderBrush, RTBorderStyle borderStyle, float thickness)
        {
            // Each call assigns style, brush and thickness one after another. Each assignment that
            // raises PropertyChanged reruns the matching handler, which copies all three values to
            // the cells.
            UpdateBoder(LeftBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(TopBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(RightBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(BottomBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(VerticalBorder, borderBrush, borderStyle, thickness);
            UpdateBoder(HorizontalBorder, borderBrush, borderStyle, thickness);
        }
        private void UpdateBoder(BorderViewModel border, RTColor borderBrush, RTBorderStyle borderStyle, float thickness)
        {
            // HorizontalBorder and VerticalBorder are null when the table has no inner lines, and
            // edge borders can be null if the table never had cells, so those are skipped.
            if (border == null)
            {
                return;
            }
            border.BorderStyle = borderStyle;
            border.BorderBrush = borderBrush;
            border.Thickness = thickness;
        }

        /// <summary>
        /// Aggregate values are rebuilt from the cells on every selection change, discarding any
        /// mixed-state display from before.
        /// </summary>
        protected override void OnIsSelectedChanged()
        {
            InitializeBackground();
            InitializeBorders();
        }

        /// <summary>
        /// The base class updates the cell set first, so the rebuild below sees the new rows,
        /// columns and spans.
        /// </summary>
        protected override void OnCellChanged(object sender, CellsChangedArgs e)
        {
            base.OnCellChanged(sender, e);
            InitializeBackground();
            InitializeBorders();
        }

        /// <summary>
        /// Whatever property changed, all three values are copied, and IsChanged is set even if
        /// nothing differs.
        /// </summary>
        private void OnVerticalBorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;
            // Inner vertical lines are stored as the right border of every cell not touching the
            // last column.
            var cells = GetVerticalCells();
            foreach (var cell in cells)
            {
                CopyBorderStyle(VerticalBorder, cell.RightBorder);
            }
        }

        /// <summary>
        /// Inner horizontal lines are stored as the top border of every cell that starts below the
        /// first row.
        /// </summary>
        private void OnHorizontalBorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;
            var cells = GetHorizontalCells();
            foreach (var cell in cells)
            {
                CopyBorderStyle(HorizontalBorder, cell.TopBorder);
            }
        }

        /// <summary>
        /// 将TableMargin属性的值设置为零。
        /// </summary>
        public void Resetmargin()
        {
            // Goes through the TableMargin setter, so nothing is marked changed when the margin is
            // already zero.
            TableMargin = new RTThickness(0);
        }

        private void OnBottomBorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;
            // Cells spanning down to the last row receive the style on their own bottom border.
            var cells = GetBottomCells();
            foreach (var cell in cells)
            {
                CopyBorderStyle(BottomBorder, cell.BottomBorder);
            }
        }

        /// <summary>
        /// Cells spanning to the last column receive the style on their right border. These cells
        /// are never in the vertical set, so the two handlers don't overwrite each other.
        /// </summary>
        private void OnRightBorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;
            var cells = GetRightCells();
            foreach (var cell in cells)
            {
                CopyBorderStyle(RightBorder, cell.RightBorder);
            }
        }

        /// <summary>
        /// Cells in column 0 receive the style on their left border.
        /// </summary>
        private void OnLeftBorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsChanged = true;
            var cells = GetLeftCells();
            foreach (var cell in cells)
            {
                CopyBorderStyle(LeftBorder, cell.LeftBorder);
            }
        }

        /// <summary>
        /// Cells in row 0 receive the style on their top border; every other cell's top border
        /// belongs to HorizontalBorder.
        /// </summary>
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
        /// Each aggregate border is derived the same way: clone the first cell's relevant border,
        /// then blank its style if any other cell on that edge differs.
        /// </summary>
        private void InitializeBorders()
        {
            var topCells = GetTopCells();
            var leftCells = GetLeftCells();
            var rightCells = GetRightCells();
            var bottomCells = GetBottomCells();
            var verticalCells = GetVerticalCells();
            var horizontalCells = GetHorizontalCells();

            // With no cells on an edge the previous aggregate border is kept, unlike the inner
            // borders, which are set to null.
            var firstLeftCell = leftCells.FirstOrDefault();
            if (firstLeftCell != null)
            {
                var firstLeftCellBorder = firstLeftCell.LeftBorder;
                var leftBorder = firstLeftCellBorder.Clone();
                // A mixed edge is shown as style None while keeping the first cell's brush and
                // thickness. Example: left borders Solid, Solid, Dashed give a LeftBorder clone
                // with style None.
                if (leftCells.Any(c => !firstLeftCellBorder.Equals(c.LeftBorder)))
                {
                    leftBorder.BorderStyle = RTBorderStyle.None;
                }
                // Assigning through the private setter moves the PropertyChanged handler onto the
                // new clone, so the blanked style doesn't reach the cells until the user edits it.
                LeftBorder = leftBorder;
            }

            var firstTopCell = topCells.FirstOrDefault();
            if (firstTopCell != null)
            {
                var firstTopCellBorder = firstTopCell.TopBorder;
                var topBorder = firstTopCellBorder.Clone();
                if (topCells.Any(c => !firstTopCellBorder.Equals(c.TopBorder)))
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
                if (rightCells.Any(c => !firstRightBorder.Equals(c.RightBorder)))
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
                if (bottomCells.Any(c => !firstBottomCellBorder.Equals(c.BottomBorder)))
                {
                    bottomBorder.BorderStyle = RTBorderStyle.None;
                }
                BottomBorder = bottomBorder;
            }

            // A single-row table has no cell with Row above 0, so HorizontalBorder becomes null.
            if (horizontalCells.Any())
            {
                var firstHorizontalCell = horizontalCells.FirstOrDefault();
                if (firstHorizontalCell != null)
                {
                    var firstHorizontalCellBorder = firstHorizontalCell.TopBorder;
                    var horizontalBorder = firstHorizontalCellBorder.Clone();
                    if (horizontalCells.Any(c => !firstHorizontalCellBorder.Equals(c.TopBorder)))
                    {
                        horizontalBorder.BorderStyle = RTBorderStyle.None;
                    }
                    HorizontalBorder = horizontalBorder;
                }
            }
            else
            {
                // A null inner border is skipped by UpdateBorders.
                HorizontalBorder = null;
            }

            // A single-column table has every cell touching the last column, so VerticalBorder
            // becomes null.
            if (verticalCells.Any())
            {
                var firstVerticalCell = verticalCells.FirstOrDefault();
                if (firstVerticalCell != null)
                {
                    var firstVerticalCellBorder = firstVerticalCell.RightBorder;
                    var verticalBorder = firstVerticalCellBorder.Clone();
                    if (verticalCells.Any(c => !firstVerticalCellBorder.Equals(c.RightBorder)))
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

            // The setters raise only when the reference changes, so these calls notify the view
            // even when a border was left unchanged.
            OnPropertyChanged(() => LeftBorder);
            OnPropertyChanged(() => TopBorder);
            OnPropertyChanged(() => RightBorder);
            OnPropertyChanged(() => BottomBorder);
            OnPropertyChanged(() => HorizontalBorder);
            OnPropertyChanged(() => VerticalBorder);
        }

        /// <summary>
        /// Mixed backgrounds or no cells leave _background as it was, so the view can show a stale
        /// value in those cases.
        /// </summary>
        private void InitializeBackground()
        {
            if (Cells.Any())
            {
                var firstCellBackground = Cells.FirstOrDefault().Value.Background;
                // All cells are compared with the first one, so the result doesn't depend on the
                // order Cells enumerates in.
                if (Cells.Values.All(c => c.Background.Equals(firstCellBackground)))
                {
                    _background = firstCellBackground;
                    OnPropertyChanged(() => Background);
                }
            }
        }

        /// <summary>
        /// Cells are keyed by position; the key's Row, Column, RowSpan and ColumnSpan decide which
        /// edge set a cell belongs to.
        /// </summary>
        private List<CellViewModel> GetLeftCells()
        {
            return Cells.Where(c => c.Key.Column == 0).Select(c => c.Value).ToList();
        }

        private List<CellViewModel> GetTopCells()
        {
            return Cells.Where(c => c.Key.Row == 0).Select(c => c.Value).ToList();
        }

        /// <summary>
        /// A cell is on the right edge if its last spanned column is the last column. Example: 4
        /// columns, cell at Column 2 with ColumnSpan 2: 2 + 2 - 1 = 3 = 4 - 1.
        /// </summary>
        private List<CellViewModel> GetRightCells()
        {
            return Cells.Where(c => c.Key.Column + c.Key.ColumnSpan - 1 == ColumnDefinitions.Count - 1).Select(c => c.Value)
                .ToList();
        }

        /// <summary>
        /// Example: 3 rows, cell at Row 1 with RowSpan 2: 1 + 2 - 1 = 2 = 3 - 1, so it is a bottom
        /// cell.
        /// </summary>
        private List<CellViewModel> GetBottomCells()
        {
            return Cells.Where(c => c.Key.Row + c.Key.RowSpan -1 == RowDefinitions.Count - 1).Select(c => c.Value)
                .ToList();
        }
        
        /// <summary>
        /// Only the starting row is checked, so a cell spanning from row 0 into lower rows is not
        /// included.
        /// </summary>
        private List<CellViewModel> GetHorizontalCells()
        {
            return Cells.Where(c => c.Key.Row > 0).Select(c => c.Value).ToList();
        }

        /// <summary>
        /// The complement of GetRightCells. Example: 4 columns, a cell at Column 0 with span 1 ends
        /// at 0 &lt; 3 and is included; a cell at Column 2 with span 2 ends at 3 and is not.
        /// </summary>
        private List<CellViewModel> GetVerticalCells()
        {
            return Cells.Where(c => c.Key.Column + c.Key.ColumnSpan - 1 < ColumnDefinitions.Count - 1).Select(c => c.Value)
                .ToList();
        }

        /// <summary>
        /// All three properties are always copied together, so a style change also reapplies the
        /// aggregate's brush and thickness to each target.
        /// </summary>
        private void CopyBorderStyle(BorderViewModel sourceBorder, BorderViewModel targetBorder)
        {
            targetBorder.BorderBrush = sourceBorder.BorderBrush;
            targetBorder.BorderStyle = sourceBorder.BorderStyle;
            targetBorder.Thickness = sourceBorder.Thickness;
        }
        #endregion
    }
}
