/*
 * Declares the contract for carotid measurement and annotation on an image. It holds the image
 * size, canvas size and scale settings, along with the current measure, annotation and
 * cross-guider items. It also adds, checks and removes ICarotidFeature instances. Changes to the
 * feature and result-node collections are announced through the two collection events.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features.ResultNode;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// represents the carotid measure manager interface
    /// </summary>
    public interface ICarotidMeasureManager : IClientManager
    {
        event EventHandler<CollectionChangedArgs<ICarotidFeature>> CarotidFeatureCollectionChanged;
        event EventHandler<CollectionChangedArgs<CarotidBaseNode>> CarotidFeatureNodeCollectionChanged;
        event EventHandler ImageSizeChanged;
        IReadOnlyList<Carotid3DMeasureItem> CarotidMeasureItems { get; }
        int AnnotationFeaturesCount { get; }
        /// <summary>
        /// Nullable, so callers must handle the case where no region rectangle is set.
        /// </summary>
        IntRect? RegionRect { get; }
        /// <summary>
        /// ImageSize is settable while CanvasSize is read-only; ImageSizeChanged lets listeners
        /// react to the image size.
        /// </summary>
        IntSize ImageSize { get; set; }
        IntSize CanvasSize { get; }
        double PhysicalLegth { get; set; }
        /// <summary>
        /// Together with PhysicalLegth and Unit, this holds the scale that relates pixels to
        /// physical lengths.
        /// </summary>
        float MeterPerPixel { get; set; }
        string Unit { get; set; }
        bool IsMeasurePause { get; set; }
        bool IsAnnotationPause { get; set; }
        Carotid3DMeasureItem CurrentMeasureItem { get; set; }
        Carotid3DAnnotationItem CurrentAnnotationItem { get; set; }
        CrossGuiderFeature CurrentCrossGuiderItem { get; }
        void MoveActionChanged(MouseActionArgs args);
        void RemoveLastFeatureAction();
        void RemoveAllFeaturesAction();
         /// <summary>
         /// AddFeature and AddResultNode both take an ICarotidFeature, and ContainsFeature lets
         /// callers check membership before calling RemoveFeatureAction.
         /// </summary>
         void AddFeature(ICarotidFeature feature);
        void AddResultNode(ICarotidFeature feature);
        void RemoveFeatureAction(ICarotidFeature feature);
        bool ContainsFeature(ICarotidFeature feature);
    }
}
