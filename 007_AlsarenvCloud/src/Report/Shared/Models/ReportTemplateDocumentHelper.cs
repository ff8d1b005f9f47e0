/*
 * Extension methods that walk a report template's block tree and gather every element of a given
 * type. The document walk joins header, body blocks and footer in that order. Each block then
 * yields its own matching children and recurses into those children that are blocks. Grids are
 * entered through their cells, and image lists are never entered.
 */
namespace Alsaren.vCloud.Report.Shared.Models
{
    using System.Collections.Generic;
    using System.Linq;

    using Interfaces;

    public static class ReportTemplateDocumentHelper
    {
        public static IEnumerable<T> GetLogicalDescendants<T>(this IReportTemplateDocument template)
        {
            return template.Header.Concat(template.Blocks).Concat(template.Footer).ToArray()
                .GetLogicalDescendants<T>();
        }

        public static IEnumerable<T> GetLogicalDescendants<T>(this IReportTemplateBody body)
        {
            return body.Blocks.ToArray().GetLogicalDescendants<T>();
        }

        public static IEnumerable<T> GetLogicalDescendants<T>(
            this IReadOnlyCollection<IBlockElement> blocks)
        {
            // Matching top-level blocks come first, then everything found beneath them; both
            // queries are lazy over the array snapshot.
            var elements = blocks.OfType<T>();
            var descendants = blocks.SelectMany(x => x.GetLogicalDescendants<T>());
            return elements.Concat(descendants);
        }

        public static IEnumerable<T> GetLogicalDescendants<T>(this IBlockElement element)
        {
            switch (element)
            {
                case IGrid grid:
                    // Only the contents of each cell are collected; the cells themselves are never
                    // tested against T.
                    return grid.Cells.Values
                        .SelectMany(x => x.GetLogicalDescendants<T>());
                case InputImageList imageList:
                    return Enumerable.Empty<T>();
                default:
                    var fromElements =
                        element.Elements.OfType<T>();
                    var fromChildren = 
                        element.Elements.OfType<IBlockElement>().SelectMany(x => x.GetLogicalDescendants<T>());
                    return fromElements.Concat(fromChildren);
            }
        }

        public static List<InputText> GetTemplateMeasureElements(this IReportTemplateDocument template)
        {
            // Keeps only text inputs whose MeasureTag is set and returns them as a list.
            return template.GetLogicalDescendants<InputText>().Where(x => x.MeasureTag != null).ToList();
        }
    }
}
