/*
 * Declares the manager for 3D carotid measurement and annotation. It holds the measure items, the
 * current measure, annotation and cross-guider items, the image and canvas sizes with a length
 * scale and unit, and pause flags. Features that implement ICarotidFeature are added, removed and
 * queried through it. Collection-changed events report changes to features and to result nodes.
 * Mouse movement enters through MoveActionChanged.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;
using System.Runtime.CompilerServices;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features.ResultNode;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ICarotidMeasureManager : IClientManager
    {
        IReadOnlyList<Carotid3DMeasureItem> CarotidMeasureItems { get; }
        int AnnotationFeaturesCount { get; }

        IntRect? RegionRect { get; }
        /// <summary>
        /// ImageSize is settable while CanvasSize is read-only. ImageSizeChanged carries no data,
        /// so handlers must read the sizes again.
        /// </summary>
        IntSize ImageSize { get; set; }
        IntSize CanvasSize { get; }
        double PhysicalLegth { get; set; }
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
        void AddFeature(ICarotidFeature feature);
        void AddResultNode(ICarotidFeature feature);
        void RemoveFeatureAction(ICarotidFeature feature);
        bool ContainsFeature(ICarotidFeature feature);
        event EventHandler<CollectionChangedArgs<ICarotidFeature>> CarotidFeatureCollectionChanged;
        event EventHandler<CollectionChangedArgs<CarotidBaseNode>> CarotidFeatureNodeCollectionChanged;
        event EventHandler ImageSizeChanged;
    }
}
