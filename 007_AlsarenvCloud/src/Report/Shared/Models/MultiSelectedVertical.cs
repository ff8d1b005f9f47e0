/*
 * The vertical variant of the multi-select text element. It holds option strings, a read-only flag
 * and a display style. Clone gives the copy its own Items list, while UpdateElementProperty shares
 * the source's list. The constructor does not set DisplayStyle, so a new instance keeps the enum's
 * default value until it is assigned.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [Serializable]
    [JsonObject]
    [DataContract(IsReference = true, Namespace = "")]
    public class MultiSelectedVertical : TextElement, IMultiSelected
    {
        private List<string> _items;

        /// <summary>
        /// Read only user cannot do any modification in author.
        /// </summary>
        [DataMember]
        public bool IsReadOnly { get; set; }

        [DataMember]
        public List<string> Items
        {
            get => _items;
            set
            {
                _items = value;
            }
        }

        [DataMember]
        public SelectorDisplayStyle DisplayStyle { get; set; }

        /// <summary>
        /// Unlike MultiSelected, no display style is chosen here.
        /// </summary>
        public MultiSelectedVertical(IElement parent) : base(parent)
        {
            ElementType = ElementType.MultiSelectedVertical;
            Items = new List<string>();
        }

        /// <summary>
        /// The default value is an empty selection: a string-list value built from an empty list of
        /// text values.
        /// </summary>
        public IElementValue GetDefaultValue()
        {
            return new StringListElementValue(new List<TextElementValue>());
        }

        public override IElement Clone()
        {
            // The copy starts without a parent. InitializeCloneTextElement then copies the shared
            // text-element settings onto it.
            var el = new MultiSelectedVertical(null);
            InitializeCloneTextElement(el);

            el.IsReadOnly = IsReadOnly;

            // Clone copies the list and DisplayStyle.
            el.Items = Items.ToList();
            el.DisplayStyle = DisplayStyle;

            return el;
        }

        public override void UpdateElementProperty(IElement element)
        {
            // The match is on MultiSelectedVertical only. A MultiSelected passed in leaves this
            // element unchanged.
            if (element is MultiSelectedVertical multiSelected)
            {
                IsReadOnly = multiSelected.IsReadOnly;
                // The Items list is shared with the source.
                Items = multiSelected.Items;
                DisplayStyle = multiSelected.DisplayStyle;
                base.UpdateElementProperty(multiSelected);
            }
        }
    }
}
