/*
 * Describes a whole report template: a body of blocks, separate header and footer block lists,
 * page size and padding, header and footer distances, a tag dictionary, and metadata such as name,
 * author and version. Saving goes through a serializer passed in, to either a file path or a
 * stream. The Raise methods let callers fire the current-element, page-size and height events from
 * outside the document.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    public interface IReportTemplateDocument : IReportElement, IReportTemplateBody
    {
        event EventHandler PageSizeChanged;
        event EventHandler HeightChanged;
        event EventHandler<IElement> CurrentElementChanged;
        event EventHandler<CollectionChangedArgs<IBlockElement>> HeadersCollectionChanged;
        event EventHandler<CollectionChangedArgs<IBlockElement>> FootersCollectionChanged;

        DateTime UpdateTime { get; set; }

        bool IsCustom { get; set; }

        /// <summary>
        /// Author has no setter, so it cannot be changed through this interface.
        /// </summary>
        string Author { get; }

        string Name { get; set; }

        RTThickness PagePadding { get; set; }

        RTPageSize PageSize { get; set; }

        double HeaderDistance { get; set; }

        double FooterDistance { get; set; }

        /// <summary>
        /// Header and footer heights are nullable, so null is a state distinct from zero.
        /// </summary>
        double? HeaderHeight { get; set; }
        double? FooterHeight { get; set; }

        Dictionary<string, ElementTag> Tags { get; }

        IReadOnlyList<IBlockElement> Header { get; }

        IReadOnlyList<IBlockElement> Footer { get; }

        double BaseFontSize { get; set; }

        bool InvertColor { get; set; }

        string Version { get; set; }

        /// <summary>
        /// Both Save overloads take the serializer as an argument instead of holding one.
        /// </summary>
        void Save(string filePath, IReportTemplateSerializer reportTemplateSerializer);

        void Save(System.IO.Stream stream, IReportTemplateSerializer reportTemplateSerializer);

        void AddFooterBlock(IBlockElement block);

        void RemoveFooterBlock(IBlockElement block);

        void AddHeaderBlock(IBlockElement block);

        void RemoveHeaderBlock(IBlockElement block);

        void AddTag(ElementTag tag);

        void RemoveTag(ElementTag tag);

        IEnumerable<ElementTag> GetAllTags();

        /// <summary>
        /// These are the only members here that fire the document's events, so callers that change
        /// the page or selection call them.
        /// </summary>
        void RaiseCurrentElementChanged(IElement element);

        void RaisePageSizeChanged();

        void RaiseHeightChanged();

        void InsertHeaderBlock(IBlockElement block, int index);

        void InsertFooterBlock(IBlockElement block, int index);

        double GetPageClientWidth();

        double GetPageClientHeight();
        void UpdateElementProperty(IReportTemplateDocument reportTemplateDocument);
    }
}
