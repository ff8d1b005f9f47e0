/*
 * Abstract base for text-based elements that holds font, colors, text length and width, and
 * wrapping. Derived clones call InitializeCloneTextElement to copy the shared element state and
 * these values. UpdateElementProperty copies them from another TextElement before running the
 * inline-element update. Assigning a new font color or font style list raises OnFontColorChanged
 * or OnFontStylesChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [DataContract(IsReference = true, Namespace = ""), Serializable]
    [JsonObject]
    public abstract class TextElement : InlineElement, ITextElement
    {
        protected TextElement(IElement parent)
            : base(parent)
        {
            // New text elements start with a length of 5, a font size of 10.5, black text on white
            // and vertical centering.
            LineLength = 5;
            FontSize = 10.5;
            FontName = "宋体";
            FontStyles = new List<RTFontStyle>();
            // The color is written to the field directly, so the setter's comparison and event are
            // skipped while constructing.
            _fontColor = RTColor.Black;
            Background = RTColor.White;
            VerticalAlignment = VerticalLayout.Center;
        }


        [DataMember]
        public string FontName { get; set; }

        /// <summary>
        /// 字体大小
        /// </summary>
        [DataMember]
        public double FontSize { get; set; }

        private List<RTFontStyle> _fontStyles;
        /// <summary>
        /// 字体样式
        /// </summary>
        [DataMember]
        public List<RTFontStyle> FontStyles
        {
            get => _fontStyles;
            set
            {
                // The comparison is by reference: assigning a different list raises the event, but
                // adding to or removing from the current list does not. The list itself is passed
                // as sender.
                if (_fontStyles != value)
                {
                    _fontStyles = value;
                    OnFontStylesChanged?.Invoke(_fontStyles, EventArgs.Empty);
                }
            }
        }

        private RTColor _fontColor;
        /// <summary>
        /// 字体颜色
        /// </summary>
        [DataMember]
        public RTColor FontColor
        {
            get => _fontColor;
            set
            {
                // Assigning an equal color raises nothing; a changed color is passed as the
                // sender.
                if (!_fontColor.Equals(value))
                {
                    _fontColor = value;
                    OnFontColorChanged?.Invoke(_fontColor, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        [DataMember]
        public RTColor Background { get; set; }

        /// <summary>
        /// 文本长度
        /// </summary>
        [DataMember]
        public int LineLength { get; set; }

        /// <summary>
        /// 文本宽度
        /// </summary>
        [DataMember]
        public double LineWidth { get; set; }

        /// <summary>
        /// 是否文本换行
        /// </summary>
        [DataMember]
        public bool TextWrap { get; set; }

        protected void InitializeCloneTextElement(ITextElement element)
        {
            InitializeCloneElement(element);

            element.FontName = FontName;
            element.FontSize = FontSize;
            // The clone gets its own style list; because it is a new instance, it raises the
            // clone's OnFontStylesChanged if anything has subscribed.
            element.FontStyles = FontStyles.ToList();
            element.FontColor = FontColor;
            element.Background = Background;

            element.LineLength = LineLength;
            element.LineWidth = LineWidth;
            element.TextWrap = TextWrap;
        }
        public override void UpdateElementProperty(IElement element)
        {
            if (element is TextElement textControlElement)
            {
                FontName = textControlElement.FontName;
                FontSize = textControlElement.FontSize;

                // The source's style list is shared, not copied. If it is the same instance
                // already held, no event is raised.
                FontStyles = textControlElement.FontStyles;
                FontColor = textControlElement.FontColor;
                Background = textControlElement.Background;

                LineLength = textControlElement.LineLength;
                LineWidth = textControlElement.LineWidth;
                TextWrap = textControlElement.TextWrap;

                // The inline-element base is updated last, after the text values.
                base.UpdateElementProperty(textControlElement);
            }
        }

        /// <summary>
        /// Both events pass the new value, not the element, as sender.
        /// </summary>
        public event EventHandler OnFontColorChanged;
        public event EventHandler OnFontStylesChanged;
    }
}
