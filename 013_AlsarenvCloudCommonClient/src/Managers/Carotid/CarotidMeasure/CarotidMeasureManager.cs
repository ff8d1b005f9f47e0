/*
 * Keeps the carotid measurement state for one view: a notifying list of drawn features, a matching
 * list of result nodes built from it, the eight measure tools, and the rectangle where the image
 * sits on a fixed 900 by 600 canvas. Mouse events arrive through MoveActionChanged and go in turn
 * to the cross guider, the current measure item and the current annotation item. When an item
 * finishes, its feature is added to the feature list. Every change to that list raises
 * CarotidFeatureCollectionChanged and then adds or removes the matching result nodes, which raises
 * CarotidFeatureNodeCollectionChanged. Setting ImageSize recomputes RegionRect before
 * ImageSizeChanged fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features.ResultNode;

namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure
{
    /// <summary>
    /// 管理颈动脉测量
    /// </summary>
    public class CarotidMeasureManager : ICarotidMeasureManager
    {
        private IntSize _imageSize;

        /// <summary>
        /// Null until ImageSize is first set. After that it holds the image's placement on the
        /// canvas in canvas pixels, as computed by GetRegionRect.
        /// </summary>
        private IntRect? _regionRect;

        /// <summary>
        /// Filled once by Initialize in the constructor; the same instances are exposed through
        /// CarotidMeasureItems.
        /// </summary>
        private List<Carotid3DMeasureItem> _3DMeasureItems;       

        public IntRect? RegionRect
        {
            get
            {
                return _regionRect;
            }
        }

        public event EventHandler<CollectionChangedArgs<ICarotidFeature>> CarotidFeatureCollectionChanged;

        public event EventHandler<CollectionChangedArgs<CarotidBaseNode>> CarotidFeatureNodeCollectionChanged;

        public event EventHandler ImageSizeChanged;

        public IReadOnlyList<Carotid3DMeasureItem> CarotidMeasureItems => _3DMeasureItems;
        public int AnnotationFeaturesCount
        {
            get
            {
                // Counts only annotation features; measure features in the same list are not
                // included.
                return _features.Where(f => f is CarotidAnnotationFeature).ToList().Count;
            }
        }
        public IntSize ImageSize
        {
            get
            {
                return _imageSize;
            }

            set
            {
                _imageSize = value;

                // The rectangle is recomputed before the event is raised, so ImageSizeChanged
                // handlers read the RegionRect for the new size.
                GetRegionRect();
                ImageSizeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public double PhysicalLegth { get; set; }

        public float MeterPerPixel { get; set; }

        public string Unit { get; set; }

        /// <summary>
        /// Each change to this list goes through OnCarotidFeatureCollectionChanged, which keeps
        /// _resultNodes in step with it.
        /// </summary>
        private readonly NotificationList<ICarotidFeature> _features;

        /// <summary>
        /// Holds the nodes built for features of the supported types; changes to it go through
        /// OnFeatureNodeCollectionChanged.
        /// </summary>
        private readonly NotificationList<CarotidBaseNode> _resultNodes;

        public bool IsMeasurePause { get; set; }
        public bool IsAnnotationPause { get; set; }

        private Carotid3DMeasureItem _currentMeasureItem;

        public Carotid3DMeasureItem CurrentMeasureItem
        {
            get
            {
                return _currentMeasureItem;
            }
            set
            {
                if (_currentMeasureItem != value)
                {
                    _currentMeasureItem = value;
                }
            }
        }

        private Carotid3DAnnotationItem _currentAnnotationItem;

        public Carotid3DAnnotationItem CurrentAnnotationItem
        {
            get
            {
                return _currentAnnotationItem;
            }
            set
            {
                if (_currentAnnotationItem != value)
                {
                    _currentAnnotationItem = value;
                }
            }
        }

        /// <summary>
        /// Created once in the constructor and never replaced; MoveCrossGuider only updates its
        /// mouse location.
        /// </summary>
        public CrossGuiderFeature CurrentCrossGuiderItem { get; }


        public IntSize CanvasSize
        {
            get
            {
                // Returns a new value on every read, always 900 by 600; GetRegionRect fits the
                // image into this size.
                return new IntSize()
                {
                    Width = 900,
                    Height = 600
                };
            }
        }
        
        public CarotidMeasureManager()
        {
            // Both lists are created before Initialize and before any event can arrive, because
            // their callbacks are what drive the result nodes.
            _features = new NotificationList<ICarotidFeature>(OnCarotidFeatureCollectionChanged);
            _resultNodes = new NotificationList<CarotidBaseNode>(OnFeatureNodeCollectionChanged);
            CurrentCrossGuiderItem = new CrossGuiderFeature();
            Initialize();
        }
  
        /// <summary>
        /// 使用活动的测量实体处理移动事件
        /// </summary>
        /// <param name="args"></param>
        public void MoveActionChanged(MouseActionArgs args)
        {
            // The guider follows every event, even while measuring and annotating are paused.
            // Measure runs before annotation, so a single event can feed both tools.
            MoveCrossGuider(args);

            MoveMeasureItem(args);

            MoveAnnotationItem(args);
        }
        private void MoveCrossGuider(MouseActionArgs args)
        {
            if (CurrentCrossGuiderItem != null)
            {
                CurrentCrossGuiderItem.MouseLocation = args.MeasureCarotidPoint;
            }
        }

        private void MoveAnnotationItem(MouseActionArgs args)
        {
            // Returns unless annotation is active and the item reports a finished feature for this
            // event.
            if (IsAnnotationPause || CurrentAnnotationItem == null || !CurrentAnnotationItem.Execute(args))
            {
                return;
            }
            _features.Add(CurrentAnnotationItem.Feature);
            // After any successful annotation the current tool becomes a fresh
            // InputAnnotationItem, whatever kind of item was in use before.
            CurrentAnnotationItem = new InputAnnotationItem();
        }

        private void MoveMeasureItem(MouseActionArgs args)
        {
            if (IsMeasurePause || CurrentMeasureItem == null)
            {
                return;
            }
            // A press while the item is waiting starts a new drawing, so what is left of the
            // previous one is handled first.
            if (args.MouseActionEnum == MouseActionEnum.MouseDown && CurrentMeasureItem.DrawingStatus == MeasureDrawingStatus.Waiting)
            {
                var feature = _features.LastOrDefault();
                // If this same item drew an area that is still last in the list, that area is
                // removed, so the new press replaces it instead of adding a second area.
                if (feature is AreaFeature && CurrentMeasureItem.Feature == feature)
                {
                    RemoveLastFeatureAction();
                }
                else if (CurrentMeasureItem.Feature?.GetType() == typeof(StenosisFeature) && !(feature is StenosisFeature))
                {
                    // If the item holds a stenosis feature but the last feature in the list is not
                    // a stenosis feature, the item's feature is dropped so the next line starts a
                    // new stenosis.
                    CurrentMeasureItem.Feature = null;
                }
            }
            if (CurrentMeasureItem.Execute(args))
            {
                // The label is the count of measure features after the add, so two earlier
                // measures make this one "3". It is set after Add, which means collection-changed
                // handlers see the feature before it has its label.
                _features.Add(CurrentMeasureItem.Feature);
                ((CarotidMeasureFeature)CurrentMeasureItem?.Feature).Annotation = _features.Where(f => f is CarotidMeasureFeature).ToList().Count.ToString();
            }
        }

        /// <summary>
        /// 移除最后添加的测量实体特征
        /// </summary>
        public void RemoveLastFeatureAction()
        {
            // On an empty list nothing is removed.
            var lastFeature = _features.LastOrDefault();            
            if (lastFeature != null)
            {
                _features.Remove(lastFeature);
            }
        }

        /// <summary>
        /// 移除所有的测量实体特征
        /// </summary>
        public void RemoveAllFeaturesAction()
        {
            _features.Clear();
        }

        /// <summary>
        /// 添加测量实体特征
        /// </summary>
        /// <param name="feature"></param>
        public void AddFeature(ICarotidFeature feature)
        {
            // Counts measure features before the add, so two existing ones give "3", the same
            // label MoveMeasureItem would assign.
            if (feature is CarotidMeasureFeature measureFeature)
            {
                measureFeature.Annotation = (_features.Count(f => f is CarotidMeasureFeature) + 1).ToString();
            }
            _features.Add(feature);
        }
        
        public void AddResultNode(ICarotidFeature feature)
        {
            // Only auto measure features get a node here; features of any other kind are ignored.
            if (feature is AutoMeasureFeature autoMeasureFeature)
            {
                _resultNodes.Add(new CarotidIMTNode(autoMeasureFeature));
            }
        }

        /// <summary>
        /// （通用方法）移除测量实体特征
        /// </summary>
        public void RemoveFeatureAction(ICarotidFeature feature)
        {
            if (_features.Contains(feature))
            {
                _features.Remove(feature);
            }
        }

        public bool ContainsFeature(ICarotidFeature feature)
        {
            return _features.Contains(feature);
        }

        protected virtual void OnFeatureNodeCollectionChanged(object sender, CollectionChangedArgs<CarotidBaseNode> e)
        {
            CarotidFeatureNodeCollectionChanged?.Invoke(this, e);
        }

        protected virtual void OnCarotidFeatureCollectionChanged(object sender, CollectionChangedArgs<ICarotidFeature> e)
        {
            // Listeners on the manager hear of the feature change before the result nodes are
            // updated.
            CarotidFeatureCollectionChanged?.Invoke(this, e);
            if (e.RemovedItems != null)
            {
                foreach (var measureFeature in e.RemovedItems)
                {
                    // For each removed feature, the first node whose MeasureFeature is that
                    // feature is removed.
                    var carotidResultNode = _resultNodes.FirstOrDefault(r => r.MeasureFeature == measureFeature);
                    _resultNodes.Remove(carotidResultNode);
                }
            }
            if (e.AddedItems != null)
            {
                foreach (var measureFeature in e.AddedItems)
                {
                    // Each added feature of a supported type gets one node. Straight lines and
                    // areas each have their own node type, while auto range and stenosis features
                    // both use CarotidIMTNode. Features of other types get no node.
                    if (measureFeature is StraightLineFeature straightLine)
                    {
                        _resultNodes.Add(new CarotidStraightNode(straightLine));
                    }
                    else if (measureFeature is AreaFeature area)
                    {
                        _resultNodes.Add(new CarotidAreaNode(area));
                    }
                    else if (measureFeature is AutoRangeFeature autoRange)
                    {
                        _resultNodes.Add(new CarotidIMTNode(autoRange));
                    }
                    else if (measureFeature is StenosisFeature stenosisFeature)
                    {
                        _resultNodes.Add(new CarotidIMTNode(stenosisFeature));
                    }
                }
            }
        }

        private void Initialize()
        {
            // The order here is the order in which CarotidMeasureItems exposes the tools.
            _3DMeasureItems = new List<Carotid3DMeasureItem>()
            {
                new StraightLineMeasureItem(),
                new AreaMeasureItem(),
                new StenosisMeasureItem(),
                new AntMeasureItem(),
                new PostMeasureItem(),
                new AntAndPostMeasureItem(),
                new PlaqueDetectionMeasureItem(),
                new IntimaDetectionMeasureItem()
            };
        }

        /// <summary>
        /// Uses integer math throughout. An image that fits is centred without scaling; otherwise
        /// it is scaled to the full canvas width and centred vertically, or, when that scaled
        /// height is too tall, scaled to the full height and centred horizontally.
        /// </summary>
        private void GetRegionRect()
        {
            int imageHeight = ImageSize.Height, imageWidth = ImageSize.Width;
            int pictureWidth = CanvasSize.Width, pictureHeight = CanvasSize.Height;

            if (imageHeight <= pictureHeight && imageWidth <= pictureWidth)
            {
                // For example, a 400 by 300 image gives top 300-150 = 150 and left 450-200 = 250,
                // so the rect is (250, 150, 400, 300).
                int top = pictureHeight / 2 - imageHeight / 2;
                int left = pictureWidth / 2 - imageWidth / 2;
                _regionRect = new IntRect(left, top, imageWidth, imageHeight);
                return;
            }

            // Height after scaling to the canvas width. For example, 1800 by 900 gives
            // 900*900/1800 = 450, which fits, so the else branch gives top 300-225 = 75 and rect
            // (0, 75, 900, 450).
            int resizeHeight = (imageHeight * pictureWidth / imageWidth);
            if (pictureHeight < resizeHeight)
            {
                resizeHeight = pictureHeight;
                // For example, 1000 by 1200 gives a width-scaled height of 1080, which is over
                // 600. So the height becomes 600, the width 1000*600/1200 = 500, left 450-250 =
                // 200, and the rect is (200, 0, 500, 600).
                var resizeWidth = (imageWidth * pictureHeight / imageHeight);

                if (imageHeight < pictureHeight)
                {
                    resizeHeight = imageHeight;
                    resizeWidth = imageWidth;
                }

                var rectTop = 0;
                var rectLeft = pictureWidth / 2 - resizeWidth / 2;
                _regionRect = new IntRect(rectLeft, rectTop, resizeWidth, resizeHeight);
            }
            else
            {
                var rectTop = pictureHeight / 2 - resizeHeight / 2;
                var rectLeft = 0;
                _regionRect = new IntRect(rectLeft, rectTop, pictureWidth, resizeHeight);
            }
        }

        #region IDisposable Support
        public void Dispose()
        {
            
        }
        #endregion
    }
}
