/*
 * A grid block with row and column definitions and a read-only dictionary of cells keyed by
 * CellPostion. It supports merging and setting cells, and raises separate events when definitions,
 * row heights, column widths or cells change, or when cells are cleared.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
	public interface IGrid : IBlockElement, IElement, IReportElement
	{
		event System.EventHandler<CollectionChangedArgs<RTColumnDefinition>> ColumnDefinitionCollectionChanged;
		event System.EventHandler<CollectionChangedArgs<RTRowDefinition>> RowDefinitionCollectionChanged;
		/// <summary>
		/// RowHeightChanged uses the same argument type as RowDefinitionCollectionChanged, so
		/// handlers must tell them apart by the event they subscribe to.
		/// </summary>
		event System.EventHandler<CollectionChangedArgs<RTRowDefinition>> RowHeightChanged;
		event System.EventHandler<CollectionChangedArgs<RTColumnDefinition>> ColumnWidthChanged;
		event System.EventHandler<CellsChangedArgs> CellsChanged;
		event System.EventHandler CellsClear;

		IReadOnlyList<RTColumnDefinition> ColumnDefinitions { get; }
		IReadOnlyList<RTRowDefinition> RowDefinitions { get; }
		IReadOnlyDictionary<CellPostion, ICell> Cells { get; }
		void MergeCell(int startRowIndex, int endRowIndex, int startColumnIndex, int endColumnIndex);
		void SetCells(int row, int column);

		/// <summary>
		/// GetCellPosition goes from a cell to its position; GetCell goes from row and column
		/// indexes to a cell.
		/// </summary>
		CellPostion GetCellPosition(ICell cell);
		ICell GetCell(int rowIndex, int columnIndex);
	}
}
