/*
 * Models an editable table as a list of column widths, a list of row heights and a dictionary that
 * maps each cell's top-left position and spans to the cell. Most structural edits (merge, split,
 * insert or delete of rows and columns) work the same way. They collect the affected entries and
 * take them out of the dictionary. They add them back under shifted or resized positions and
 * create blank cells for new slots. Then they fix borders and raise CellsChanged with the added
 * and removed pairs. The two definition lists are notification lists whose callbacks re-raise
 * their changes as the grid's own events. Flags such as IsDelete, IsInsertColumn and IsMergeCell
 * are set only while an operation runs, and most edits end by asking the owning template document
 * to make a cell current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Report.Shared.Models
{
    /// <summary>
    /// A spanning cell has exactly one dictionary entry, keyed by its top-left slot, so every slot
    /// it covers is found through GetCell's rectangle test rather than by a direct key lookup.
    /// </summary>
    [Serializable]
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class RTGrid : Element, IGrid
    {
        /// <summary>
        /// Slack used by InsertColumn so that columns already at MinWidth, give or take rounding,
        /// are not narrowed any further.
        /// </summary>
        private const double Tolerance = 0.0001d;
        /// <summary>
        /// Default height for rows created by AddRow, SetCells and InsertRow, and the minimum that
        /// SetHeight restores for fixed-height rows.
        /// </summary>
        private const double MinHeight = 18d;
        /// <summary>
        /// Width given to an inserted column; DivideColWidth also takes this total amount back from
        /// the existing columns to make room for it.
        /// </summary>
        private const double MinWidth = 21d;
        /// <summary>
        /// Wrapped so that list changes reach OnColumnDefinitionsCollectionChangedCallback; direct
        /// writes to an item's Width go through no callback, so those edits raise
        /// ColumnWidthChanged themselves.
        /// </summary>
        private NotificationList<RTColumnDefinition> _columnDefinitions;
        private NotificationList<RTRowDefinition> _rowDefinitions;
        /// <summary>
        /// Keys are CellPostion objects holding row, column, row span and column span; operations
        /// that move a cell remove its entry and add it again under a new or altered key.
        /// </summary>
        private Dictionary<CellPostion, ICell> _cells;

        /// <summary>
        /// Raised from the list callback and also directly by MergeCell, with the removed
        /// definitions as the first list.
        /// </summary>
        public event EventHandler<CollectionChangedArgs<RTColumnDefinition>> ColumnDefinitionCollectionChanged;

        /// <summary>
        /// Raised by SetWidth and SetAverageColumnWidth with an empty first list and the columns
        /// whose width changed as the second.
        /// </summary>
        public event EventHandler<CollectionChangedArgs<RTColumnDefinition>> ColumnWidthChanged;

        public event EventHandler<CollectionChangedArgs<RTRowDefinition>> RowDefinitionCollectionChanged;

        public event EventHandler<CollectionChangedArgs<RTRowDefinition>> RowHeightChanged;

        /// <summary>
        /// A moved cell appears twice in one notification: under its old key among the removed
        /// pairs and under its new key among the added pairs.
        /// </summary>
        public event EventHandler<CellsChangedArgs> CellsChanged;

        /// <summary>
        /// Raised only by UpdateElementProperty, with null arguments, before the whole cell set is
        /// replaced.
        /// </summary>
        public event EventHandler CellsClear;

        /// <summary>
        /// 是否删除行
        /// </summary>
        [JsonIgnore]
        public bool IsDelete { get; set; }

        /// <summary>
        /// 插入列
        /// </summary>
        [JsonIgnore]
        public bool IsInsertColumn { get; set; }

        /// <summary>
        /// 待删除行
        /// </summary>
        [JsonIgnore]
        public int DeleteRowIndex { get; set; }

        /// <summary>
        /// 待删除列
        /// </summary>
        [JsonIgnore]
        public int DeleteColumnIndex { get; set; }

        /// <summary>
        /// 新添列宽
        /// </summary>
        [JsonIgnore]
        public double DivideWidth { get; set; }

        /// <summary>
        /// 合并单元格
        /// </summary>
        [JsonIgnore]
        public bool? IsMergeCell { get; set; }

        /// <summary>
        /// 被删除的列起始位置
        /// </summary>
        [JsonIgnore]
        public int MergeDeleteStartColumnIndex { get; set; }

        /// <summary>
        /// 被删除的列终止位置
        /// </summary>
        [JsonIgnore]
        public int MergeDeleteEndColumnIndex { get; set; }

        /// <summary>
        /// Returns a fresh copy on every read, so the backing list cannot be changed through it;
        /// the items are shared, though, so setting Width on one does change the grid. Loops that
        /// test ColumnDefinitions.Count on each pass make a new copy each time.
        /// </summary>
        public IReadOnlyList<RTColumnDefinition> ColumnDefinitions => _columnDefinitions.ToList();

        /// <summary>
        /// Data contract member for the column list; the setter wraps the deserialized sequence in
        /// a new notification list bound to the callback, so column events keep working on a
        /// deserialized grid.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        private IEnumerable<RTColumnDefinition> DataContractColumnDefinitions
        {
            get => _columnDefinitions;
            set =>
                _columnDefinitions =
                    new NotificationList<RTColumnDefinition>(value, OnColumnDefinitionsCollectionChangedCallback);
        }

        /// <summary>
        /// Same copy-on-read behaviour as ColumnDefinitions.
        /// </summary>
        public IReadOnlyList<RTRowDefinition> RowDefinitions => _rowDefinitions.ToList();

        /// <summary>
        /// Rebuilds the notification list around deserialized rows, mirroring
        /// DataContractColumnDefinitions.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        private IEnumerable<RTRowDefinition> DataContractRowDefinitions
        {
            get => _rowDefinitions;
            set => _rowDefinitions =
                new NotificationList<RTRowDefinition>(value, OnRowDefinitionsCollectionChangedCallback);
        }

        /// <summary>
        /// The setter stores the caller's instance and does not copy it; any value that is not a
        /// Dictionary&lt;CellPostion, ICell&gt; fails the cast. No event is raised here, so callers
        /// report or reparent the new cells themselves.
        /// </summary>
        public IReadOnlyDictionary<CellPostion, ICell> Cells
        {
            get => _cells;
            set =>
                _cells = value == _cells
                    ? _cells
                    : (Dictionary<CellPostion, ICell>)value;
        }

        /// <summary>
        /// Round-trips the dictionary directly; unlike the definition lists, no wrapping is needed
        /// because the dictionary raises no callbacks.
        /// </summary>
        [JsonIgnore]
        [DataMember]
        private Dictionary<CellPostion, ICell> DataContractCells
        {
            get => _cells;
            set => _cells = value;
        }

        /// <summary>
        /// Rebuilt on every read by flattening each cell's elements in dictionary enumeration
        /// order.
        /// </summary>
        [JsonIgnore]
        public IReadOnlyList<IElement> Elements => _cells.Values.SelectMany(v => v.GetAllElements()).ToList();

        /// <summary>
        /// Starts with no rows, columns or cells; SetCells or the SetRow/ColumnDefinitions methods
        /// fill it. Clone passes a null parent.
        /// </summary>
        public RTGrid(IReportElement parent) : base(parent)
        {
            HorizontalAlignment = HorizontalLayout.Left;
            ElementType = ElementType.RTGrid;
            _columnDefinitions =
                new NotificationList<RTColumnDefinition>(OnColumnDefinitionsCollectionChangedCallback, 4);
            _rowDefinitions = new NotificationList<RTRowDefinition>(OnRowDefinitionsCollectionChangedCallback, 4);
            _cells = new Dictionary<CellPostion, ICell>();
        }

        /// <summary>
        /// 删除单个行
        /// </summary>
        /// <param name="index"></param>
        public void DeleteRow(int index)
        {
            // The row definition goes first; then the cells are walked over a snapshot, because
            // the loop removes and re-adds entries while it runs.
            _rowDefinitions.RemoveAt(index);
            foreach (var cell in _cells.ToList())
            {
                var activeCellRow = cell.Key.Row;
                // Last row the cell covers; for example a cell at row 2 with RowSpan 3 ends at row
                // 4.
                var activeCellEndRow = activeCellRow + cell.Key.RowSpan - 1;
                // Cells that end above the deleted row keep their key and entry.
                if (activeCellEndRow < index)
                {
                    continue;
                }

                // Every other cell is taken out. A cell that starts on the deleted row is dropped;
                // one that starts above it loses one row of span; one that starts below moves up a
                // row.
                _cells.Remove(cell.Key);

                if (activeCellRow == index) continue;
                // Example: deleting row 2 with a cell at row 1, span 3 (ends at 3): the cell stays
                // at row 1 with span 2.
                if (activeCellRow < index) cell.Key.RowSpan--;
                if (activeCellRow > index) cell.Key.Row--;
                // The key object itself was altered above, so the entry is stored again under it.
                // Unlike DeleteSelectedRow, this method raises no CellsChanged and adjusts no
                // borders.
                _cells[cell.Key] = cell.Value;
            }
        }

        /// <summary>
        /// 添加行
        /// </summary>
        public void AddRow()
        {
            // Fills the new row with one 1x1 cell per column, using the current row count as the
            // new row index; the definition is appended only afterwards so that index is still
            // correct.
            for (var i = 0; i < ColumnDefinitions.Count; i++)
            {
                var position = new CellPostion(RowDefinitions.Count, i, 1, 1);
                var cell = CreateCell();
                _cells.Add(position, cell);
            }

            // Raises no CellsChanged; the only notification comes through the row list callback.
            _rowDefinitions.Add(new RTRowDefinition() { Height = MinHeight });
        }

        /// <summary>
        /// 选择合并现有单元格
        /// </summary>
        /// <param name="startRowIndex"></param>
        /// <param name="endRowIndex"></param>
        /// <param name="startColumnIndex"></param>
        /// <param name="endColumnIndex"></param>
        public void MergeCell(int startRowIndex, int endRowIndex, int startColumnIndex, int endColumnIndex)
        {
            // Counts are taken before any column is removed further down.
            var rowCount = RowDefinitions.Count;
            var colCount = ColumnDefinitions.Count;
            // Returns without change when any index lies outside the grid or a start index is past
            // its end index.
            if (!(startRowIndex >= 0 && startRowIndex <= rowCount - 1 && endRowIndex >= 0 && endRowIndex <= rowCount - 1 && startColumnIndex >= 0 && startColumnIndex <= colCount - 1 && endColumnIndex >= 0 && endColumnIndex <= colCount - 1 && startRowIndex <= endRowIndex) || startColumnIndex > endColumnIndex) return; //参数不符合要求，直接返回
            // A selection of a single slot (start equals end in both directions) is also ignored.
            if (endRowIndex <= startRowIndex && endColumnIndex <= startColumnIndex) return;

            // oldCells collects every entry added during the merge, shifted ones and the new cell
            // alike, and is reported as the added list; removedCells gathers every entry taken
            // out.
            var oldCells = new List<KeyValuePair<CellPostion, ICell>>();
            var removedCells = new List<KeyValuePair<CellPostion, ICell>>();
            // Only cells whose top-left slot lies inside the rectangle are merged; a spanning cell
            // that starts outside it but reaches in is left in place.
            var mergeCells = _cells.Where(c => c.Key.Row >= startRowIndex && c.Key.Row <= endRowIndex && c.Key.Column >= startColumnIndex && c.Key.Column <= endColumnIndex).ToList();

            foreach (var cell in mergeCells)
            {
                _cells.Remove(cell.Key);
                removedCells.Add(cell);
            }

            //计算新生成单元格行跨度和列跨度
            var currentRowSpan = endRowIndex - startRowIndex + 1;
            // Starts as the selected column width but is reset to 1 when the merged columns are
            // collapsed into a single column definition.
            var currentColumnSpan = endColumnIndex - startColumnIndex + 1;
            var rtColumnDefinitions = new List<RTColumnDefinition>();
            // In a one-row grid, columns are not spanned. The extra columns are removed, their
            // widths are added to the start column, and later cells shift left. Example: five
            // columns, merging 1..3 gives deleteCount 2, the cell at column 4 moves to column 2,
            // and the new cell spans one column.
            if (rowCount == 1 && startColumnIndex < endColumnIndex)
            {
                var deleteCount = endColumnIndex - startColumnIndex;
                var nextCells = _cells.Where(c => c.Key.Row >= startRowIndex && c.Key.Row <= endRowIndex&& c.Key.Column > endColumnIndex).ToList();
                foreach (var cell in nextCells)
                {
                    _cells.Remove(cell.Key);
                    removedCells.Add(cell);
                }

                // Shifted cells keep their spans and are reported as added under their new keys.
                foreach (var cell in nextCells)
                {
                    var pos = new CellPostion(cell.Key.Row, cell.Key.Column - deleteCount, cell.Key.RowSpan, cell.Key.ColumnSpan);
                    var tempCell = new KeyValuePair<CellPostion, ICell>(pos, cell.Value);
                    oldCells.Add(tempCell);
                    _cells.Add(tempCell.Key, tempCell.Value);
                }

                // IsMergeCell and the two MergeDelete indices hold meaningful values only while
                // the columns are being removed; IsMergeCell returns to false right after.
                IsMergeCell = true;
                MergeDeleteStartColumnIndex = startColumnIndex + 1;
                MergeDeleteEndColumnIndex = endColumnIndex;
                var tempWidth = 0d;
                // Each RemoveAt shifts the later columns down, so the same index is removed (end -
                // start) times. Example: start 1, end 3 removes index 2 twice, taking the original
                // columns 2 and 3. The Count check stops the loop if nothing is left at that
                // index.
                for (var i = MergeDeleteStartColumnIndex; i <= MergeDeleteEndColumnIndex; i++)
                {
                    if (_columnDefinitions.Count > MergeDeleteStartColumnIndex)
                    {
                        var tempColumn = _columnDefinitions[MergeDeleteStartColumnIndex];
                        tempWidth += tempColumn.Width;
                        rtColumnDefinitions.Add(tempColumn);
                        _columnDefinitions.RemoveAt(MergeDeleteStartColumnIndex);
                    }
                }

                // The start column absorbs the removed widths, so the table's total width is
                // unchanged.
                _columnDefinitions[startColumnIndex].Width += tempWidth;
                IsMergeCell = false;

                ColumnDefinitionCollectionChanged?.Invoke(this, new CollectionChangedArgs<RTColumnDefinition>(rtColumnDefinitions, Enumerable.Empty<RTColumnDefinition>().ToList()));

                // The merged area now lies in one column definition, so the new cell needs no
                // column span.
                currentColumnSpan = 1;
            }

            // With several rows, columns are collapsed only if every row outside the merge range
            // already has a cell starting at startColumnIndex whose ColumnSpan equals the merge
            // width. Otherwise the new cell just spans the columns.
            if (rowCount > 1 && startColumnIndex < endColumnIndex)
            {
                var colSpan = endColumnIndex - startColumnIndex + 1;
                var columnMerge = true;
                for (var i = 0; i < rowCount; i++)
                {
                    if (i >= startRowIndex && i <= endRowIndex) continue;
                    // True when row i already holds a cell starting at the start column with
                    // exactly colSpan columns; one row without such a cell cancels the collapse.
                    // Example: merging cols 1..2 in row 0 of a three-row grid needs span-2 cells
                    // at column 1 in rows 1 and 2.
                    var noMerge = _cells.Any(a => a.Key.Row == i && a.Key.Column == startColumnIndex && a.Key.ColumnSpan == colSpan);
                    if (!noMerge)
                    {
                        columnMerge = false;
                        break;
                    }
                }

                if (columnMerge)
                {
                    var deleteCount = endColumnIndex - startColumnIndex;
                    //同一位置合并前一列与后一列
                    var nextCells = _cells.Where(c => c.Key.Column > endColumnIndex).ToList();
                    foreach (var cell in nextCells)
                    {
                        _cells.Remove(cell.Key);
                        removedCells.Add(cell);
                    }

                    foreach (var cell in nextCells)
                    {
                        var pos = new CellPostion(cell.Key.Row, cell.Key.Column - deleteCount, cell.Key.RowSpan, cell.Key.ColumnSpan);
                        var tempCell = new KeyValuePair<CellPostion, ICell>(pos, cell.Value);
                        oldCells.Add(tempCell);
                        _cells.Add(tempCell.Key, tempCell.Value);
                    }

                    // The already-joined cells in the other rows start at the start column; their
                    // column span shrinks by deleteCount so they cover only the surviving column,
                    // for example span 2 becomes 1.
                    var backCells = _cells.Where(c => (c.Key.Row < startRowIndex || c.Key.Row > endRowIndex) && c.Key.Column == startColumnIndex).ToList();
                    foreach (var cell in backCells)
                    {
                        _cells.Remove(cell.Key);
                        removedCells.Add(cell);
                    }

                    foreach (var cell in backCells)
                    {
                        var pos = new CellPostion(cell.Key.Row, cell.Key.Column, cell.Key.RowSpan, cell.Key.ColumnSpan - deleteCount);
                        var tempCell = new KeyValuePair<CellPostion, ICell>(pos, cell.Value);
                        oldCells.Add(tempCell);
                        _cells.Add(tempCell.Key, tempCell.Value);
                    }

                    IsMergeCell = true;
                    MergeDeleteStartColumnIndex = startColumnIndex + 1;
                    MergeDeleteEndColumnIndex = endColumnIndex;
                    var tempWidth = 0d;
                    // Same column-removal loop as in the one-row case.
                    for (var i = MergeDeleteStartColumnIndex; i <= MergeDeleteEndColumnIndex; i++)
                    {
                        if (_columnDefinitions.Count > MergeDeleteStartColumnIndex)
                        {
                            var tempColumn = _columnDefinitions[MergeDeleteStartColumnIndex];
                            tempWidth += tempColumn.Width;
                            rtColumnDefinitions.Add(tempColumn);
                            _columnDefinitions.RemoveAt(MergeDeleteStartColumnIndex);
                        }
                    }

                    _columnDefinitions[startColumnIndex].Width += tempWidth;
                    IsMergeCell = false;

                    ColumnDefinitionCollectionChanged?.Invoke(this, new CollectionChangedArgs<RTColumnDefinition>(rtColumnDefinitions, Enumerable.Empty<RTColumnDefinition>().ToList()));
                    currentColumnSpan = 1;
                }
            }

            // The new cell is created blank at the top-left of the selection; content of the cells
            // it replaces is not carried over.
            var position1 = new CellPostion(startRowIndex, startColumnIndex, currentRowSpan, currentColumnSpan);
            var newCell = CreateCell();
            _cells.Add(position1, newCell);
            oldCells.Add(new KeyValuePair<CellPostion, ICell>(position1, newCell));

            // Borders and background come from the cells that were merged away, looked up under
            // their original positions.
            SetCellBordersAfterCellMerged(new KeyValuePair<CellPostion, ICell>(position1, newCell), mergeCells);
            RaiseCellsChanged(oldCells, removedCells);

            // Ends as null, distinct from the false set after a column collapse, so readers can
            // tell a finished merge from one still removing columns.
            IsMergeCell = null;

        }

        /// <summary>
        /// Grows the grid to at least row by column slots; it never removes anything, so smaller
        /// values add nothing.
        /// </summary>
        public void SetCells(int row, int column)
        {
            var addedCells = new List<KeyValuePair<CellPostion, ICell>>();
            for (var i = 0; i < row; i++)
            {
                for (var j = 0; j < column; j++)
                {
                    // Slots inside the existing area are skipped. Example: a 2x2 grid grown to 3x3
                    // gets five new cells: (0,2), (1,2), (2,0), (2,1) and (2,2). The counts here
                    // are read before the definitions below are added, which is why this loop runs
                    // first.
                    if (i < RowDefinitions.Count && j < ColumnDefinitions.Count) continue;
                    var cell = CreateCell();
                    var pos = new CellPostion(i, j, 1, 1);

                    addedCells.Add(new KeyValuePair<CellPostion, ICell>(pos, cell));
                    _cells.Add(pos, cell);
                }
            }

            for (var i = RowDefinitions.Count; i < row; i++)
            {
                _rowDefinitions.Add(new RTRowDefinition() { Height = MinHeight });
            }

            for (var j = ColumnDefinitions.Count; j < column; j++)
            {
                // New columns keep the definition's default width; no width is assigned here.
                _columnDefinitions.Add(new RTColumnDefinition());
            }

            // Borders are adjusted before the event so handlers see the final styles.
            SetCellBordersAfterSplitCell(addedCells);
            RaiseCellsChanged(addedCells, Enumerable.Empty<KeyValuePair<CellPostion, ICell>>().ToList());
        }

        public void InsertRow(CellPostion postion, bool isRowAbove)
        {
            var rowIndex = postion.Row;
            // Above: the new row takes the selected cell's row. Below: it goes right after the
            // cell's last row. Example: a cell at row 2 with RowSpan 3 inserted below gives
            // newRowIndex 5.
            var offsetRow = isRowAbove ? 0 : 1 + postion.RowSpan - 1;
            var newRowIndex = rowIndex + offsetRow;
            _rowDefinitions.Insert(newRowIndex, new RTRowDefinition() { Height = MinHeight });
            var newAddedCells = new List<KeyValuePair<CellPostion, ICell>>();

            var copyCells = new List<KeyValuePair<CellPostion, ICell>>();
            var removeCells = new List<KeyValuePair<CellPostion, ICell>>();
            var copyNewRowCells = new List<KeyValuePair<CellPostion, ICell>>();

            //修改后添加行之后的所有行
            var backCells = _cells.Where(c => c.Key.Row + c.Key.RowSpan - 1 >= newRowIndex).ToList();
            var mergeCells = new List<KeyValuePair<CellPostion, ICell>>();
            if (isRowAbove)
            {
                // Templates for the new row's cells are the cells starting on the selected row,
                // which the new row will push down.
                copyCells = _cells.Where(a => a.Key.Row == rowIndex).ToList();
                // Multi-row cells that reach the insertion row from their start or above; these
                // are resized rather than simply shifted.
                removeCells = _cells.Where(c => newRowIndex <= c.Key.Row + c.Key.RowSpan - 1 && newRowIndex >= c.Key.Row && c.Key.RowSpan > 1).ToList();
            }
            else
            {
                // Reduces to cells whose last row is the one just before the new row; they serve
                // as templates for the new cells.
                copyCells = _cells.Where(a => (a.Key.Row == newRowIndex - 1 || (a.Key.Row + a.Key.RowSpan - 1 == newRowIndex - 1)) && a.Key.Row + a.Key.RowSpan - 1 < newRowIndex).ToList();
                // A template is skipped when a cell starting above the new row covers its column
                // and reaches past it into the new row, since that cell will stretch over the new
                // row instead.
                foreach (var cell in copyCells)
                {
                  //被合并的单元格，排除
                    if (_cells.Any(a => a.Key.Row < newRowIndex && a.Key.Column <= cell.Key.Column && a.Key.Column + a.Key.ColumnSpan - 1 >= cell.Key.Column && a.Key.RowSpan - 1 + a.Key.Row >= newRowIndex))
                    {
                        mergeCells.Add(cell);
                    }
                }

                removeCells = _cells.Where(c => newRowIndex <= c.Key.Row + c.Key.RowSpan - 1 && newRowIndex >= c.Key.Row && c.Key.RowSpan > 1).ToList();
            }


            // Shifted and resized cells are both taken out before any is added back, so re-added
            // keys cannot collide with stale entries.
            foreach (var cell in backCells)
            {
                _cells.Remove(cell.Key);
            }

            foreach (var cell in removeCells)
            {
                _cells.Remove(cell.Key);
            }

            // Plain cells move down one row with unchanged spans.
            foreach (var cell in backCells)
            {
                var removeCell = cell;
                if (removeCells.Any(a => a.Key == removeCell.Key)) continue;
                var position = new CellPostion(removeCell.Key.Row + 1, removeCell.Key.Column, removeCell.Key.RowSpan, removeCell.Key.ColumnSpan);
                var tempCell = new KeyValuePair<CellPostion, ICell>(position, removeCell.Value);
                newAddedCells.Add(tempCell);
                _cells.Add(tempCell.Key, tempCell.Value);
            }

            // addSpan moves a spanning cell that starts exactly on the new row down by one. offset
            // grows its span by one only when it covers the selected cell's edge in a different
            // column. Example, inserting below a 1-row cell at (1,1): newRowIndex 2. A cell at
            // (0,0) with span 3 becomes span 4. A cell starting at row 2 with span 2 moves to row
            // 3 with span 2.
            foreach (var cell in removeCells)
            {
                var addSpan = 0;
                int offset = 1;
                if (!isRowAbove)
                {
                    addSpan = cell.Key.Row == newRowIndex ? 1 : 0;
                    if (rowIndex + postion.RowSpan > cell.Key.Row && rowIndex + postion.RowSpan <= cell.Key.Row + cell.Key.RowSpan - 1&&cell.Key.Column != postion.Column)
                    {
                        //选中的行被包裹范围
                        offset = 1;
                    }
                    else
                    {
                        offset = 0;
                    }
                }
                else
                {
                    addSpan = cell.Key.Row == newRowIndex ? 1 : 0;
                    // Above case: the selected row must fall after the spanning cell's start and
                    // within its span, in a column other than the selected one, for the span to
                    // grow.
                    if (rowIndex > cell.Key.Row && rowIndex <= cell.Key.Row + cell.Key.RowSpan&&cell.Key.Column!=postion.Column)
                    {
                        //选中的行被包裹范围
                        offset = 1;
                    }
                    else
                    {
                        offset = 0;
                    }
                }

                var position = new CellPostion(cell.Key.Row + addSpan, cell.Key.Column, cell.Key.RowSpan + offset, cell.Key.ColumnSpan);
                var tempCell = new KeyValuePair<CellPostion, ICell>(position, cell.Value);
                newAddedCells.Add(tempCell);
                _cells.Add(tempCell.Key, tempCell.Value);
            }

            // Resized cells are reported among the removed entries under their old keys, alongside
            // the shifted ones.
            if (removeCells.Count > 0)
            {
                backCells.AddRange(removeCells);
            }

            foreach (var cell in copyCells)
            {
                var copyCell = cell;
                if (mergeCells.Any(a => a.Key == copyCell.Key)) continue;
                // Each new cell is one row high and keeps its template's column span so the new
                // row lines up with the columns above or below.
                var position = new CellPostion(newRowIndex, copyCell.Key.Column, 1, copyCell.Key.ColumnSpan);
                var newCell = CreateCell();
                newAddedCells.Add(new KeyValuePair<CellPostion, ICell>(position, newCell));
                _cells.Add(position, newCell);
                copyNewRowCells.Add(new KeyValuePair<CellPostion, ICell>(position, newCell));
            }

            // New cells copy their borders from the neighbour above or below; see
            // SetCellBordersAfterInsertRow.
            SetCellBordersAfterInsertRow(copyNewRowCells, isRowAbove);

            RaiseCellsChanged(newAddedCells, backCells);
            // Picks the new row: inserting above leaves the new row at the selected cell's old row
            // index, and inserting below puts it right after the cell's span.
            var activieRowIndex = isRowAbove ? postion.Row : postion.Row + postion.RowSpan;
            // Matches the key's top-left exactly; if a stretched cell covers that slot instead,
            // nothing is found and no current element is raised.
            var newActiveCell=Cells.FirstOrDefault(a => a.Key.Row == activieRowIndex && a.Key.Column == postion.Column).Value;
            if (newActiveCell!=null)
            {
                var doc = GetReportTemplateDocument();
                doc?.RaiseCurrentElementChanged(newActiveCell);
            }
        }

        /// <summary>
        /// 获取最大宽度
        /// </summary>
        /// <returns></returns>
        public double GetMaxWidth()
        {
            // Without an owning document the result is 0.
            var doc = GetReportTemplateDocument();
            double maxWidth = 0;
            if (doc != null)
            {
                // Printable width minus a fixed 4.5; example: page width 595 with 50 padding on
                // each side gives 490.5.
                maxWidth = doc.PageSize.Width - doc.PagePadding.Left - doc.PagePadding.Right-4.5;

            }
            return maxWidth;
        }

        /// <summary>
        /// 获取宽度总和
        /// </summary>
        /// <returns></returns>
        public double GetTotalWidth()
        {
            // Sums the live column widths, read through a copied list.
            return ColumnDefinitions.Sum(a => a.Width);
        }

        /// <summary>
        /// 调节宽度
        /// </summary>
        public void SetWidth(CellPostion currentPosition, double actualWidth)
        {
            // Each column under the cell's span gets the full actualWidth and it is not divided;
            // example: span 2 with actualWidth 80 sets both columns to 80, 160 in total.
            var changeCols = new List<RTColumnDefinition>(); //保存设置过的列
            for (var i = currentPosition.Column; i <= currentPosition.Column + currentPosition.ColumnSpan - 1; i++)
            {
                _columnDefinitions[i].Width = actualWidth;
                changeCols.Add(_columnDefinitions[i]);
            }
            ColumnWidthChanged?.Invoke(this, new CollectionChangedArgs<RTColumnDefinition>(new List<RTColumnDefinition>(), changeCols));
        }

        /// <summary>
        /// Fixed: the height is set exactly and the row minimum goes back to MinHeight. Any other
        /// type: the height is only ever raised, and the minimum becomes the requested value.
        /// Example: a row of 30 asked for 20 stays 30 with minimum 20.
        /// </summary>
        public void SetHeight(CellPostion currentPosition, double height, WidthTypeEnum heightType)
        {
            var changeRows = new List<RTRowDefinition>(); //保存设置过的列
            for (var i = currentPosition.Row; i <= currentPosition.Row + currentPosition.RowSpan - 1; i++)
            {
                if (heightType == WidthTypeEnum.FixedValue)
                {
                    _rowDefinitions[i].Height = height;
                    _rowDefinitions[i].MinHeight = MinHeight;
                }
                else
                {
                    if (_rowDefinitions[i].Height < height)
                    {
                        _rowDefinitions[i].Height = height;
                    }
                    _rowDefinitions[i].MinHeight = height;
                }
                _rowDefinitions[i].Type = heightType;
                changeRows.Add(_rowDefinitions[i]);
            }
            RowHeightChanged?.Invoke(this, new CollectionChangedArgs<RTRowDefinition>(new List<RTRowDefinition>(), changeRows));

        }

        /// <summary>
        /// Takes MinWidth in total away from the given columns in equal shares. Example: three
        /// columns give shares of 7.
        /// </summary>
        private void DivideColWidth(List<RTColumnDefinition> existCols)
        {
            //dui列宽进行平分
            var count = existCols.Count;
            DivideWidth = MinWidth / count;

            // A share is allowed only if every column stays at MinWidth or wider afterwards, that
            // is, keeps at least share + MinWidth, which is 28 for three columns.
            var anyColumnTooNarrow = existCols.Any(a => a.Width < DivideWidth + MinWidth);
            // Otherwise the shares are recomputed over only the wider columns. The column that
            // failed the test is always excluded, so the list shrinks on each retry, and an empty
            // list narrows nothing. Example: 25, 60 and 80 fail at share 7, then 60 and 80 become
            // 49.5 and 69.5.
            if (anyColumnTooNarrow)
            {
                //如果平分之后列宽小于最小宽度，那么将某列将所在的列平分
                //平分的列必须要前后对应的列大于两个列分开后的最小宽度
                var newCols = existCols.Where(a => a.Width > DivideWidth + MinWidth).ToList();
                DivideColWidth(newCols);
            }
            else
            {
                foreach (var col in existCols)
                {
                    col.Width -= DivideWidth;
                }
            }
        }

        /// <summary>
        /// 插入列表
        /// </summary>
        /// <param name="postion"></param>
        /// <param name="isLeft"></param>
        public void InsertColumn(CellPostion postion, bool isLeft)
        {
            // Without a document the maximum is 0, so the narrowing below always runs.
            var maxWidth = GetMaxWidth();

            var totalWidth = GetTotalWidth();
            IsInsertColumn = true;
            // Room is made before inserting: if the current total plus one MinWidth column would
            // exceed the printable width, wider columns give up MinWidth in total. Example:
            // maximum 490.5 and total 480 gives 501, so the columns shrink.
            if (totalWidth + MinWidth > maxWidth)
            {
                var existCols = _columnDefinitions.Where(a => a.Width > MinWidth + Tolerance).ToList();
                DivideColWidth(existCols);

            }


            var colIndex = postion.Column;
            var offsetCol = isLeft ? 0 : 1 + postion.ColumnSpan - 1;
            var newColIndex = colIndex + offsetCol;
            // Inserted only after any narrowing, so the new column is not itself reduced.
            _columnDefinitions.Insert(newColIndex, new RTColumnDefinition() { Width = MinWidth });
            var newAddedCells = new List<KeyValuePair<CellPostion, ICell>>();

            var copyCells = new List<KeyValuePair<CellPostion, ICell>>();
            var removeCells = new List<KeyValuePair<CellPostion, ICell>>();
            var copyNewColCells = new List<KeyValuePair<CellPostion, ICell>>();

            //修改后添加列之后的所有列
            var backCells = _cells.Where(c => c.Key.Column >= newColIndex).ToList();
            var mergeCells = new List<KeyValuePair<CellPostion, ICell>>();
            if (isLeft)
            {
                // Left: templates are the cells starting in the selected column, which the new
                // column pushes right.
                copyCells = _cells.Where(a => a.Key.Column == colIndex).ToList();
                removeCells =
                    _cells.Where(
                            c => newColIndex <= c.Key.Column + c.Key.ColumnSpan - 1 && newColIndex >= c.Key.Column && c.Key.ColumnSpan > 1)
                        .ToList();
            }
            else
            {
                // Right: reduces to cells whose last column is the one just before the new column.
                copyCells = _cells.Where(a => (a.Key.Column == newColIndex - 1 || (a.Key.Column + a.Key.ColumnSpan - 1 == newColIndex - 1)) && a.Key.Column + a.Key.ColumnSpan - 1 < newColIndex).ToList();
                // Skips a template when a cell starting left of the new column covers its row and
                // reaches into the new column; that cell grows over the new column instead.
                foreach (var cell in copyCells)
                {
                    //被合并的单元格，排除              
                    if (_cells.Any(a => a.Key.Column < newColIndex && a.Key.Row <= cell.Key.Row && a.Key.Row + a.Key.RowSpan - 1 >= cell.Key.Row && a.Key.ColumnSpan - 1 + a.Key.Column >= newColIndex))
                    {
                        mergeCells.Add(cell);
                    }
                }
                removeCells = _cells.Where(c => newColIndex <= c.Key.Column + c.Key.ColumnSpan - 1 && newColIndex >= c.Key.Column && c.Key.ColumnSpan > 1).ToList();
            }

            foreach (var cell in backCells)
            {
                _cells.Remove(cell.Key);
            }

            foreach (var cell in removeCells)
            {
                _cells.Remove(cell.Key);
            }

            // Plain cells move one column right with unchanged spans; resized cells are handled in
            // the next loop.
            foreach (var cell in backCells)
            {
                var removeCell = cell;
                if (removeCells.Any(a => a.Key == removeCell.Key)) continue;
                var position = new CellPostion(removeCell.Key.Row, removeCell.Key.Column + 1, removeCell.Key.RowSpan, removeCell.Key.ColumnSpan);
                var tempCell = new KeyValuePair<CellPostion, ICell>(position, removeCell.Value);
                newAddedCells.Add(tempCell);
                _cells.Add(tempCell.Key, tempCell.Value);
            }


            // Mirrors the row case: addSpan moves a spanning cell that starts exactly at the new
            // column. offset widens it when it wraps the selected edge in another row. Example,
            // inserting left of a cell at (1,2): a cell at (0,1) with span 3 becomes span 4.
            foreach (var cell in removeCells)
            {
                int addSpan = 0;
                int offset = 1;
                if (!isLeft)
                {
                    addSpan = cell.Key.Column == newColIndex ? 1 : 0;
                    if (colIndex + postion.ColumnSpan > cell.Key.Column && colIndex + postion.ColumnSpan <= cell.Key.Column + cell.Key.ColumnSpan - 1&&cell.Key.Row!=postion.Row)
                    {
                        //选中的行被包裹范围
                        offset = 1;
                    }
                    else
                    {
                        offset = 0;
                    }
                }
                else
                {
                    addSpan = cell.Key.Column == newColIndex ? 1 : 0;
                    if (colIndex > cell.Key.Column && colIndex < cell.Key.Column + cell.Key.ColumnSpan&&cell.Key.Row!=postion.Row)
                    {
                        //选中的行被包裹范围
                        offset = 1;
                    }
                    else
                    {
                        offset = 0;
                    }
                }

                var position = new CellPostion(cell.Key.Row, cell.Key.Column + addSpan, cell.Key.RowSpan, cell.Key.ColumnSpan + offset);
                var tempCell = new KeyValuePair<CellPostion, ICell>(position, cell.Value);
                newAddedCells.Add(tempCell);
                _cells.Add(tempCell.Key, tempCell.Value);
            }

            if (removeCells.Count > 0)
            {
                backCells.AddRange(removeCells);
            }

            foreach (var cell in copyCells)
            {
                var copyCell = cell;
                if (mergeCells.Any(a => a.Key == copyCell.Key)) continue;
                // New cells are one column wide and keep their template's row span.
                var position = new CellPostion(copyCell.Key.Row, newColIndex, copyCell.Key.RowSpan, 1);
                var newCell = CreateCell();
                newAddedCells.Add(new KeyValuePair<CellPostion, ICell>(position, newCell));
                _cells.Add(position, newCell);
                copyNewColCells.Add(new KeyValuePair<CellPostion, ICell>(position, newCell));
            }

            SetCellBordersAfterInsertColumn(copyNewColCells, isLeft);

            RaiseCellsChanged(newAddedCells, backCells);
            // Cleared only after CellsChanged, so handlers of that event still see the insert in
            // progress.
            IsInsertColumn = false;
            //设置活动列
            var activeColIndex = isLeft ? postion.Column : postion.Column + postion.ColumnSpan;
            var newActiveCell = Cells.FirstOrDefault(a => a.Key.Row == postion.Row && a.Key.Column == activeColIndex)
                .Value;
            if (newActiveCell != null)
            {
                var doc = GetReportTemplateDocument();
                doc?.RaiseCurrentElementChanged(newActiveCell);
            }
        }


        /// <summary>
        /// Each new cell copies style, colour and thickness of all four borders from the cell it
        /// was modelled on. That is the cell to its right when inserting left, or to its left
        /// otherwise; a cell must cover that slot.
        /// </summary>
        private void SetCellBordersAfterInsertColumn(List<KeyValuePair<CellPostion, ICell>> newAddedCells,
            bool isLeft)
        {
            foreach (var copyCell in newAddedCells)
            {
                var position = copyCell.Key;

                var newCell = copyCell.Value;

                var leftCell = GetCell(position.Row, position.Column - 1);
                var rightCell = GetCell(position.Row, position.Column + position.ColumnSpan);

                if (isLeft)
                {
                    // Only the leftmost cell draws the outer left line: if something lies further
                    // left the new cell drops its left line, otherwise it takes it and the
                    // neighbour on its right gives it up.
                    newCell.Borders.Left.BorderStyle = leftCell != null ? RTBorderStyle.None : rightCell.Borders.Left.BorderStyle;
                    newCell.Borders.Top.BorderStyle = rightCell.Borders.Top.BorderStyle;
                    newCell.Borders.Bottom.BorderStyle = rightCell.Borders.Bottom.BorderStyle;
                    newCell.Borders.Right.BorderStyle = rightCell.Borders.Right.BorderStyle;

                    if (leftCell == null)
                    {
                        rightCell.Borders.Left.BorderStyle = RTBorderStyle.None;
                    }

                    newCell.Borders.Left.Color = rightCell.Borders.Left.Color;
                    newCell.Borders.Top.Color = rightCell.Borders.Top.Color;
                    newCell.Borders.Bottom.Color = rightCell.Borders.Bottom.Color;
                    newCell.Borders.Right.Color = rightCell.Borders.Right.Color;

                    newCell.Borders.Left.Thickness = rightCell.Borders.Left.Thickness;
                    newCell.Borders.Top.Thickness = rightCell.Borders.Top.Thickness;
                    newCell.Borders.Bottom.Thickness = rightCell.Borders.Bottom.Thickness;
                    newCell.Borders.Right.Thickness = rightCell.Borders.Right.Thickness;
                }
                else
                {
                    // When inserting right, the left cell stays responsible for the shared
                    // vertical line, so the new cell has no left line.
                    newCell.Borders.Left.BorderStyle = RTBorderStyle.None;
                    newCell.Borders.Top.BorderStyle = leftCell.Borders.Top.BorderStyle;
                    newCell.Borders.Bottom.BorderStyle = leftCell.Borders.Bottom.BorderStyle;
                    newCell.Borders.Right.BorderStyle = leftCell.Borders.Right.BorderStyle;

                    newCell.Borders.Left.Color = leftCell.Borders.Left.Color;
                    newCell.Borders.Top.Color = leftCell.Borders.Top.Color;
                    newCell.Borders.Bottom.Color = leftCell.Borders.Bottom.Color;
                    newCell.Borders.Right.Color = leftCell.Borders.Right.Color;

                    newCell.Borders.Left.Thickness = leftCell.Borders.Left.Thickness;
                    newCell.Borders.Top.Thickness = leftCell.Borders.Top.Thickness;
                    newCell.Borders.Bottom.Thickness = leftCell.Borders.Bottom.Thickness;
                    newCell.Borders.Right.Thickness = leftCell.Borders.Right.Thickness;
                }
            }
        }

        /// <summary>
        /// Row version of the column rule: new cells copy from the cell below when inserted above,
        /// or from the cell above otherwise, and a cell must cover that slot.
        /// </summary>
        private void SetCellBordersAfterInsertRow(List<KeyValuePair<CellPostion, ICell>> newAddedCells,
            bool isAbove)
        {
            foreach (var copyCell in newAddedCells)
            {
                var position = copyCell.Key;
                var newCell = copyCell.Value;

                var topCell = GetCell(position.Row - 1, position.Column);
                var bottomCell = GetCell(position.Row + position.RowSpan, position.Column);

                if (isAbove)
                {
                    newCell.Borders.Left.BorderStyle = bottomCell.Borders.Left.BorderStyle;
                    newCell.Borders.Top.BorderStyle = bottomCell.Borders.Top.BorderStyle;
                    // The cell below keeps drawing the shared horizontal line.
                    newCell.Borders.Bottom.BorderStyle = RTBorderStyle.None;
                    newCell.Borders.Right.BorderStyle = bottomCell.Borders.Right.BorderStyle;

                    newCell.Borders.Left.Color = bottomCell.Borders.Left.Color;
                    newCell.Borders.Top.Color = bottomCell.Borders.Top.Color;
                    newCell.Borders.Bottom.Color = bottomCell.Borders.Bottom.Color;
                    newCell.Borders.Right.Color = bottomCell.Borders.Right.Color;

                    newCell.Borders.Left.Thickness = bottomCell.Borders.Left.Thickness;
                    newCell.Borders.Top.Thickness = bottomCell.Borders.Top.Thickness;
                    newCell.Borders.Bottom.Thickness = bottomCell.Borders.Bottom.Thickness;
                    newCell.Borders.Right.Thickness = bottomCell.Borders.Right.Thickness;

                }
                else
                {
                    // Only the bottom cell draws the outer bottom line: the new cell draws it only
                    // when nothing lies below, and then the cell above gives its bottom line up.
                    newCell.Borders.Bottom.BorderStyle = bottomCell != null ? RTBorderStyle.None : topCell.Borders.Bottom.BorderStyle;
                    newCell.Borders.Left.BorderStyle = topCell.Borders.Left.BorderStyle;
                    newCell.Borders.Top.BorderStyle = topCell.Borders.Top.BorderStyle;
                    newCell.Borders.Right.BorderStyle = topCell.Borders.Right.BorderStyle;

                    if (bottomCell == null)
                    {
                        topCell.Borders.Bottom.BorderStyle = RTBorderStyle.None;
                    }


                    newCell.Borders.Left.Color = topCell.Borders.Left.Color;
                    newCell.Borders.Top.Color = topCell.Borders.Top.Color;
                    newCell.Borders.Bottom.Color = topCell.Borders.Bottom.Color;
                    newCell.Borders.Right.Color = topCell.Borders.Right.Color;

                    newCell.Borders.Left.Thickness = topCell.Borders.Left.Thickness;
                    newCell.Borders.Top.Thickness = topCell.Borders.Top.Thickness;
                    newCell.Borders.Bottom.Thickness = topCell.Borders.Bottom.Thickness;
                    newCell.Borders.Right.Thickness = topCell.Borders.Right.Thickness;
                }
            }
        }

        public void DeleteSelectedRow(int rowIndex)
        {

            // IsDelete and DeleteRowIndex stay set until after CellsChanged, so handlers can read
            // them.
            IsDelete = true;
            DeleteRowIndex = rowIndex;
            _rowDefinitions.RemoveAt(rowIndex);
            var newAddedCells = new List<KeyValuePair<CellPostion, ICell>>();

            var removedCells = new List<KeyValuePair<CellPostion, ICell>>();
            // backCells covers every cell starting on or below the deleted row, currentBackCells
            // those strictly below (moved up a row), and cutBackCells those covering the deleted
            // row.
            var backCells = _cells.Where(c => c.Key.Row >= rowIndex).ToList();
            var currentBackCells = _cells.Where(c => c.Key.Row > rowIndex).ToList();
            var cutBackCells = _cells.Where(c => c.Key.Row == rowIndex || c.Key.Row <= rowIndex && rowIndex <= c.Key.Row + c.Key.RowSpan - 1).ToList();
            // Multi-row cells covering the row keep their start row and lose one row of span.
            // Example: a cell at row 1 with span 3 ends up at row 1 with span 2 when row 2 is
            // deleted. One-row cells on the deleted row are removed and not re-added.
            removedCells = cutBackCells.Where(a => a.Key.RowSpan > 1).ToList();

            foreach (var cell in backCells)
            {
                _cells.Remove(cell.Key);
            }

            // Shrunk cells are reported among the removed entries under their old keys.
            foreach (var cell in removedCells)
            {
                _cells.Remove(cell.Key);
                backCells.Add(cell);
            }

            foreach (var cell in removedCells)
            {
                var position = new CellPostion(cell.Key.Row, cell.Key.Column, cell.Key.RowSpan - 1, cell.Key.ColumnSpan);
                var tempCell = new KeyValuePair<CellPostion, ICell>(position, cell.Value);
                newAddedCells.Add(tempCell);
                _cells.Add(tempCell.Key, tempCell.Value);
            }

            foreach (var cell in currentBackCells)
            {
                var position = new CellPostion(cell.Key.Row - 1, cell.Key.Column, cell.Key.RowSpan, cell.Key.ColumnSpan);
                var tempCell = new KeyValuePair<CellPostion, ICell>(position, cell.Value);
                newAddedCells.Add(tempCell);
                _cells.Add(tempCell.Key, tempCell.Value);
            }

            // Runs after the re-adds, so it sees the new last row.
            SetCellBordersAfterDeleteRow();
            RaiseCellsChanged(newAddedCells, backCells);

            IsDelete = false;
            // Makes the cell now at the deleted row's index in column 0 current, or the grid
            // itself when no such key exists, for example after deleting the last row.
            var newActiveCell = Cells.FirstOrDefault(a => a.Key.Row == rowIndex && a.Key.Column == 0).Value;
            var doc = GetReportTemplateDocument();
            if (newActiveCell != null)
            {
                doc?.RaiseCurrentElementChanged(newActiveCell);
            }
            else
                doc?.RaiseCurrentElementChanged(this);
        }

        /// <summary>
        /// For each column, picks the cell starting in the new last row, or else the
        /// lowest-starting spanning cell in that column. If its bottom line was suppressed it takes
        /// the style of its top line, so the table keeps a bottom edge. Only the style is copied,
        /// not colour or thickness.
        /// </summary>
        private void SetCellBordersAfterDeleteRow()
        {
            var lastRowCells = _cells.Where(a => a.Key.Row == _rowDefinitions.Count - 1).ToList();
            for (var i = 0; i < ColumnDefinitions.Count; i++)
            {
                var activeRowCells = lastRowCells.Where(a => a.Key.Column == i).ToList();
                if (activeRowCells.Count == 0)
                {
                    var spanCells = _cells.Where(a => a.Key.Column == i && a.Key.RowSpan > 1).OrderByDescending(a => a.Key.Row).ToList();
                    if (spanCells.Count == 0) continue;
                    var cell = spanCells[0].Value;
                    if (cell?.Borders.Bottom != null && cell.Borders.Bottom.BorderStyle == RTBorderStyle.None)
                    {
                        cell.Borders.Bottom.BorderStyle = cell.Borders.Top.BorderStyle;
                    }
                }
                else
                {
                    var newActiveCell = activeRowCells[0].Value;
                    if (newActiveCell.Borders.Bottom != null && newActiveCell.Borders.Bottom.BorderStyle == RTBorderStyle.None)
                    {
                        newActiveCell.Borders.Bottom.BorderStyle = newActiveCell.Borders.Top.BorderStyle;
                    }
                }
            }
        }

        public void DeleteSelectedColumn(int colIndex)
        {
            IsDelete = true;
            DeleteColumnIndex = colIndex;
            // Same shape as DeleteSelectedRow with columns in place of rows: cells to the right
            // move left, and multi-column cells covering the column lose one column of span.
            _columnDefinitions.RemoveAt(colIndex);
            var newAddedCells = new List<KeyValuePair<CellPostion, ICell>>();

            var removeCells = new List<KeyValuePair<CellPostion, ICell>>();
            var backCells = _cells.Where(c => c.Key.Column >= colIndex).ToList();
            var currentBackCells = _cells.Where(c => c.Key.Column > colIndex).ToList();
            var cutBackCells = _cells.Where(c => c.Key.Column == colIndex || c.Key.Column <= colIndex && colIndex <= c.Key.Column + c.Key.ColumnSpan - 1).ToList();

            removeCells = cutBackCells.Where(a => a.Key.ColumnSpan > 1).ToList();

            foreach (var cell in backCells)
            {
                _cells.Remove(cell.Key);
            }

            foreach (var cell in removeCells)
            {
                _cells.Remove(cell.Key);
                backCells.Add(cell);
            }

            foreach (var cell in currentBackCells)
            {
                var position = new CellPostion(cell.Key.Row, cell.Key.Column - 1, cell.Key.RowSpan, cell.Key.ColumnSpan);
                var tempCell = new KeyValuePair<CellPostion, ICell>(position, cell.Value);
                newAddedCells.Add(tempCell);
                _cells.Add(tempCell.Key, tempCell.Value);
            }

            foreach (var cell in removeCells)
            {
                var position = new CellPostion(cell.Key.Row, cell.Key.Column, cell.Key.RowSpan, cell.Key.ColumnSpan - 1);
                var tempCell = new KeyValuePair<CellPostion, ICell>(position, cell.Value);
                newAddedCells.Add(tempCell);
                _cells.Add(tempCell.Key, tempCell.Value);
            }

            // Any re-added cell with nothing to its left and no left line takes its top line's
            // style; this restores the outer left edge when column 0 is deleted.
            foreach (var cell in newAddedCells)
            {
                var position = cell.Key;
                var newCell = cell.Value;

                var leftCell = GetCell(position.Row, position.Column - 1);
                if (leftCell == null && newCell.Borders.Left.BorderStyle == RTBorderStyle.None)
                {
                    newCell.Borders.Left.BorderStyle = newCell.Borders.Top.BorderStyle;
                }
            }

            RaiseCellsChanged(newAddedCells, backCells);
            IsDelete = false;

            // Makes the cell at row 0 in the deleted column's index current, or the grid when no
            // such key exists.
            var newActiveCell = Cells.FirstOrDefault(a => a.Key.Row == 0 && a.Key.Column == colIndex).Value;
            var doc = GetReportTemplateDocument();
            if (newActiveCell != null)
            {
                doc?.RaiseCurrentElementChanged(newActiveCell);
            }
            else
                doc?.RaiseCurrentElementChanged(this);
        }

        /// <summary>
        /// Rows are split first, then columns; both calls use the position as passed, and each
        /// raises its own CellsChanged and current-element change.
        /// </summary>
        public void SplitCell(CellPostion position, int rowCount, int columnCount)
        {
            if (rowCount > 0)
            {
                SplitRow(position, rowCount);
            }

            if (columnCount > 0)
            {
                SplitColumn(position, columnCount);
            }
        }

        /// <summary>
        /// Linear scan by reference; CellPostion is a class, so the result is null when the cell is
        /// not in the grid.
        /// </summary>
        public CellPostion GetCellPosition(ICell cell)
        {
            return _cells.FirstOrDefault(c => ReferenceEquals(c.Value, cell)).Key;
        }

        /// <summary>
        /// Linear scan for the cell whose rectangle covers the slot. Example: a cell at (1,1)
        /// spanning 2x2 is returned for (2,2). Returns null for uncovered slots, including indices
        /// such as -1 or past the last row.
        /// </summary>
        public ICell GetCell(int rowIndex, int columnIndex)
        {
            return
                _cells.FirstOrDefault(
                    c => c.Key.Row <= rowIndex && c.Key.RowSpan + c.Key.Row - 1 >= rowIndex && c.Key.Column <= columnIndex &&
                         c.Key.Column + c.Key.ColumnSpan - 1 >= columnIndex).Value;
        }

        /// <summary>
        /// Appends to the existing rows rather than replacing them; UpdateElementProperty clears
        /// first.
        /// </summary>
        public void SetRowDefinitions(IEnumerable<RTRowDefinition> rowDefinitions)
        {
            _rowDefinitions.AddRange(rowDefinitions);
        }

        public void SetColumnDefinitions(IEnumerable<RTColumnDefinition> columnDefinitions)
        {
            _columnDefinitions.AddRange(columnDefinitions);
        }

        private void SplitRow(CellPostion position, int rowCount)
        {
            var startRow = position.Row;
            var currentRowSpan = position.RowSpan;
            var oldCells = new List<KeyValuePair<CellPostion, ICell>>();
            var removedCells = new List<KeyValuePair<CellPostion, ICell>>();
            var addedCells = new List<KeyValuePair<CellPostion, ICell>>();
            // A one-row cell gets new row definitions. Example: splitting (1,1) of a 3x3 grid with
            // rowCount 2 moves row 2 to row 4 and adds cells (2,1) and (3,1). Cells (1,0) and
            // (1,2) grow to span 3.
            if (currentRowSpan == 1)
            {
                // These shifted cells stay in removedCells under their old keys, and the same list
                // later collects the stretched cells, so CellsChanged reports old and new keys for
                // each.
                removedCells = _cells.Where(c => c.Key.Row > position.Row).ToList();
                foreach (var cell in removedCells)
                {
                    _cells.Remove(cell.Key);
                }

                foreach (var cell in removedCells)
                {
                    var position1 = new CellPostion(cell.Key.Row + rowCount, cell.Key.Column, cell.Key.RowSpan, cell.Key.ColumnSpan);
                    var tempCell = new KeyValuePair<CellPostion, ICell>(position1, cell.Value);
                    oldCells.Add(tempCell);
                    _cells.Add(tempCell.Key, tempCell.Value);
                }

                var currentHeight = _rowDefinitions[position.Row].Height;
                var minHeight = _rowDefinitions[position.Row].MinHeight;
                var type = _rowDefinitions[position.Row].Type;
                for (var i = 1; i <= rowCount; i++)
                {
                    // The new rows copy the split row's height, minimum and type.
                    _rowDefinitions.Insert(position.Row + i, new RTRowDefinition() { Height = currentHeight, MinHeight = minHeight, Type = type });
                }

                for (var i = 0; i < rowCount; i++)
                {
                    var row = position.Row + i + 1;
                    var cell = CreateCell();
                    var position1 = new CellPostion(row, position.Column, 1, position.ColumnSpan);
                    oldCells.Add(new KeyValuePair<CellPostion, ICell>(position1, cell));
                    addedCells.Add(new KeyValuePair<CellPostion, ICell>(position1, cell));
                    _cells.Add(position1, cell);
                }

                // Cells left of the split cell that cover its row, including ones starting above
                // it, are stretched over the new rows so no gap opens beside the new cells.
                if (position.Column > 0)
                {
                    //将左边的拆分的列包含的大单元格，同步拆分变化大
                    var preCells = _cells.Where(c => c.Key.Column < position.Column && c.Key.Row <= position.Row && c.Key.Row + c.Key.RowSpan - 1 >= position.Row).ToList();
                    foreach (var cell in preCells)
                    {
                        _cells.Remove(cell.Key);
                        removedCells.Add(cell);
                        var position1 = new CellPostion(cell.Key.Row, cell.Key.Column, cell.Key.RowSpan + rowCount, cell.Key.ColumnSpan);
                        var tempCell = new KeyValuePair<CellPostion, ICell>(position1, cell.Value);
                        oldCells.Add(tempCell);
                        _cells.Add(tempCell.Key, tempCell.Value);
                    }
                }

                // The same stretching for cells right of the split cell.
                if (position.Column < _columnDefinitions.Count)
                {
                    //将右边的拆分的列包含的大单元格，同步拆分
                    var nextCells = _cells.Where(c => c.Key.Column > position.Column && c.Key.Row <= position.Row && c.Key.Row + c.Key.RowSpan - 1 >= position.Row).ToList();
                    foreach (var cell in nextCells)
                    {
                        _cells.Remove(cell.Key);
                        removedCells.Add(cell);
                        var position1 = new CellPostion(cell.Key.Row, cell.Key.Column, cell.Key.RowSpan + rowCount, cell.Key.ColumnSpan);
                        var tempCell = new KeyValuePair<CellPostion, ICell>(position1, cell.Value);
                        oldCells.Add(tempCell);
                        _cells.Add(tempCell.Key, tempCell.Value);
                    }
                }
            }
            else
            {
                //合并大单元格如何拆分，如果已经是大格了
                var activeCell = GetCell(position.Row, position.Column);
                removedCells.Add(new KeyValuePair<CellPostion, ICell>(position, activeCell));
                _cells.Remove(position); //老单元格对应的记录，删除这个元素
                var rowNum = position.RowSpan / (rowCount + 1);
                for (var i = 0; i < rowCount + 1; i++)
                {
                    var row = startRow + i * rowNum;
                    var cell = CreateCell();
                    if (i == 0)
                    {
                        // The first piece takes over the old cell's blocks; each block is
                        // reparented before it is added.
                        foreach (var block in activeCell.Blocks)
                        {
                            block.Parent = cell;
                            cell.AddBlock(block);
                        }
                    }
                    var position1 = new CellPostion(row, position.Column, rowNum, position.ColumnSpan);
                    oldCells.Add(new KeyValuePair<CellPostion, ICell>(position1, cell));
                    addedCells.Add(new KeyValuePair<CellPostion, ICell>(position1, cell));
                    _cells.Add(position1, cell);
                }
            }

            SetCellBordersAfterSplitCell(addedCells);

            RaiseCellsChanged(oldCells, removedCells);

            // The first new cell becomes current: in the one-row case the cell just below the
            // split one, otherwise the top piece holding the old content.
            if (addedCells.Count > 0)
            {
                var activeCell = addedCells[0].Value;
                if (activeCell != null)
                {
                    var doc = GetReportTemplateDocument();
                    doc?.RaiseCurrentElementChanged(activeCell);
                }
            }
        }

        private void SplitColumn(CellPostion position, int columnCount)
        {
            var colPosition = position.Column;
            var currentColSpan = position.ColumnSpan;
            var oldCells = new List<KeyValuePair<CellPostion, ICell>>();
            var removedCells = new List<KeyValuePair<CellPostion, ICell>>();
            var addedCells = new List<KeyValuePair<CellPostion, ICell>>();
            // Column version of SplitRow: cells right of the split cell shift by columnCount, and
            // cells above and below that cover its column widen by columnCount.
            if (currentColSpan == 1)
            {
                removedCells = _cells.Where(c => c.Key.Column > colPosition).ToList();
                foreach (var cell in removedCells)
                {
                    _cells.Remove(cell.Key);
                }

                foreach (var cell in removedCells)
                {
                    var position1 = new CellPostion(cell.Key.Row, cell.Key.Column + columnCount, cell.Key.RowSpan, cell.Key.ColumnSpan);
                    var tempCell = new KeyValuePair<CellPostion, ICell>(position1, cell.Value);
                    oldCells.Add(tempCell);
                    _cells.Add(tempCell.Key, tempCell.Value);
                }

                var currentWidth = _columnDefinitions[position.Column].Width;
                // The split column's width is shared equally by it and the new columns; example:
                // width 90 with columnCount 2 gives three columns of 30, keeping the total.
                var currentAvgWidth = currentWidth / (columnCount + 1);
                _columnDefinitions[position.Column].Width = currentAvgWidth;
                for (var i = 1; i <= columnCount; i++)
                {
                    _columnDefinitions.Insert(position.Column + i, new RTColumnDefinition() { Width = currentAvgWidth });
                }

                for (var i = 0; i < columnCount; i++)
                {
                    var col = position.Column + i + 1;
                    var cell = CreateCell();
                    var position1 = new CellPostion(position.Row, col, position.RowSpan, 1);
                    oldCells.Add(new KeyValuePair<CellPostion, ICell>(position1, cell));
                    addedCells.Add(new KeyValuePair<CellPostion, ICell>(position1, cell));
                    _cells.Add(position1, cell);
                }

                //将上边的拆分的列包含的大单元格，同步拆分
                if (position.Row > 0)
                {
                    var preCells = _cells.Where(c => c.Key.Row < position.Row && c.Key.Column <= position.Column && c.Key.Column + c.Key.ColumnSpan - 1 >= position.Column).ToList();
                    foreach (var cell in preCells)
                    {
                        _cells.Remove(cell.Key);
                        removedCells.Add(cell);
                        var position1 = new CellPostion(cell.Key.Row, cell.Key.Column, cell.Key.RowSpan, cell.Key.ColumnSpan + columnCount);
                        var tempCell = new KeyValuePair<CellPostion, ICell>(position1, cell.Value);
                        oldCells.Add(tempCell);
                        _cells.Add(tempCell.Key, tempCell.Value);
                    }
                }

                //将下边的拆分的列包含的大单元格，同步拆分
                if (position.Row < _rowDefinitions.Count)
                {
                    // Cells starting below the split cell that cover its column widen by
                    // columnCount.
                    var nextCells =
                        _cells.Where(
                                c => c.Key.Row > position.Row && c.Key.Column <= position.Column && c.Key.Column + c.Key.ColumnSpan - 1 >= position.Column)
                            .ToList();
                    foreach (var cell in nextCells)
                    {
                        _cells.Remove(cell.Key);
                        removedCells.Add(cell);
                        var position1 = new CellPostion(cell.Key.Row, cell.Key.Column, cell.Key.RowSpan, cell.Key.ColumnSpan + columnCount);
                        var tempCell = new KeyValuePair<CellPostion, ICell>(position1, cell.Value);
                        oldCells.Add(tempCell);
                        _cells.Add(tempCell.Key, tempCell.Value);
                    }
                }
            }
            else
            {
                //合并大单元格如何拆分，如果已经是大格了
                var activeCell = GetCell(position.Row, position.Column);
                removedCells.Add(new KeyValuePair<CellPostion, ICell>(position, activeCell));
                _cells.Remove(position); //老单元格对应的记录，删除这个元素
                // Integer share of the old span per piece; example: a column span of 4 split with
                // columnCount 1 gives two 2-column cells.
                var colNum = position.ColumnSpan / (columnCount + 1);
                for (var i = 0; i < columnCount + 1; i++)
                {
                    var col = colPosition + i * colNum;
                    var cell = CreateCell();
                    if (i == 0)
                    {
                        foreach (var block in activeCell.Blocks)
                        {
                            block.Parent = cell;
                            cell.AddBlock(block);
                        }
                    }

                    var position1 = new CellPostion(position.Row, col, position.RowSpan, colNum);
                    oldCells.Add(new KeyValuePair<CellPostion, ICell>(position1, cell));
                    addedCells.Add(new KeyValuePair<CellPostion, ICell>(position1, cell));
                    _cells.Add(position1, cell);
                }
            }

            SetCellBordersAfterSplitCell(addedCells);

            RaiseCellsChanged(oldCells, removedCells);

            if (addedCells.Count > 0)
            {
                var activeCell = addedCells[0].Value;
                if (activeCell != null)
                {
                    var doc = GetReportTemplateDocument();
                    doc?.RaiseCurrentElementChanged(activeCell);
                }
            }
        }

        /// <summary>
        /// New cells start with no lines on any side; the calling operation then sets their borders
        /// from neighbours or merged cells.
        /// </summary>
        protected virtual RTCell CreateCell()
        {
            var cell = new RTCell(this);
            cell.Borders.Bottom.BorderStyle = RTBorderStyle.None;
            cell.Borders.Top.BorderStyle = RTBorderStyle.None;
            cell.Borders.Left.BorderStyle = RTBorderStyle.None;
            cell.Borders.Right.BorderStyle = RTBorderStyle.None;

            return cell;
        }

        /// <summary>
        /// Re-raises with the grid as sender; the removed and added lists pass through unchanged.
        /// </summary>
        private void OnRowDefinitionsCollectionChangedCallback(object sender,
            CollectionChangedArgs<RTRowDefinition> e)
        {
            RowDefinitionCollectionChanged?.Invoke(this,
                new CollectionChangedArgs<RTRowDefinition>(e.RemovedItems, e.AddedItems));
        }

        private void OnColumnDefinitionsCollectionChangedCallback(object sender,
            CollectionChangedArgs<RTColumnDefinition> e)
        {
            ColumnDefinitionCollectionChanged?.Invoke(this,
                new CollectionChangedArgs<RTColumnDefinition>(e.RemovedItems, e.AddedItems));
        }

        private void RaiseCellsChanged(IEnumerable<KeyValuePair<CellPostion, ICell>> addedCells,
            IEnumerable<KeyValuePair<CellPostion, ICell>> removedCells)
        {
            var args = new CellsChangedArgs(addedCells, removedCells);
            CellsChanged?.Invoke(this, args);
        }

        /// <summary>
        /// Each shared horizontal line is drawn as the lower cell's solid top, and a shared
        /// vertical line is not drawn by the cell on the right. Neighbours are looked up only from
        /// the new cell's first row and column.
        /// </summary>
        private void SetCellBordersAfterSplitCell(List<KeyValuePair<CellPostion, ICell>> addedCells)
        {
            foreach (var addedCell in addedCells)
            {
                var cellPosition = addedCell.Key;

                var currentCell = addedCell.Value;
                var topCell = GetCell(cellPosition.Row - 1, cellPosition.Column);
                var leftCell = GetCell(cellPosition.Row, cellPosition.Column - 1);
                var rightCell = GetCell(cellPosition.Row, cellPosition.Column + cellPosition.ColumnSpan);
                var bottomCell = GetCell(cellPosition.Row + cellPosition.RowSpan, cellPosition.Column);
                if (topCell != null)
                {
                    topCell.Borders.Bottom.BorderStyle = RTBorderStyle.None;
                    currentCell.Borders.Top.BorderStyle = RTBorderStyle.Solid;
                }

                if (leftCell != null)
                {
                    currentCell.Borders.Left.BorderStyle = RTBorderStyle.None;
                }

                if (rightCell != null)
                {
                    rightCell.Borders.Left.BorderStyle = RTBorderStyle.None;
                }

                if (bottomCell != null)
                {
                    currentCell.Borders.Bottom.BorderStyle = RTBorderStyle.None;
                    bottomCell.Borders.Top.BorderStyle = RTBorderStyle.Solid;
                }
            }
        }

        /// <summary>
        /// Top and left lines and the background come from the original cell at the new cell's
        /// top-left slot, the right line from the one at its top-right, and the bottom line from
        /// the one at its bottom-left. Example: merging rows 0..1, columns 0..2 reads cells (0,0),
        /// (0,2) and (1,0).
        /// </summary>
        private void SetCellBordersAfterCellMerged(
            KeyValuePair<CellPostion, ICell> newCell,
            List<KeyValuePair<CellPostion, ICell>> removedCells)
        {
            var newCellPosition = newCell.Key;
            var currentCell = newCell.Value;

            var leftTopCell = GetCellFromRemovedCells(newCellPosition.Row, newCellPosition.Column,
                removedCells);
            if (leftTopCell != null)
            {
                CopyBorderStyle(leftTopCell.Borders.Top, currentCell.Borders.Top);
                CopyBorderStyle(leftTopCell.Borders.Left, currentCell.Borders.Left);
                currentCell.Background = leftTopCell.Background;
            }

            var rightTopCell = GetCellFromRemovedCells(newCellPosition.Row,
                newCellPosition.Column + newCellPosition.ColumnSpan - 1, removedCells);
            if (rightTopCell != null)
            {
                CopyBorderStyle(rightTopCell.Borders.Right, currentCell.Borders.Right);
            }

            var leftBottomCell = GetCellFromRemovedCells(newCellPosition.Row + newCellPosition.RowSpan - 1,
                newCellPosition.Column, removedCells);
            if (leftBottomCell != null)
            {
                CopyBorderStyle(leftBottomCell.Borders.Bottom, currentCell.Borders.Bottom);
            }
        }

        /// <summary>
        /// Copies into the target's existing border object rather than replacing it.
        /// </summary>
        private void CopyBorderStyle(RTBorder sourceBorder, RTBorder targetBorder)
        {
            targetBorder.Color = sourceBorder.Color;
            targetBorder.BorderStyle = sourceBorder.BorderStyle;
            targetBorder.Thickness = sourceBorder.Thickness;
        }

        /// <summary>
        /// GetCell's covering test applied to a list of removed pairs instead of the live
        /// dictionary.
        /// </summary>
        private ICell GetCellFromRemovedCells(int rowIndex, int columnIndex,
            IEnumerable<KeyValuePair<CellPostion, ICell>> removedCells)
        {
            return
                removedCells.FirstOrDefault(
                    c => c.Key.Row <= rowIndex && c.Key.RowSpan + c.Key.Row - 1 >= rowIndex && c.Key.Column <= columnIndex &&
                         c.Key.Column + c.Key.ColumnSpan - 1 >= columnIndex).Value;
        }

        /// <summary>
        /// The copy has no parent; each key and cell is cloned so nothing is shared with this grid,
        /// and cell clones that are not RTCell are left out.
        /// </summary>
        public override IElement Clone()
        {
            var grid = new RTGrid(null);
            InitializeCloneElement(grid);
            var cells = new Dictionary<CellPostion, ICell>();
            foreach (var pair in Cells)
            {
                if (pair.Value.Clone() is RTCell cell)
                {
                    cell.Parent = grid;
                    cells.Add(pair.Key.Clone(), cell);
                }
            }

            // Assigned through the Cells setter, which raises nothing; definitions are appended
            // onto the clone's empty lists.
            grid.Cells = cells;
            grid.SetRowDefinitions(RowDefinitions.Select(x => new RTRowDefinition()
            {
                Height = x.Height,
                MinHeight = x.MinHeight,
                Type = x.Type
            }).ToList());
            grid.SetColumnDefinitions(ColumnDefinitions.Select(x => new RTColumnDefinition()
            {
                Width = x.Width
            }).ToList());

            return grid;
        }

        public override void UpdateElementProperty(IElement element)
        {
            if (element is RTGrid grid)
            {
                // The definitions are cleared and rebuilt as new objects, so the two grids share
                // no row or column definitions afterwards.
                _rowDefinitions.Clear();
                SetRowDefinitions(grid.RowDefinitions.Select(x => new RTRowDefinition()
                {
                    Height = x.Height,
                    MinHeight = x.MinHeight,
                    Type = x.Type
                }).ToList());
                _columnDefinitions.Clear();
                SetColumnDefinitions(grid.ColumnDefinitions.Select(x => new RTColumnDefinition()
                {
                    Width = x.Width
                }).ToList());
                // Listeners are told to drop every old cell, because the old cells are not listed
                // as removed in the CellsChanged raised below.
                CellsClear?.Invoke(this, null);
                var newAddedCells = new Dictionary<CellPostion, ICell>();
                foreach (var kv in grid.Cells)
                {
                    if (kv.Value.Clone() is RTCell cell)
                    {
                        cell.Parent = grid;
                        newAddedCells.Add(kv.Key.Clone(), cell);
                    }
                }

                // Cells takes the clones built above, which are reparented to this grid and
                // reported in the change event.
                Cells = newAddedCells;
                // Cells now refers to newAddedCells itself, so this loop reaches the same cells
                // that the event reports.
                foreach (var cell in Cells)
                {
                    cell.Value.Parent = this;
                }

                // Every new cell is reported as added, with an empty removed list.
                RaiseCellsChanged(newAddedCells, new List<KeyValuePair<CellPostion, ICell>>());
                // Base properties are copied last, after the layout and cells are in place.
                base.UpdateElementProperty(grid);
            }
        }

        /// <summary>
        /// 平均列宽
        /// </summary>
        public void SetAverageColumnWidth()
        {
            // Keeps the total width and spreads it evenly; example: columns of 40, 50 and 90
            // become 60 each. With no columns the loop does nothing and the event carries an empty
            // list.
            var changeCols = new List<RTColumnDefinition>(); //保存设置过的列
            var totalWidth = GetTotalWidth();
            var averageWidth = totalWidth / ColumnDefinitions.Count;
            foreach (var col in _columnDefinitions)
            {
                col.Width = averageWidth;
                changeCols.Add(col);
            }

            ColumnWidthChanged?.Invoke(this, new CollectionChangedArgs<RTColumnDefinition>(new List<RTColumnDefinition>(), changeCols));
        }
    }
}
