/*
 * Models a line shape in a report, adding a width and a border style to the shape base and copying
 * both in Clone and UpdateElementProperty.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    /// <summary>
    /// 線條型元素
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true, Namespace = "")]
    [JsonObject]
    public class Line : Shape, ILine
    {
        /// <summary>
        /// 元素寬度
        /// </summary>
        [DataMember]
        public double Width { get; set; }

        /// <summary>
        /// 邊框樣式
        /// </summary>
        [DataMember]
        public RTBorderStyle BorderStyle { get; set; }

        public Line(IElement parent) : base(parent)
        {
            this.ElementType = ElementType.Line;
            // New lines default to a solid border, while Width stays 0 until it is set.
            this.BorderStyle = RTBorderStyle.Solid;
        }

        public override IElement Clone()
        {
            // The clone has no parent and receives the shape settings from InitializeCloneShape
            // before width and border style are copied.
            var result = new Line(null);
            this.InitializeCloneShape(result);
            result.Width = this.Width;
            result.BorderStyle = this.BorderStyle;

            return result;
        }

        public override void UpdateElementProperty(IElement element)
        {
            // A non-Line argument changes nothing. Shape properties are copied through
            // SetShapeProperty, not base.UpdateElementProperty.
            var line = element as Line;
            if (line != null)
            {
                this.Width = line.Width;
                this.BorderStyle = line.BorderStyle;
                this.SetShapeProperty(line);
            }
        }
    }
}
