/*
 * Holds a report template: page layout settings, a tag dictionary, and three ordered lists of
 * block elements for header, body and footer. It also provides a factory for new elements. Each
 * list is a NotificationList whose changes are re-raised as document events. The Add, Insert and
 * Remove methods are written to keep each block's Index in step with its position in its list.
 * Element queries walk header, body and footer in that order and reach one level into paragraphs
 * and grids. Layout methods derive the usable page area, and the two clone methods copy either the
 * whole template or only its page layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    /// <summary>
    ///     报告模板
    /// </summary>
    [Serializable]
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class ReportTemplateDocument : IReportTemplateDocument, IFileStorage // IFileStorage: the client's ReportTemplateManager keeps templates in ILocalDataManager's ReportTemplateStorage (JSON files)
    {
        #region Fields

        /// <summary>
        /// Body blocks, in display order; the constructor and the data-contract setter both create
        /// it with OnBlocksCollectionChanged attached, so every add, insert or remove is re-raised
        /// as BlocksCollectionChanged.
        /// </summary>
        private NotificationList<IBlockElement> _blocks;
        /// <summary>
        /// Header blocks, wired the same way to OnHeadersCollectionChanged.
        /// </summary>
        private NotificationList<IBlockElement> _headers;
        /// <summary>
        /// Footer blocks, wired the same way to OnFootersCollectionChanged.
        /// </summary>
        private NotificationList<IBlockElement> _footers;

        #endregion

        #region Events

        /// <summary>
        /// Raised only through RaiseCurrentElementChanged; the document itself never tracks which
        /// element is current.
        /// </summary>
        public event EventHandler<IElement> CurrentElementChanged;
        /// <summary>
        /// The property setters below raise nothing, so callers that change PageSize or padding
        /// must call RaisePageSizeChanged themselves.
        /// </summary>
        public event EventHandler PageSizeChanged;
        public event EventHandler HeightChanged;
        public event EventHandler InvertColorChanged;

        /// <summary>
        /// Carries the document as sender and a fresh args object built from the removed and added
        /// items of the underlying list.
        /// </summary>
        public event EventHandler<CollectionChangedArgs<IBlockElement>> BlocksCollectionChanged;
        
        public event EventHandler<CollectionChangedArgs<IBlockElement>> HeadersCollectionChanged;
        public event EventHandler<CollectionChangedArgs<IBlockElement>> FootersCollectionChanged;

        #endregion

        #region Properties

        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public DateTime UpdateTime { get; set; }
        [DataMember]
        public bool IsCustom { get; set; }
        [DataMember]
        public string Author { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public RTThickness PagePadding { get; set; }
        [DataMember]
        public RTPageSize PageSize { get; set; }

        /// <summary>
        /// Null means no explicit header height; GetPageClientHeight then treats it as 0.
        /// </summary>
        [DataMember]
        public double? HeaderHeight { get; set; }
        [DataMember]
        public double? FooterHeight { get; set; }
        /// <summary>
        /// Space reserved between the page edge and the header, added to HeaderHeight when the top
        /// margin is worked out.
        /// </summary>
        [DataMember]
        public double HeaderDistance { get; set; }
        [DataMember]
        public double FooterDistance { get; set; }

        /// <summary>
        /// Keyed by ElementTag.Id; AddTag ignores an Id that is already present, so the first tag
        /// registered under an Id wins.
        /// </summary>
        [DataMember]
        public Dictionary<string, ElementTag> Tags { get; private set; }

        /// <summary>
        /// ToList builds a new list on every read, so callers get a snapshot and changes to it do
        /// not reach the document; use AddBlock and RemoveBlock instead.
        /// </summary>
        public IReadOnlyList<IBlockElement> Blocks => _blocks.ToList();
        [JsonIgnore]
        [DataMember]
        private IEnumerable<IBlockElement> DataContractBlocks
        {
            // Exposes the live list to the data-contract serializer, while JsonIgnore keeps it out
            // of JSON output.
            get => _blocks;
            // DataContractSerializer does not run the constructor, so this setter is what creates
            // the list from the stored sequence and hooks up the change handler.
            set => _blocks = new NotificationList<IBlockElement>(value, OnBlocksCollectionChanged);
        }
        /// <summary>
        /// 页眉
        /// </summary>
        public IReadOnlyList<IBlockElement> Header => _headers.ToList();
        [JsonIgnore] [DataMember]
        private IEnumerable<IBlockElement> DataContractHeader
        {
            get => _headers;
            // Same role as DataContractBlocks, for the header list.
            set => _headers = new NotificationList<IBlockElement>(value, OnHeadersCollectionChanged);
        }
        /// <summary>
        /// 页脚
        /// </summary>
        public IReadOnlyList<IBlockElement> Footer => _footers.ToList();
        [JsonIgnore] [DataMember]
        private IEnumerable<IBlockElement> DataContractFooter
        {
            get => _footers;
            // Same role as DataContractBlocks, for the footer list.
            set => _footers = new NotificationList<IBlockElement>(value, OnFootersCollectionChanged);
        }
        [DataMember]
        public double BaseFontSize { get; set; }
        [DataMember]
        public bool InvertColor { get; set; }
        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// Static and rewritten by every constructor call, so CreateElement uses the font chosen
        /// for the language current when a document was last constructed, and it is null until
        /// then.
        /// </summary>
        private static string _fontName;
        #endregion

        #region Constructors

        public ReportTemplateDocument()
        {
            // Picks a Chinese font name when the current language is Chinese, otherwise Arial;
            // text-bearing elements built by CreateElement get this font.
            _fontName = TranslateHelper.CurrentLanguage == "Chinese" ? "宋体" : "Arial";

            // A new template gets a fresh GUID; Clone overwrites it with the source Id, while
            // CloneForUndoRedo keeps the new one.
            Id = Guid.NewGuid().ToString();
            PageSize = RTPageSize.A4;
            // One value for all four sides, so a new page has equal margins of 56.83.
            PagePadding = new RTThickness(56.83);
            // Leaves both heights unset, so the page margins alone decide the header and footer
            // space until a height is given.
            FooterHeight = HeaderHeight = null;
            Tags = new Dictionary<string, ElementTag>();

            _blocks = new NotificationList<IBlockElement>(OnBlocksCollectionChanged);
            _headers = new NotificationList<IBlockElement>(OnHeadersCollectionChanged);
            _footers = new NotificationList<IBlockElement>(OnFootersCollectionChanged);

            BaseFontSize = 9;   //9pt
            HeaderDistance = FooterDistance = 34;
        }

        #endregion

        #region Public Members

        //获取所以带Tag的元素
        public IEnumerable<ElementTag> GetAllTags()
        {
            // Elements without a tag are dropped, and a tag shared by several elements appears
            // once for each of them.
            var elements = GetAllElements();
            return elements.Select(e => e.Tag).Where(t => t != null);
        }

        //获取所有元素
        public IEnumerable<IElement> GetAllElements()
        {
            // Collects header first, then body, then footer, so results follow that page order.
            var allElements = GetElementsFromBlocks(Header).ToList();
            allElements.AddRange(GetElementsFromBlocks(Blocks));
            allElements.AddRange(GetElementsFromBlocks(Footer));
            return allElements;
        }

        public static IReportTemplateDocument Load(Stream stream, IReportTemplateSerializer reportTemplateSerializer)
        {
            return null;
        }

        public static IReportTemplateDocument Load(string filePath, IReportTemplateSerializer reportTemplateSerializer)
        {
            // All parsing is left to the serializer; this method adds nothing around it.
            return reportTemplateSerializer.DeSerialize(filePath);
        }

        public void Save(string filePath, IReportTemplateSerializer reportTemplateSerializer)
        {
            // Writes this instance through the serializer, which decides the file format.
            reportTemplateSerializer.Serialize(filePath, this);
        }

        public void Save(Stream stream, IReportTemplateSerializer reportTemplateSerializer)
        {
        } 
        
        public void AddBlock(IBlockElement block)
        {
            // The new block's Index equals the count before adding, so with blocks 0,1,2 it
            // becomes 3 and stays equal to its position.
            var maxIndex = _blocks.Count;
            block.Index = maxIndex;
            _blocks.Add(block);
        }

        public void RemoveBlock(IBlockElement block)
        {
            // Removal is skipped when the block is absent, but the index shift below still runs,
            // using the given block's Index.
            if (_blocks.Contains(block))
            {
                _blocks.Remove(block);
            }
            // 调整后面的元素的下标
            IEnumerable<IBlockElement> blocks =
                _blocks.Where(b => b.Index >= block.Index);
            foreach (IBlockElement b in blocks)
            {
                b.Index = b.Index - 1;
            }
        }

        public void InsertBlock(IBlockElement block, int index)
        {
            try
            {
                // The shift must run before Insert, because the new block is not yet in the list
                // and so is not moved. Example: 0,1,2 with insert at 1 gives 0,2,3, then the new
                // block takes 1.
                IEnumerable<IBlockElement> items = _blocks.Where(b => b.Index >= index);
                foreach (IBlockElement item in items)
                {
                    item.Index = item.Index + 1;
                }

                block.Index = index;
                // An index below 0 or above the count throws here, after the shift above has
                // already happened.
                _blocks.Insert(index, block);
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so the caller gets no exception and no sign
                // that the insert did not happen.
                Logger.WriteLineError($"Insert block error {ex}");
            }
        }


        public void AddFooterBlock(IBlockElement block)
        {
            // Same numbering rule as AddBlock, applied to the footer list.
            var maxIndex = _footers.Count;
            block.Index = maxIndex;
            _footers.Add(block);
        }

        public void RemoveFooterBlock(IBlockElement block)
        {
            if (_footers.Contains(block))
            {
                _footers.Remove(block);
            }
            // 调整后面的元素的下标
            IEnumerable<IBlockElement> blocks = _footers.Where(b => b.Index >= block.Index);
            foreach (IBlockElement b in blocks)
            {
                b.Index = b.Index - 1;
            }
        }

        public void InsertFooterBlock(IBlockElement block, int index)
        {
            try
            {
                // Shifts later footer blocks up by one before inserting, as InsertBlock does for
                // the body.
                IEnumerable<IBlockElement> items = _footers.Where(b => b.Index >= index);
                foreach (IBlockElement item in items)
                {
                    item.Index = item.Index + 1;
                }

                block.Index = index;
                _footers.Insert(index, block);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Insert footer block error {ex}");
            }
        }

        /// <summary>
        /// 获取单元格内可以用的宽度，因为扣除了左右边距
        /// </summary>
        /// <returns></returns>
        public double GetPageClientWidth()
        {
            // Horizontal margins are taken straight from the padding. Example: a width of 595 with
            // both sides at 56.83 leaves 481.34.
            return PageSize.Width - PagePadding.Left - PagePadding.Right;
        }

        /// <summary>
        /// 可用的高度，因为扣除了上下边距
        /// </summary>
        /// <returns></returns>
        public double GetPageClientHeight()
        {
            // A null header height counts as 0, so the top margin then comes from HeaderDistance
            // alone.
            double h = HeaderHeight ?? 0;
            // The top space is the larger of the padding and the header plus its distance.
            // Example: padding 56.83 and no header give max(56.83, 34) = 56.83; a header of 40
            // gives 74.
            double headerHeight = Math.Max(PagePadding.Top, h + HeaderDistance);
            double fh = FooterHeight ?? 0;
            double footerHeight = Math.Max(PagePadding.Bottom, fh + FooterDistance);
            // Example: for a page 842 high with both margins at 56.83, this returns 728.34.
            return PageSize.Height - headerHeight - footerHeight;
        }

        public void AddHeaderBlock(IBlockElement block)
        {
            // Same numbering rule as AddBlock, applied to the header list.
            var maxIndex = _headers.Count;
            block.Index = maxIndex;
            _headers.Add(block);
        }

        public void RemoveHeaderBlock(IBlockElement block)
        {
            if (_headers.Contains(block))
            {
                _headers.Remove(block);
            }
            // 调整后面的元素的下标
            IEnumerable<IBlockElement> blocks = _headers.Where(b => b.Index >= block.Index);
            foreach (IBlockElement b in blocks)
            {
                b.Index = b.Index - 1;
            }
        }

        public void InsertHeaderBlock(IBlockElement block, int index)
        {
            try
            {
                // Shifts later header blocks up by one before inserting, as InsertBlock does for
                // the body.
                IEnumerable<IBlockElement> items = _headers.Where(b => b.Index >= index);
                foreach (IBlockElement item in items)
                {
                    item.Index = item.Index + 1;
                }

                block.Index = index;
                _headers.Insert(index, block);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Insert header block error {ex}");
            }
        }

        public void AddTag(ElementTag tag)
        {
            // A duplicate Id is ignored rather than replacing the stored tag or throwing.
            if (Tags.ContainsKey(tag.Id))
            {
                return;
            }
            Tags.Add(tag.Id, tag);
        }

        public void RemoveTag(ElementTag tag)
        {
            // Matches by Id only, so any tag object with the same Id removes the stored entry.
            if (Tags.ContainsKey(tag.Id))
            {
                Tags.Remove(tag.Id);
            }
        }

        /// <summary>
        /// 创建新的元素
        /// </summary>
        /// <typeparam name="T">元素类型</typeparam>
        /// <param name="parent">父对象</param>
        /// <returns></returns>
        public static T CreateElement<T>(IReportElement parent) where T : Element
        {
            // Matches the exact type T, not subclasses; any type not listed falls through and
            // returns null.
            if (typeof(T) == typeof(Space))
            {
                // Most element types take the parent as IElement, so passing a parent that is not
                // an IElement throws InvalidCastException here and in the similar branches below.
                Space element = new Space((IElement) parent);
                return element as T;
            }
            else if (typeof(T) == typeof(Line))
            {
                Line element = new Line((IElement)parent);
                return element as T;
            }
            else if (typeof(T) == typeof(StaticImage))
            {
                StaticImage element = new StaticImage((IElement)parent);
                return element as T;
            }
            else if (typeof(T) == typeof(InputImage))
            {
                InputImage element = new InputImage((IElement)parent);
                return element as T;
            }
            else if (typeof(T) == typeof(InputImageList))
            {
                InputImageList element = new InputImageList(parent);
                return element as T;
            }
            else if (typeof(T) == typeof(AtlasElement))
            {
                AtlasElement element = new AtlasElement(parent);
                return element as T;
            }
            else if (typeof(T) == typeof(StaticText))
            {
                StaticText element = new StaticText((IElement)parent);
                // Text-bearing elements get the shared static font; the image, line, space and
                // container elements do not.
                element.FontName = _fontName;
                return element as T;
            }
            else if (typeof(T) == typeof(InputText))
            {
                InputText element = new InputText((IElement)parent);
                element.FontName = _fontName;
                return element as T;
            }
            else if (typeof(T) == typeof(SingleSelected))
            {
                SingleSelected element = new SingleSelected((IElement)parent);
                element.FontName = _fontName;
                return element as T;
            }
            else if (typeof(T) == typeof(SingleSelectedVertical))
            {
                SingleSelectedVertical element = new SingleSelectedVertical((IElement)parent);
                element.FontName = _fontName;
                return element as T;
            }
            else if (typeof(T) == typeof(MultiSelected))
            {
                MultiSelected element = new MultiSelected((IElement)parent);
                element.FontName = _fontName;
                return element as T;
            }
            else if (typeof(T) == typeof(MultiSelectedVertical))
            {
                MultiSelectedVertical element = new MultiSelectedVertical((IElement)parent);
                element.FontName = _fontName;
                return element as T;
            }
            else if (typeof(T) == typeof(Paragraph))
            {
                Paragraph element = new Paragraph(parent);
                return element as T;
            }
            else if (typeof(T) == typeof(RTGrid))
            {
                RTGrid element = new RTGrid(parent);
                return element as T;
            }
            else if (typeof(T) == typeof(RTCell))
            {
                // A cell needs a grid as its parent; any other parent fails this cast.
                RTCell element = new RTCell((IGrid) parent);
                return element as T;
            }
            else if (typeof(T) == typeof(RTTable))
            {
                RTTable element = new RTTable(parent);
                return element as T;
            }
            else if (typeof(T) == typeof(DateTimeElement))
            {
                DateTimeElement element = new DateTimeElement((IElement) parent);
                element.FontName = _fontName;
                return element as T;
            }
            else if (typeof(T) == typeof(PageNumberElement))
            {
                PageNumberElement element = new PageNumberElement((IElement)parent);
                element.FontName = _fontName;
                return element as T;
            }

            return null;
        }

        public void RaiseCurrentElementChanged(IElement element)
        {
            // Passes the element as the event argument; a null element is forwarded unchanged.
            CurrentElementChanged?.Invoke(this, element);
        }

        public void RaisePageSizeChanged()
        {
            PageSizeChanged?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseHeightChanged()
        {
            HeightChanged?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseInvertColorChanged()
        {
            InvertColorChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Private Members

        private void OnFootersCollectionChanged(object sender, CollectionChangedArgs<IBlockElement> e)
        {
            // Re-raises with the document as sender instead of the list, keeping the same removed
            // and added items.
            FootersCollectionChanged?.Invoke(this, 
                new CollectionChangedArgs<IBlockElement>(e.RemovedItems, e.AddedItems));
        }

        private void OnHeadersCollectionChanged(object sender, CollectionChangedArgs<IBlockElement> e)
        {
            HeadersCollectionChanged?.Invoke(this, 
                new CollectionChangedArgs<IBlockElement>(e.RemovedItems, e.AddedItems));
        }

        private void OnBlocksCollectionChanged(object sender, CollectionChangedArgs<IBlockElement> e)
        {
            BlocksCollectionChanged?.Invoke(this, 
                new CollectionChangedArgs<IBlockElement>(e.RemovedItems, e.AddedItems));
        }

        /// <summary>
        /// Paragraphs and grids add their child elements, not themselves. Image lists and atlases
        /// add themselves. Any other block type adds nothing.
        /// </summary>
        private IEnumerable<IElement> GetElementsFromBlocks(IEnumerable<IBlockElement> blockElements)
        {
            List<IElement> elements = new List<IElement>();
            foreach (IBlockElement element in blockElements)
            {
                if (element is Paragraph)
                {
                    elements.AddRange(((Paragraph) element).Elements);
                }
                if (element is RTGrid)
                {
                    elements.AddRange(((RTGrid) element).Elements);
                }
                if (element is InputImageList || element is AtlasElement)
                {
                    elements.Add(element);
                }
            }

            return elements;
        }

        public void UpdateElementProperty(IReportTemplateDocument reportTemplateDocument)
        {
            // Copies the padding values into the existing PagePadding object instead of replacing
            // it, so anyone holding that object sees the new margins.
            PagePadding.Left = reportTemplateDocument.PagePadding.Left;
            PagePadding.Right = reportTemplateDocument.PagePadding.Right;
            PagePadding.Bottom = reportTemplateDocument.PagePadding.Bottom;
            PagePadding.Top = reportTemplateDocument.PagePadding.Top;
            PageSize = reportTemplateDocument.PageSize;
            // HeaderDistance, FooterDistance, identity, tags and blocks are left as they are; only
            // layout and colour settings are taken from the source.
            BaseFontSize = reportTemplateDocument.BaseFontSize;
            HeaderHeight = reportTemplateDocument.HeaderHeight;
            FooterHeight = reportTemplateDocument.FooterHeight;
            InvertColor = reportTemplateDocument.InvertColor;

            // The events fire only after every value is copied, so handlers see a consistent
            // layout.
            RaisePageSizeChanged();
            RaiseHeightChanged();
            RaiseInvertColorChanged();
        }

        public ReportTemplateDocument Clone()
        {
            // The constructor creates a new Id and empty lists; the lines below then overwrite the
            // Id and refill everything from this instance.
            var reportDocument = new ReportTemplateDocument();
            reportDocument.Id = Id;
            reportDocument.Author = Author;
            reportDocument.Name = Name;
            reportDocument.IsCustom = IsCustom;
            reportDocument.UpdateTime = UpdateTime;
            // A new thickness object, so changing margins on the clone does not change this
            // document.
            reportDocument.PagePadding = new RTThickness(PagePadding.Left,PagePadding.Top,PagePadding.Right,PagePadding.Bottom);
            reportDocument.PageSize = PageSize;
            reportDocument.BaseFontSize = BaseFontSize;
            reportDocument.HeaderHeight = HeaderHeight;
            reportDocument.FooterHeight = FooterHeight;
            reportDocument.InvertColor = InvertColor;
            reportDocument.HeaderDistance = HeaderDistance;
            reportDocument.FooterDistance = FooterDistance;
            foreach(var tag in Tags)
            {
                // Adds the same tag values under the same keys; the ElementTag objects themselves
                // are not cloned here.
                reportDocument.Tags.Add(tag.Key, tag.Value);
            }
            foreach (var blockElement in Blocks)
            {
                // Each block is cloned and re-parented to the new document; a clone that is not an
                // IBlockElement is skipped.
                var block = blockElement.Clone() as IBlockElement;
                if (block != null)
                {
                    block.Parent = reportDocument;
                    // AddBlock numbers the clones from 0 in their current order, whatever Index
                    // the originals had.
                    reportDocument.AddBlock(block);
                }
            }
            foreach (var blockElement in Header)
            {
                var header = blockElement.Clone() as IBlockElement;
                if (header != null)
                {
                    header.Parent = reportDocument;
                    // Header clones are numbered the same way, through AddHeaderBlock.
                    reportDocument.AddHeaderBlock(header);
                }
            }
            foreach (var blockElement in Footer)
            {
                var footer = blockElement.Clone() as IBlockElement;
                if (footer != null)
                {
                    footer.Parent = reportDocument;
                    // Footer clones are numbered the same way, through AddFooterBlock.
                    reportDocument.AddFooterBlock(footer);
                }
            }
            return reportDocument;
        }

        public ReportTemplateDocument CloneForUndoRedo()
        {
            // Copies only the page layout settings, so the result has a new Id, no blocks, no tags
            // and the default header and footer distances.
            var reportDocument = new ReportTemplateDocument();
            // A separate thickness object, so later edits to the live document do not change this
            // snapshot.
            reportDocument.PagePadding = new RTThickness(PagePadding.Left, PagePadding.Top, PagePadding.Right, PagePadding.Bottom);
            reportDocument.PageSize = PageSize;
            reportDocument.BaseFontSize = BaseFontSize;
            reportDocument.HeaderHeight = HeaderHeight;
            reportDocument.FooterHeight = FooterHeight;
            reportDocument.InvertColor = InvertColor;
            return reportDocument;
        }

        #endregion
    }
}
