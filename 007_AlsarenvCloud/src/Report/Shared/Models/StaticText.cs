/*
 * Text element that shows fixed text. Setting Text keeps LineLength equal to the text's character
 * count and raises OnTextChanged only on a real change. UpdateElementProperty clears IgnoreUndo
 * while it copies values from another StaticText and sets it again afterwards.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [DataContract(IsReference = true, Namespace = ""), Serializable]
    [JsonObject]
    public class StaticText : TextElement, IStaticText
    {
        public event EventHandler OnTextChanged;

        [JsonIgnore]
        public bool IgnoreUndo { get; set; }

        private string _text;
        /// <summary>
        /// 固定文本
        /// </summary>
        [DataMember]
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    // 更新文本长度
                    LineLength = string.IsNullOrEmpty(_text) ? 0 : _text.Length;
                    OnTextChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public StaticText(IElement parent)
            : base(parent)
        {
            // IgnoreUndo stays true except during UpdateElementProperty and is left out of JSON.
            IgnoreUndo = true;

            ElementType = ElementType.StaticText;
            // The default text comes from the translation lookup, and LineLength changes from the
            // base default of 5 to that text's length, unless the lookup returns null.
            Text = TranslateHelper.Translate("DefaultStaticTextValue");
        }

        public override IElement Clone()
        {
            var model = new StaticText(null);
            InitializeCloneTextElement(model);

            // The LineLength copied just above is recomputed here only if Text differs from the
            // translated default set by the constructor; if the text is equal, the copied length
            // stays.
            model.Text = Text;

            return model;
        }

        public override void UpdateElementProperty(IElement element)
        {
            if (element is StaticText text)
            {
                IgnoreUndo = false;
                Text = text.Text;
                // The base copies the source's LineLength after Text is set, so the length
                // computed by the Text setter is replaced by the source's value.
                base.UpdateElementProperty(text);
                IgnoreUndo = true;
            }
        }
    }
}
