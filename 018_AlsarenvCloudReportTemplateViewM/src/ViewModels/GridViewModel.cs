/*
 * Wraps an IGrid element for the report template editor. It keeps one CellViewModel per grid cell
 * in a dictionary keyed by CellPostion. The dictionary is built once in the constructor and then
 * kept in step with the element through its CellsChanged and CellsClear events. Row and column
 * events from the element are re-raised as this view model's own events with itself as sender, and
 * structural or size changes first set IsChanged. DoDispose removes the six handlers the
 * constructor attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class GridViewModel : BlockViewModel<IGrid>
    {
        /// <summary>
        /// Refers to the same object as Element, cast to RTGrid. The constructor throws
        /// InvalidCastException only after it has built the cells, if the element is another IGrid
        /// implementation.
        /// </summary>
        public RTGrid Grid;

        /// <summary>
        /// Each read builds a new list from the element. Adding or removing items on the returned
        /// list leaves the element's collection as it was, and every access allocates a new list.
        /// </summary>
        public IList<RTRowDefinition> RowDefinitions => Element.RowDefinitions.ToList();
        public IList<RTColumnDefinition> ColumnDefinitions => Element.ColumnDefinitions.ToList();
        public Dictionary<CellPostion, CellViewModel> Cells { get; }
        public CellViewModel CurrentCell { get; set; }
        /// <summary>
        /// Flattens GetAllElements of every cell in dictionary enumeration order. It is empty when
        /// there are no cells.
        /// </summary>
        public IEnumerable<Interfaces.IElementViewModel> Elements
        {
            get { return Cells.Values.SelectMany(v => v.GetAllElements()); }
        }

        public event EventHandler<CollectionChangedArgs<KeyValuePair<CellPostion, CellViewModel>>> CellsChanged;

        public event EventHandler CellsClear;
        public event EventHandler<CollectionChangedArgs<RTColumnDefinition>> ColumnDefinitionCollectionChanged;

        public event EventHandler<CollectionChangedArgs<RTRowDefinition>> RowDefinitionCollectionChanged;

        /// <summary>
        /// reportInfo reaches only the cells created here. Cells added later through OnCellChanged
        /// are created with null.
        /// </summary>
        public GridViewModel(IGrid element, ReportInfo reportInfo = null) : base(element)
        {
            Cells = new Dictionary<CellPostion, CellViewModel>();
            foreach (var c in element.Cells)
            {
                // Cells whose created view model is not a CellViewModel are skipped.
                // Dictionary.Add throws ArgumentException if two entries share a key.
                if (CreateElementViewModel(c.Value, this, reportInfo) is CellViewModel cell)
                {
                    Cells.Add(c.Key, cell);
                }
            }

            Grid = (RTGrid)element;
            // Every subscription here has a matching removal in DoDispose. Keep the two lists
            // paired when adding events.
            element.ColumnDefinitionCollectionChanged += OnColumnDefinitionCollectionChanged;
            element.RowDefinitionCollectionChanged += OnRowDefinitionCollectionChanged;
            element.ColumnWidthChanged += OnColumnWidthChanged;
            element.RowHeightChanged += OnRowHeightChanged;
            element.CellsChanged += OnCellChanged;
            element.CellsClear += OnCellsClear;
        }

        private void OnRowHeightChanged(object sender, CollectionChangedArgs<RTRowDefinition> e)
        {
            // IsChanged is set before forwarding, so handlers of RowHeightChanged already see the
            // grid as modified.
            IsChanged = true;
            RowHeightChanged?.Invoke(this, e);
        }

        private void OnColumnWidthChanged(object sender, CollectionChangedArgs<RTColumnDefinition> e)
        {
            IsChanged = true;
            ColumnWidthChanged?.Invoke(this, e);
        }

        private void OnCellsClear(object sender, EventArgs e)
        {
            // The dictionary is emptied before CellsClear is raised, so handlers find no cells.
            Cells.Clear();
            CellsClear?.Invoke(this, null);
        }

        private void OnRowDefinitionCollectionChanged(object sender, CollectionChangedArgs<RTRowDefinition> e)
        {
            IsChanged = true;
            RowDefinitionCollectionChanged?.Invoke(this, e);
        }

        private void OnColumnDefinitionCollectionChanged(object sender, CollectionChangedArgs<RTColumnDefinition> e)
        {
            IsChanged = true;
            ColumnDefinitionCollectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Only marks the grid changed and delegates to the element. Cells is updated afterwards
        /// through OnCellChanged if the element raises CellsChanged.
        /// </summary>
        public void MergeCell(int startRowIndex, int endRowIndex, int startColumnIndex, int endColumnIndex)
        {
            IsChanged = true;
            Element.MergeCell(startRowIndex, endRowIndex, startColumnIndex, endColumnIndex);
        }

        /// <summary>
        /// Scans the entries linearly by row and column. When nothing matches, FirstOrDefault
        /// yields a default pair whose Value is null. For example, GetCell(5, 0) on a 3-row grid
        /// returns null.
        /// </summary>
        public CellViewModel GetCell(int rowIndex, int columnIndex)
        {
            return Cells.FirstOrDefault(c =>
                c.Key.Row == rowIndex && c.Key.Column == columnIndex).Value;
        }

        /// <summary>
        /// The base cleanup runs first, then the same six handlers added in the constructor are
        /// detached.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            Element.ColumnDefinitionCollectionChanged -= OnColumnDefinitionCollectionChanged;
            Element.RowDefinitionCollectionChanged -= OnRowDefinitionCollectionChanged;
            Element.CellsChanged -= OnCellChanged;
            Element.ColumnWidthChanged -= OnColumnWidthChanged;
            Element.RowHeightChanged -= OnRowHeightChanged;
            Element.CellsClear -= OnCellsClear;
        }

        /// <summary>
        /// Removals are processed before additions, so a position that is both removed and added in
        /// one event ends up with a newly created view model. Removed keys not in Cells are
        /// ignored. Added keys already present are skipped, as are positions where Element.GetCell
        /// returns null. The event is raised even when both lists end up empty.
        /// </summary>
        protected virtual void OnCellChanged(object sender, CellsChangedArgs e)
        {
            var newCells = new List<KeyValuePair<CellPostion, CellViewModel>>();
            var removedCells = new List<KeyValuePair<CellPostion, CellViewModel>>();
            foreach (var removedCell in e.RemovedCells)
            {
                if (Cells.ContainsKey(removedCell.Key))
                {
                    removedCells.Add(new KeyValuePair<CellPostion, CellViewModel>(removedCell.Key,
                        Cells[removedCell.Key]));
                    Cells.Remove(removedCell.Key);
                }
            }

            foreach (var addedCell in e.AddedCells)
            {
                if (!Cells.ContainsKey(addedCell.Key))
                {
                    var cell = Element.GetCell(addedCell.Key.Row, addedCell.Key.Column);
                    if (cell != null)
                    {
                        if (CreateElementViewModel(cell, this, null) is CellViewModel cellViewModel)
                        {
                            Cells.Add(addedCell.Key, cellViewModel);
                            newCells.Add(new KeyValuePair<CellPostion, CellViewModel>(addedCell.Key, cellViewModel));
                        }
                    }
                }
            }

            CellsChanged?.Invoke(this,
                new CollectionChangedArgs<KeyValuePair<CellPostion, CellViewModel>>(removedCells, newCells));
        }

        public event EventHandler<CollectionChangedArgs<RTColumnDefinition>> ColumnWidthChanged;

        public event EventHandler<CollectionChangedArgs<RTRowDefinition>> RowHeightChanged;

        /// <summary>
        /// Assigns widths to columns by position, starting at 0. Extra widths beyond the column
        /// count are ignored: three widths for two columns set columns 0 and 1, then stop. Columns
        /// past the end of a shorter list keep their width. ColumnDefinitions is rebuilt on each
        /// access inside the loop.
        /// </summary>
        public void UpdateColWidth(List<double> listWidth)
        {
            var i = 0;
            foreach (var width in listWidth)
            {
                if (ColumnDefinitions.Count < i + 1)
                {
                    break;
                }

                ColumnDefinitions[i].Width = width;
                i++;
            }
        }
    }
}
