/*
 * Abstract base for drawn shapes with a stroke color and a thickness, which default to black and
 * 1. Derived clones copy these through InitializeCloneShape, and SetShapeProperty copies them from
 * another shape.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.Report.Shared.Models
{
    [DataContract(IsReference = true, Namespace = ""), Serializable]
    [JsonObject]
    public abstract class Shape : InlineElement, IShape
    {
        /// <summary>
        /// 边线的颜色 
        /// </summary>
        [DataMember]
        public RTColor Stroke { get; set; }

        /// <summary>
        /// 粗细
        /// </summary>
        [DataMember]
        public double Thickness { get; set; }

        protected Shape(IElement parent) 
            : base(parent)
        {
            Stroke = RTColor.Black;
            Thickness = 1;
        }

        protected void InitializeCloneShape(IShape shape)
        {
            InitializeCloneElement(shape);

            shape.Stroke = Stroke;
            shape.Thickness = Thickness;
        }

        /// <summary>
        /// Accepts any IShape without a type check, then calls the inline-element update directly,
        /// which bypasses any UpdateElementProperty override in Shape subclasses.
        /// </summary>
        public void SetShapeProperty(IShape shape)
        {
            Stroke = shape.Stroke;
            Thickness = shape.Thickness;

            base.UpdateElementProperty(shape);
        }
    }
}
