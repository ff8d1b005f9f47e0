/*
 * Wraps an IGrid element and keeps a dictionary of CellViewModel objects, keyed by cell position,
 * matched to the element's cells. The constructor builds the first set of cells and subscribes to
 * six element events. Each handler either updates the dictionary or sets IsChanged, then re-raises
 * the matching event with the view model as sender, so subscribers never need the element.
 * DoDispose removes the same six subscriptions, so a disposed view model stops following the
 * element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    #region class
    public class GridViewModel : BlockViewModel<IGrid>
    {
        #region public properties

        public event EventHandler<CollectionChangedArgs<KeyValuePair<CellPostion, CellViewModel>>> CellsChanged;

        public event EventHandler CellsClear;

        public event EventHandler<CollectionChangedArgs<RTColumnDefinition>> ColumnDefinitionCollectionChanged;

        public event EventHandler<CollectionChangedArgs<RTRowDefinition>> RowDefinitionCollectionChanged;

        /// <summary>
        /// Each read builds a new list from the element, so adding to or removing from the returned
        /// list leaves the element's own row collection unchanged.
        /// </summary>
        public IList<RTRowDefinition> RowDefinitions => Element.RowDefinitions.ToList();

        public IList<RTColumnDefinition> ColumnDefinitions => Element.ColumnDefinitions.ToList();

        public Dictionary<CellPostion, CellViewModel> Cells { get; }

        public RTGrid Grid;
        public CellViewModel CurrentCell { get; set; }

        /// <summary>
        /// Flattens the elements of every cell through GetAllElements, in the dictionary's
        /// enumeration order; it is recomputed on each read.
        /// </summary>
        public IEnumerable<IElementViewModel> Elements => Cells.Values.SelectMany(v=>v.GetAllElements());
        #endregion

        #region event method
        public event EventHandler<CollectionChangedArgs<RTColumnDefinition>> ColumnWidthChanged;
        public event EventHandler<CollectionChangedArgs<RTRowDefinition>> RowHeightChanged;

        public GridViewModel(IGrid element, ReportInfo reportInfo=null)
            : base(element)
        {
            Cells = new Dictionary<CellPostion, CellViewModel>();
            //Create all cell view model
            foreach (var keyvalue in element.Cells)
            {
                // A created view model that is not a CellViewModel is skipped, so Cells can end up
                // with fewer entries than element.Cells; Dictionary.Add throws if a position
                // appears twice.
                if (CreateElementViewModel(keyvalue.Value, this, reportInfo) is CellViewModel cellViewModel)
                {
                    Cells.Add(keyvalue.Key, cellViewModel);
                }
            }

            // The cast throws if the IGrid is not an RTGrid; by then the cell view models are
            // already built.
            Grid = (RTGrid)element;
            element.ColumnDefinitionCollectionChanged += OnColumnDefinitionCollectionChanged;
            element.RowDefinitionCollectionChanged += OnRowDefinitionCollectionChanged;
            element.ColumnWidthChanged += OnColumnWidthChanged;
            element.RowHeightChanged += OnRowHeightChanged;
            element.CellsChanged += OnCellChanged;
            element.CellsClear += OnCellsClear;
        }

        /// <summary>
        /// The four size and definition handlers share one pattern: set IsChanged, then forward the
        /// same args with this view model as sender.
        /// </summary>
        private void OnRowHeightChanged(object sender, CollectionChangedArgs<RTRowDefinition> e)
        {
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
            // Empties the dictionary before subscribers are told, so handlers of CellsClear
            // already see no cells.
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

        #endregion

        /// <summary>
        /// Sets IsChanged and delegates to the element; Cells is not touched here and changes only
        /// when the element raises CellsChanged.
        /// </summary>
        public void MergeCell(int startRowIndex, int endRowIndex, int startColumnIndex, int endColumnIndex)
        {
            IsChanged = true;
            Element.MergeCell(startRowIndex, endRowIndex, startColumnIndex, endColumnIndex);
        }

        public CellViewModel GetCell(int rowIndex, int columnIndex)
        {
            // Linear scan over the dictionary; when no key matches, FirstOrDefault yields a
            // default pair whose Value is null, so callers get null rather than an exception.
            return Cells.FirstOrDefault(c => c.Key.Row == rowIndex && c.Key.Column == columnIndex).Value;
        }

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
        /// Removals run before additions, so a position listed in both gets a fresh CellViewModel
        /// built from the element's current cell. The event is raised even when both lists come out
        /// empty.
        /// </summary>
        protected virtual void OnCellChanged(object sender, CellsChangedArgs e)
        {
            var addedCells = new List<KeyValuePair<CellPostion, CellViewModel>>();
            var removedCells = new List<KeyValuePair<CellPostion, CellViewModel>>();
            foreach (var removedCell in e.RemovedCells)
            {
                if (Cells.ContainsKey(removedCell.Key))
                {
                    removedCells.Add(new KeyValuePair<CellPostion, CellViewModel>(removedCell.Key, Cells[removedCell.Key]));
                    Cells.Remove(removedCell.Key);
                }
            }

            foreach (var addedCell in e.AddedCells)
            {
                // An added position that already has a view model is skipped and left out of the
                // event's added list; a position the element returns no cell for is also skipped.
                if (!Cells.ContainsKey(addedCell.Key))
                {
                    var elementA = Element.GetCell(addedCell.Key.Row, addedCell.Key.Column);
                    if (elementA != null)
                    {
                        if (CreateElementViewModel(elementA, this) is CellViewModel cell)
                        {
                            Cells.Add(addedCell.Key, cell);
                            addedCells.Add(new KeyValuePair<CellPostion, CellViewModel>(addedCell.Key, cell));
                        }
                    }
                }
            }

            CellsChanged?.Invoke(this, new CollectionChangedArgs<KeyValuePair<CellPostion, CellViewModel>>(removedCells, addedCells));

        }

        /// <summary>
        /// Widths are assigned to columns by index and stop at the last column, e.g. three widths
        /// for two columns set columns 0 and 1 and drop the third; fewer widths than columns leave
        /// the remaining columns as they were.
        /// </summary>
        public void UpdateColWidth(List<double> listWidth)
        {
            var index = 0;
            foreach (var num in listWidth)
            {
                if (this.ColumnDefinitions.Count < index + 1) break;
                this.ColumnDefinitions[index].Width = (double)num;
                index++;
            }
        }

    }
    #endregion
}
