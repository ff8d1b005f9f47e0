/*
 * Base for measurements computed from a list of points. The constructor snapshots scale, unit,
 * image size and region from the carotid measure manager. It then watches InnerPoints, so every
 * add, remove or replace that leaves at least two points calls the subclass's
 * CalculateResultValue. That method sets ResultValue, whose setter raises ResultValueChanged only
 * when the value actually changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    /// <summary>
    ///  测量Feature的基类 
    /// </summary>
    public abstract class CarotidMeasureFeature : ICarotidFeature
    {
        private string _annotation;
        private double _resultValue;

        /// <summary>
        /// Captured once at construction, so later changes in the manager are not seen by this
        /// feature.
        /// </summary>
        protected float MeterPerPixel { get; }

        protected IntSize ImageSize { get; }

        /// <summary>
        /// 最为关键的属性，其包含了该绘画对象的所有具体坐标点，正是因为该属性，整个引擎才变得可扩展，而输出的如面积等属性，正是根据点集合来计算的。
        /// </summary>
        public ObservableCollection<MeasureCarotidPoint> InnerPoints { get; set; }

        /// <summary>
        /// 要求所有filter的annotation 统一为该属性 ，该值会替换之前的实现。
        /// </summary>
        public string Annotation
        {
            get => _annotation;
            set
            {
                if (_annotation != value)
                {
                    _annotation = value;
                    OnAnnotationChanged();
                }
            }
        }

        public double ResultValue
        {
            get => _resultValue;
            set
            {
                // Uses exact double comparison, so only a differing value raises the event.
                if (_resultValue != value)
                {
                    _resultValue = value;
                    OnResultValueChanged();
                }
            }
        }

        public string Unit { get; protected set; }

        public event EventHandler AnnotationChanged;
        public event EventHandler ResultValueChanged;

        protected IntRect ImageRegionSize { get; }

        protected CarotidMeasureFeature()
        {
            var carotidMeasureManager = AppManager.Instance.GetManager<ICarotidMeasureManager>();
            MeterPerPixel = carotidMeasureManager.MeterPerPixel;
            Unit = carotidMeasureManager.Unit;
            ImageSize = carotidMeasureManager.ImageSize;
            // When there is no region rect, ImageRegionSize keeps its default value.
            if (carotidMeasureManager.RegionRect != null)
            {
                ImageRegionSize = carotidMeasureManager.RegionRect.Value;
            }

            InnerPoints = new ObservableCollection<MeasureCarotidPoint>();
            // Subscribed before subclass constructors run, so points those constructors add
            // already trigger CalculateResultValue.
            InnerPoints.CollectionChanged += OnInnerPointsCollectionChanged;
        }

        private void OnInnerPointsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (sender is ObservableCollection<MeasureCarotidPoint> points)
            {
                // With zero or one point, the previous ResultValue is kept.
                if (points.Count > 1)
                {
                    CalculateResultValue();
                }
            }
           
        }

        protected virtual void OnAnnotationChanged()
        {
            AnnotationChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnResultValueChanged()
        {
            ResultValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The default does nothing, which leaves ResultValue at zero for subclasses that do not
        /// override it.
        /// </summary>
        protected virtual void CalculateResultValue()
        {

        }

        public virtual void Dispose()
        {
            // Detaches from whichever collection InnerPoints holds at this moment, since its
            // public setter allows replacing it.
            InnerPoints.CollectionChanged-= OnInnerPointsCollectionChanged;
        }
    }
}
