/*
 * Single-choice text element that holds a list of option strings, a read-only flag and a display
 * style. Clone and UpdateElementProperty copy the text settings through TextElement and then add
 * these three values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [DataContract(IsReference = true, Namespace = ""), Serializable]
    [JsonObject]
    public class SingleSelected : TextElement, ISingleSelected
    {
        [DataMember]
        public bool IsReadOnly { get; set; }

        private List<string> _items;
        [DataMember]
        public List<string> Items
        {
            get => _items; set
            {
                _items = value;
            }
        }

        private SelectorDisplayStyle _displayStyle;
        [DataMember]
        public SelectorDisplayStyle DisplayStyle { get; set; }

        public SingleSelected(IElement parent)
            : base(parent)
        {
            // New selectors show only the selected item and start with an empty option list.
            DisplayStyle = SelectorDisplayStyle.OnlyShowSelectedItem;
            ElementType = ElementType.SingleSelected;
            Items = new List<string>();
        }

        /// <summary>
        /// The default value is an empty text value, whatever Items holds.
        /// </summary>
        public IElementValue GetDefaultValue()
        {
            return new TextElementValue(string.Empty);
        }

        public override IElement Clone()
        {
            var model = new SingleSelected(null);
            InitializeCloneTextElement(model);

            model.IsReadOnly = IsReadOnly;
            // The clone gets its own copy of the option list, so editing one element's options
            // leaves the other's unchanged.
            model.Items = Items.ToList();
            model.DisplayStyle = DisplayStyle;
            return model;
        }

        public override void UpdateElementProperty(IElement element)
        {
            if (element is SingleSelected single)
            {
                IsReadOnly = single.IsReadOnly;
                // Unlike Clone, this shares the source's list instance, so later edits to either
                // list show in both elements.
                Items = single.Items;
                DisplayStyle = single.DisplayStyle;

                base.UpdateElementProperty(single);
            }
        }
    }
}
