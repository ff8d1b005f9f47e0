/*
 * A text element for picking several entries from a fixed list of option strings, with a read-only
 * flag and a display style. Clone gives the copy its own Items list. UpdateElementProperty takes
 * over the source's list reference, so later edits to either list are seen by both.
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
    public class MultiSelected : TextElement, IMultiSelected
    {
        private SelectorDisplayStyle _displayStyle;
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

        public MultiSelected(IElement parent) : base(parent)
        {
            // New instances default to showing only the selected items. This differs from
            // MultiSelectedVertical, which leaves the enum at its default value.
            DisplayStyle = SelectorDisplayStyle.OnlyShowSelectedItem;
            ElementType = ElementType.MultiSelected;
            Items = new List<string>();
        }

        /// <summary>
        /// Starts with an empty selection, represented as an empty list of text values.
        /// </summary>
        public IElementValue GetDefaultValue()
        {
            return new StringListElementValue(new List<TextElementValue>());
        }

        public override IElement Clone()
        {
            // The clone has no parent. The caller attaches it where needed.
            var el = new MultiSelected(null);
            InitializeCloneTextElement(el);

            el.IsReadOnly = IsReadOnly;

            el.Items = Items.ToList();
            el.DisplayStyle = DisplayStyle;

            return el;
        }

        public override void UpdateElementProperty(IElement element)
        {
            // An element of any other type is ignored, and no base properties are copied from it
            // either.
            if (element is MultiSelected multiSelected)
            {
                IsReadOnly = multiSelected.IsReadOnly;
                Items = multiSelected.Items;
                DisplayStyle = multiSelected.DisplayStyle;
                base.UpdateElementProperty(multiSelected);
            }
        }
    }
}
