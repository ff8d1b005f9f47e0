/*
 * Vertical single-choice text element with a read-only flag, a list of option strings and a
 * display style. Clone and UpdateElementProperty copy the text settings through TextElement, then
 * add the read-only flag and the options.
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
    public class SingleSelectedVertical : TextElement, ISingleSelected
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

        [DataMember]
        public SelectorDisplayStyle DisplayStyle { get; set; }

        public SingleSelectedVertical(IElement parent)
            : base(parent)
        {
            // DisplayStyle is not set here, so it starts at the enum's default value.
            ElementType = ElementType.SingleSelectedVertical;
            Items = new List<string>();
        }

        public IElementValue GetDefaultValue()
        {
            // The default value is an empty text value, whatever Items holds.
            return new TextElementValue(string.Empty);
        }

        public override IElement Clone()
        {
            var model = new SingleSelectedVertical(null);
            InitializeCloneTextElement(model);

            model.IsReadOnly = IsReadOnly;
            // The option list is copied, so the clone has an independent list.
            model.Items = Items.ToList();
            return model;
        }

        public override void UpdateElementProperty(IElement element)
        {
            if (element is SingleSelectedVertical vertical)
            {
                IsReadOnly = vertical.IsReadOnly;
                // The source's list instance is shared rather than copied, so later edits to
                // either list show in both elements.
                Items = vertical.Items;
                base.UpdateElementProperty(vertical);
            }
        }
    }
}
