/*
 * Models a report text box that accepts input, adding a read-only flag to the text element and
 * supplying an empty string as its default value.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    /// <summary>
    /// 輸入文字框
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true, Namespace = "")]
    [JsonObject]
    public class InputText : TextElement, IInputText
    {
        /// <summary>
        /// 是否為唯讀
        /// </summary>
        [DataMember]
        public bool IsReadOnly { get; set; }

        public InputText(IElement parent) : base(parent)
        {
            this.ElementType = ElementType.InputText;
        }

        public IElementValue GetDefaultValue()
        {
            return new TextElementValue(string.Empty);
        }

        public override IElement Clone()
        {
            // The copy has no parent; InitializeCloneTextElement carries over the text element
            // settings, and then the read-only flag is copied.
            var result = new InputText(null);
            this.InitializeCloneTextElement(result);
            result.IsReadOnly = this.IsReadOnly;

            return result;
        }

        public override void UpdateElementProperty(IElement element)
        {
            // Only another InputText updates this one; any other element type leaves it unchanged,
            // base properties included.
            var input = element as InputText;
            if (input != null)
            {
                this.IsReadOnly = input.IsReadOnly;
                base.UpdateElementProperty(input);
            }
        }
    }
}
