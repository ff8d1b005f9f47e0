/*
 * A text element that shows a page number in a chosen PageNumberStyle. It is cloned and updated in
 * the same way as the other text elements.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [Serializable]
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class PageNumberElement : TextElement, IPageNumberElement
    {
        [DataMember]
        public PageNumberStyle PageNumberStyle { get; set; }

        public PageNumberElement(IElement parent) : base(parent)
        {
            ElementType = ElementType.PageNumber;
        }

        public override IElement Clone()
        {
            // The clone has no parent. Text settings come from InitializeCloneTextElement, and
            // only the style is set here.
            var pageNumberEle = new PageNumberElement(null);

            InitializeCloneTextElement(pageNumberEle);

            pageNumberEle.PageNumberStyle = PageNumberStyle;

            return pageNumberEle;
        }

        public override void UpdateElementProperty(IElement element)
        {
            // The style and base properties are copied only from another PageNumberElement. Any
            // other element type is ignored.
            if (element is PageNumberElement pageElement)
            {
                PageNumberStyle = pageElement.PageNumberStyle;
                base.UpdateElementProperty(pageElement);
            }
        }
    }
}
