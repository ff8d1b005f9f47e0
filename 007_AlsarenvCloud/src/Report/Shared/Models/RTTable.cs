/*
 * Table element built on RTGrid that adds flags for auto-hiding, equal column widths and page
 * breaks. Clone rebuilds the cells and the row and column definitions for a new table.
 * UpdateElementProperty copies the flags before the grid's own update. IsVisibleIn hides an
 * auto-hide table when none of its descendants carries a tag in the given report info.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Newtonsoft.Json;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [DataContract(IsReference = true, Namespace = ""), Serializable]
    [JsonObject]
    public class RTTable : RTGrid, IRTTable
    {
        /// <summary>
        /// 自动隐藏表格，表格内所有 Block 都不可见时表格也不可见
        /// </summary>
        [DataMember]
        public bool AutoHide { get; set; }
        [DataMember]
        public bool IsAverageColumnWidth { get; set; }
        /// <summary>
        /// 表格是否允许被分页截断
        /// </summary>
        [DataMember]
        public bool AllowBreakAcrossPages { get; set; }

        public RTTable(IReportElement parent) : base(parent)
        {
            ElementType = ElementType.RTTable;
            // Page breaks inside the table are allowed by default, while AutoHide and
            // IsAverageColumnWidth start false.
            AllowBreakAcrossPages = true;
        }

        public override IElement Clone()
        {
            var model = new RTTable(null);
            InitializeCloneElement(model);

            var cells = new Dictionary<CellPostion, ICell>();
            foreach (var item in Cells)
            {
                // Each cell is cloned and re-parented to the new table under a cloned position
                // key. A clone that is not an RTCell is left out of the copy.
                var cell = item.Value.Clone() as RTCell;
                if (cell != null)
                {
                    cell.Parent = model;
                    cells.Add(item.Key.Clone(), cell);
                }
            }

            model.Cells = cells;

            // Only Height, MinHeight and Type are carried over for rows, and only Width for
            // columns.
            model.SetRowDefinitions(RowDefinitions.Select(x => new RTRowDefinition { Height = x.Height, MinHeight = x.MinHeight, Type = x.Type }).ToList());
            model.SetColumnDefinitions(ColumnDefinitions.Select(x => new RTColumnDefinition { Width = x.Width }).ToList());

            model.AutoHide = AutoHide;
            model.IsAverageColumnWidth = IsAverageColumnWidth;
            model.AllowBreakAcrossPages = AllowBreakAcrossPages;
            return model;
        }

        public override void UpdateElementProperty(IElement element)
        {
            if (element is RTTable table)
            {
                AutoHide = table.AutoHide;
                IsAverageColumnWidth = table.IsAverageColumnWidth;
                AllowBreakAcrossPages = table.AllowBreakAcrossPages;

                base.UpdateElementProperty(table);
            }
        }

        /// <summary>
        /// Cells that the grid creates for this table get the table as their parent.
        /// </summary>
        protected override RTCell CreateCell()
        {
            return new RTCell(this);
        }
        public override bool IsVisibleIn(ReportInfo reportInfo)
        {
            if (reportInfo == null)
                return base.IsVisibleIn(reportInfo);

            // With AutoHide off the table is always visible; with it on, one tagged logical
            // descendant is enough. Example: if a table's cells hold two elements and neither is
            // tagged in reportInfo, the table is hidden.
            return !AutoHide || ReportTemplateDocumentHelper.GetLogicalDescendants<Element>(this).Any(x => x.HasTagIn(reportInfo));
        }

        public override bool HasTagIn(ReportInfo reportInfo)
        {
            // The table itself never counts as tagged, so only its contents decide visibility
            // under AutoHide.
            return false;
        }
    }
}
