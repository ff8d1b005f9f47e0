/*
 * Base for annotations placed at a single point: InnerPoints starts with that point, and
 * subclasses set AnnotationRect relative to it, sized by the control constants.
 */
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    /// <summary>
    /// 注释的Feature,其实每一个能承载自身的对象，如测量线等都可以称作Feature,这样一来，给用户添加标注提供了便利。
    /// </summary>
    public abstract class CarotidAnnotationFeature : ICarotidFeature
    {
        /// <summary>
        /// Size of the annotation box in point coordinates, read by subclasses when they build
        /// AnnotationRect.
        /// </summary>
        protected const int ControlWidth = 30;
        protected const int ControlHeight = 20;

        public DRect AnnotationRect { get; protected set; }

        /// <summary>
        /// 最为关键的属性，其包含了该绘画对象的所有具体坐标点，正是因为该属性，整个引擎才变得可扩展，而输出的如面积等属性，正是根据点集合来计算的。
        /// </summary>
        public ObservableCollection<MeasureCarotidPoint> InnerPoints { get; set; }

       
        public string Text { get; set; }

        /// <inheritdoc />
        protected CarotidAnnotationFeature(MeasureCarotidPoint currentPoint)
        {
            // Unlike measure features, no change handler is attached here, so edits to these
            // points trigger no computation.
            InnerPoints = new ObservableCollection<MeasureCarotidPoint>{currentPoint};
        }

        /// <inheritdoc />
        public virtual void Dispose()
        {

        }

      
    }
}
