/*
 * Defines the abstract base for report template elements: an identity, tag bindings, layout
 * settings and a Parent link that places each element in a tree. The navigation methods climb that
 * parent chain to find the owning template document or the enclosing fetus table, and HasTagIn
 * uses the fetus table to pick the right measurement values. Delete removes the element from its
 * paragraph, cell, body, header or footer. UnDelete reads the same Parent to put the element back,
 * so Parent must still be set when it runs. The clone helper and UpdateElementProperty copy the
 * shared fields between instances.
 */
namespace Alsaren.vCloud.Report.Shared.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using Interfaces;

    using IUS.Common.Log;

    using Newtonsoft.Json;

    [Serializable]
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public abstract class Element : IElement, IReportElement
    {
        #region Properties

        /// <summary>
        /// Set to a new GUID string by the constructor. Clones copy it, and Delete finds body,
        /// footer and header blocks by comparing this value.
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public IReportElement Parent { get; set; }

        private ElementTag _tag;
        [DataMember]
        public ElementTag Tag
        {
            get
            {
                return this._tag;
            }

            set
            {
                if (this._tag != value)
                {
                    this._tag = value;
                }
            }
        }

        private MeasureTag _measureTag;
        [DataMember]
        public MeasureTag MeasureTag
        {
            get
            {
                return this._measureTag;
            }

            set
            {
                if (this._measureTag != value)
                {
                    this._measureTag = value;
                }
            }
        }

        [DataMember]
        public HorizontalLayout HorizontalAlignment { get; set; }

        [DataMember]
        public VerticalLayout VerticalAlignment { get; set; }

        [DataMember]
        public RTThickness Margin { get; set; }
        [DataMember]
        public ElementType ElementType { get; protected set; }

        #endregion

        #region Constructor

        protected Element(IReportElement parent)
        {
            this.Id = Guid.NewGuid().ToString();
            // Margin starts as a non-null zero thickness. UpdateElementProperty writes sides into
            // the existing object rather than replacing it.
            Margin = new RTThickness(0.0);
            this.Parent = parent;
            this.HorizontalAlignment = HorizontalLayout.Stretch;
            this.VerticalAlignment = VerticalLayout.Stretch;
        }

        #endregion

        #region Abstract method

        public abstract IElement Clone();

        #endregion

        #region Event handlers

        /// <summary>
        /// Raised by UpdateElementProperty once the copied values are in place.
        /// </summary>
        public event EventHandler OnElementPropertyChanged;

        #endregion

        #region Public methods

        /// <summary>
        /// Get reportTemplate of element belongs to
        /// </summary>
        /// <returns></returns>
        public ReportTemplateDocument GetReportTemplateDocument()
        {
            return this.GetReportTemplateDocument(this);
        }

        public ElementTag GetFetusTag()
        {
            // Takes the tag of the nearest ancestor RTTable whose tag name starts with "Fetus".
            // For example, a cell inside a table tagged "FetusB" yields that tag. With no such
            // table, or when the element is not in a table, the result falls back to
            // ElementTag.FetusA.
            return GetLogicalAncestry().OfType<RTTable>().Select(x => x.Tag).FirstOrDefault(x => x != null && x.Name?.StartsWith("Fetus") == true) ?? ElementTag.FetusA;
        }

        /// <summary>
        /// Get Logical Ancestry (Custom element to be used in the Logical tree).<p></p>
        /// This will generate the upper levels in the ancestor tree to a given element. 
        /// (e.g. Given an TableContainer element, it will return the Table, Block[], ReportTemplateDocument levels from the tree.)
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IElement> GetLogicalAncestry()
        {
            // Starts at the parent, so the element itself is never yielded. The sequence is lazy
            // and walks the chain only as far as the caller enumerates.
            var element = this.Parent as IElement;

            while (element != null)
            {
                yield return element;

                // The walk ends at the first Parent that is null or is not an IElement.
                element = element.Parent as IElement;
            }
        }

        #endregion

        #region Protected methods

        protected void InitializeCloneElement(IElement element)
        {
            // The Id is copied rather than regenerated, so a clone keeps the identity that Delete
            // and UnDelete use to match blocks. Parent is not copied.
            element.Id = this.Id;
            element.Tag = this.Tag;
            element.MeasureTag = this.MeasureTag;
            element.Index = this.Index;
            element.HorizontalAlignment = this.HorizontalAlignment;
            element.VerticalAlignment = this.VerticalAlignment;
            // A new thickness object is built, so later edits to the clone's margin do not touch
            // this element's margin.
            element.Margin = new RTThickness(this.Margin.Left, this.Margin.Top, this.Margin.Right, this.Margin.Bottom);
        }

        #endregion

        #region Private methods

        private ReportTemplateDocument GetReportTemplateDocument(IElement element)
        {
            // Recursion ends with null once the chain runs out of IElement parents without meeting
            // a ReportTemplateDocument.
            if (element == null) return null;
            var result = element.Parent as ReportTemplateDocument;

            if (result != null)
            {
                return result;
            }

            // Checks each element's Parent before moving up, so the search starts at this.Parent
            // and returns the first document found.
            return this.GetReportTemplateDocument(element.Parent as IElement);
        }

        #endregion

        public virtual bool HasTagIn(ReportInfo reportInfo)
        {
            // An element tag found in the report's general values is enough on its own. Otherwise
            // the measure tag is looked up only in the values of the fetus chosen by GetFetusTag.
            if (Tag != null && reportInfo.ElementValues.ContainsKey(Tag)) return true;
            if (MeasureTag == null) return false;
            var fetusTag = GetFetusTag();
            return reportInfo.MeasureElementValues[fetusTag].ContainsKey(MeasureTag);
        }

        public virtual bool IsVisibleIn(ReportInfo reportInfo)
        {
            return true;
        }

        public virtual void Delete()
        {
            if (this.Parent == null)
                return;
            // The document is looked up before anything is removed, while the parent chain still
            // leads to it.
            var reportTemplateDocument = this.GetReportTemplateDocument();
            if (this.Parent is Paragraph paragraph)
            {
                // If this is the paragraph's only element, the whole paragraph is deleted rather
                // than left empty. UnDelete recognises this case by the paragraph still holding
                // just this element.
                if (paragraph.Elements.Count == 1)
                {
                    paragraph.Delete();
                }
                else
                {
                    paragraph.RemoveElement(this);
                }

                reportTemplateDocument.RaiseCurrentElementChanged(null);
            }

            if (this.Parent is RTCell cell)
            {
                cell.RemoveBlock(this as IBlockElement);
                reportTemplateDocument.RaiseCurrentElementChanged(null);
            }

            // Document-level blocks are searched in the body first, then the footer, then the
            // header. The element is removed only from the first list whose block Id matches.
            if (this.Parent is IReportTemplateDocument)
            {
                if (reportTemplateDocument.Blocks.Any(b => b.Id == this.Id))
                {
                    reportTemplateDocument.RemoveBlock(this as IBlockElement);
                    reportTemplateDocument.RaiseCurrentElementChanged(null);
                }
                else if (reportTemplateDocument.Footer.Any(b => b.Id == this.Id))
                {
                    reportTemplateDocument.RemoveFooterBlock(this as IBlockElement);
                    reportTemplateDocument.RaiseCurrentElementChanged(null);
                }
                else if (reportTemplateDocument.Header.Any(b => b.Id == this.Id))
                {
                    reportTemplateDocument.RemoveHeaderBlock(this as IBlockElement);
                    reportTemplateDocument.RaiseCurrentElementChanged(null);
                }
            }
        }

        public virtual void UnDelete(bool? isHeader,int originalIndex)
        {
            try
            {
                if (this.Parent == null)
                    return;
                var reportTemplateDocument = this.GetReportTemplateDocument();
                if (this.Parent is Paragraph paragraph)
                {
                    // When the owning cell has no blocks left, the paragraph itself is put back at
                    // position 0 instead of reinserting the element into it.
                    if ((paragraph.Parent as RTCell)?.Blocks.Count == 0)
                    {
                        (paragraph.Parent as RTCell).InsertBlock(paragraph, 0);
                    }
                    else
                    {
                        if (paragraph.IsEmptyFirst)
                        {//it's a new added block 
                            paragraph.InsertElement(this as IInLineElemnt, this.Index);
                        }
                        else
                        {
                            // The paragraph holds only this element, which is the case where
                            // Delete removed the whole paragraph, so the paragraph returns to the
                            // document at its own Index.
                            if (paragraph.Elements.Count == 1 && paragraph.Elements[0].Id == this.Id)
                            {
                                reportTemplateDocument.InsertBlock(paragraph, paragraph.Index);
                            }
                            else
                            {
                                paragraph.InsertElement(this as IInLineElemnt, this.Index);
                            }
                        }
                    }

                }

                // Cell children go back at their own Index. originalIndex is used only for
                // document-level blocks.
                if (this.Parent is ICell cell)
                {
                    cell.InsertBlock(this as IBlockElement, this.Index);
                }

                if (this.Parent is IReportTemplateDocument)
                {
                    // isHeader selects the target list: null means the body, true the header and
                    // false the footer. In each case the block is inserted at originalIndex.
                    if (!isHeader.HasValue)
                    {
                        if (this is Paragraph p && p.IsEmptyFirst)
                        {
                            // A paragraph flagged IsEmptyFirst has its elements cleared before it
                            // is reinserted into the body.
                            p.ClearElement();
                            reportTemplateDocument.InsertBlock(p, originalIndex);
                        }
                        else
                        {
                            reportTemplateDocument.InsertBlock(this as IBlockElement, originalIndex);
                        }
                    }
                    else
                    {
                        if (isHeader.Value)
                        {
                            reportTemplateDocument.InsertHeaderBlock(this as IBlockElement, originalIndex);
                        }
                        else
                        {
                            reportTemplateDocument.InsertFooterBlock(this as IBlockElement, originalIndex);
                        }
                    }
                }
                // Notifies the document with the restored element after any of the reinsertion
                // paths.
                reportTemplateDocument.RaiseCurrentElementChanged(this);
            }
            catch(Exception e) {
                // Any failure during reinsertion is logged and swallowed, so callers get no
                // exception and the final notification is skipped.
                Logger.WriteLineError($"UnDelete element error {e}");
            }
        }

        public virtual void UpdateElementProperty(IElement element)
        {
            // The document is resolved from this element's own parent chain, which the copy below
            // does not change.
            var reportTemplateDocument = GetReportTemplateDocument();
            this.Id = element.Id;
            this.Tag = element.Tag;
            this.MeasureTag = element.MeasureTag;
            this.Index = element.Index;
            this.HorizontalAlignment = element.HorizontalAlignment;
            this.VerticalAlignment = element.VerticalAlignment;
            // A null source margin leaves the current margin untouched. Otherwise the four sides
            // are copied into the existing object.
            if (element.Margin != null)
            {
                this.Margin.Left = element.Margin.Left;
                this.Margin.Top = element.Margin.Top;
                this.Margin.Right = element.Margin.Right;
                this.Margin.Bottom = element.Margin.Bottom;
            }

            if (OnElementPropertyChanged != null)
            {
                OnElementPropertyChanged(this, EventArgs.Empty);
            }

            // Raising null and then this gives listeners two notifications, the second naming this
            // element, even when it was already the current one.
            reportTemplateDocument.RaiseCurrentElementChanged(null);
            reportTemplateDocument.RaiseCurrentElementChanged(this);
        }
    }
}
