/*
 * Coordinates carotid measurement and annotation on a fixed 900x600 canvas. Each mouse event goes
 * to the cross guider, then the current measure tool, then the current annotation tool. When a
 * tool reports a started or finished feature, it goes into a notifying feature list. Every change
 * to that list is re-raised as an event and creates or drops matching result nodes in a second
 * notifying list. Setting ImageSize recomputes where the image sits on the canvas before
 * ImageSizeChanged fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Features.ResultNode;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Util;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure
{
  public class CarotidMeasureManager : ICarotidMeasureManager
  {
    private IntSize _imageSize;
    /// <summary>
    /// Null until ImageSize is first set, since only GetRegionRect assigns it.
    /// </summary>
    private IntRect? _regionRect;

    #region 核心属性
    /// <summary>
    /// 下探线绘制区域
    /// </summary>
    public IntRect? RegionRect => _regionRect;

    /// <summary>
    /// 下探线绘制区域变更
    /// </summary>
    public event EventHandler<CollectionChangedArgs<ICarotidFeature>> CarotidFeatureCollectionChanged;

    /// <summary>
    /// 测量工具绘制区域
    /// </summary>
    public event EventHandler<CollectionChangedArgs<CarotidBaseNode>> CarotidFeatureNodeCollectionChanged;

    /// <summary>
    /// 图片尺寸变更
    /// </summary>
    public event EventHandler ImageSizeChanged;

    /// <summary>
    /// 测量图元
    /// </summary>
    
    private List<Carotid3DMeasureItem> _3DMeasureItems;
    /// <summary>
    /// Filled once by Initialize in the constructor with eight tool instances in a fixed order.
    /// </summary>
    public IReadOnlyList<Carotid3DMeasureItem> CarotidMeasureItems => _3DMeasureItems;

    private Carotid3DMeasureItem _currentMeasureItem;

    private Carotid3DAnnotationItem _currentAnnotationItem;

    /// <summary>
    /// Each add or remove calls OnCarotidFeatureCollectionChanged, which keeps _resultNodes in step
    /// with this list.
    /// </summary>
    private readonly NotificationList<ICarotidFeature> _features;

    /// <summary>
    /// Result nodes derived from features; changes are re-raised as
    /// CarotidFeatureNodeCollectionChanged.
    /// </summary>
    private readonly NotificationList<CarotidBaseNode> _resultNodes;

    /// <summary>
    /// 标注个数
    /// </summary>
    public int AnnotationFeaturesCount => _features.Where(f => f is CarotidAnnotationFeature).ToList().Count;
    #endregion

    #region 核心属性
    /// <summary>
    /// 图片尺寸：宽，高
    /// 如果像素尺寸发生更改，则在这边触发
    /// </summary>
    public IntSize ImageSize
    {
      get => _imageSize;
      set
      {
        // Stored first because GetRegionRect reads ImageSize. The event fires last, so listeners
        // already see the new RegionRect.
        _imageSize = value;

        GetRegionRect();
        ImageSizeChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// 尺寸长度
    /// </summary>
    public double PhysicalLegth { get; set; }

    ///  <summary>
    /// 图像真实物理单位(米、毫米、厘米等)/图像数据像素
    ///  </summary>
    public float MeterPerPixel { get; set; }

    /// <summary>
    /// 真实测量数据单位
    /// </summary>
    public string Unit { get; set; }

    /// <summary>
    /// 暂停所有绘测量图形命令
    /// </summary>
    public bool IsMeasurePause { get; set; }

    /// <summary>
    /// 暂停所有绘制标注命令
    /// </summary>
    public bool IsAnnotationPause { get; set; }

    /// <summary>
    /// 当前测量绘制状态，历史数据可能出现Running状态未完成数据
    /// </summary>
    public Carotid3DMeasureItem CurrentMeasureItem
    {
      get => _currentMeasureItem;
      set
      {
        // Assigning the same instance does nothing; no event is raised either way.
        if (_currentMeasureItem == value)
        {
          return;
        }
        _currentMeasureItem = value;
      }
    }
    
    /// <summary>
    /// 当前标注绘制状态，历史数据可能出现Running状态未完成数据
    /// </summary>
    public Carotid3DAnnotationItem CurrentAnnotationItem
    {
      get => _currentAnnotationItem;
      set
      {
        if (_currentAnnotationItem == value)
        {
          return;
        }
        _currentAnnotationItem = value;
      }
    }
    
    /// <summary>
    /// 当前下探线状态，历史数据可能出现Running状态未完成数据
    /// </summary>
    public CrossGuiderFeature CurrentCrossGuiderItem { get; }

    /// <summary>
    /// 画布尺寸，真实尺寸
    /// </summary>
    public IntSize CanvasSize => new IntSize { Width = 900, Height = 600 };
    #endregion

    #region 构造函数
    public CarotidMeasureManager()
    {
      // Both lists are bound to their handlers before any feature can be added.
      _features = new NotificationList<ICarotidFeature>(OnCarotidFeatureCollectionChanged);
      _resultNodes = new NotificationList<CarotidBaseNode>(OnFeatureNodeCollectionChanged);
      CurrentCrossGuiderItem = new CrossGuiderFeature();
      Initialize();
    }

    #endregion
    #region 响应绘制区域点击操作
    /// <summary>
    /// 响应综合正在绘制的下探线、标注、测量等
    /// </summary>
    public void MoveActionChanged(MouseActionArgs args)
    {
      // Measure and annotation tools both receive the same event, so one press can add a feature
      // from each.
      MoveCrossGuider(args);
      MoveMeasureItem(args);
      MoveAnnotationItem(args);
    }

    private void MoveCrossGuider(MouseActionArgs args)
    {
      if (CurrentCrossGuiderItem != null)
      {
        // Unlike the tools, the guider ignores the pause flags and tracks every event.
        CurrentCrossGuiderItem.MouseLocation = args.MeasureCarotidPoint;
      }
    }

    private void MoveAnnotationItem(MouseActionArgs args)
    {
      if (IsAnnotationPause)
      {
        return;
      }

      if (CurrentAnnotationItem == null)
      {
        return;
      }

      // True means the annotation is complete. It is stored, and the current tool is always
      // replaced by a fresh InputAnnotationItem, whatever kind it was before.
      if (CurrentAnnotationItem.Execute(args))
      {
        _features.Add(CurrentAnnotationItem.Feature);
        CurrentAnnotationItem = new InputAnnotationItem();
      }
    }
    private void MoveMeasureItem(MouseActionArgs args)
    {
      if (IsMeasurePause)
      {
        return;
      }

      if (CurrentMeasureItem == null)
      {
        return;
      }

      if (args.MouseActionEnum == MouseActionEnum.MouseDown)
      {
        // Runs before the tool's own Execute resets it. If the newest stored feature is the area
        // this tool drew, that area is removed, so a new press replaces it. A stenosis feature the
        // tool still holds is dropped when the newest stored feature is not a stenosis.
        if (CurrentMeasureItem.DrawingStatus == MeasureDrawingStatus.Finished)
        {
          var lastFeature = _features.LastOrDefault();
          if (lastFeature is AreaFeature && CurrentMeasureItem.Feature == lastFeature)
          {
            RemoveLastFeatureAction();
          }
          else if (CurrentMeasureItem.Feature?.GetType() == typeof(StenosisFeature) && !(lastFeature is StenosisFeature))
          {
            CurrentMeasureItem.Feature = null;
          }
        }
      }

      // True means the tool just started a feature. It is added at once, then numbered by the
      // count of measure features including itself: with two already stored, it gets "3". The cast
      // requires the feature to derive from CarotidMeasureFeature.
      if (CurrentMeasureItem.Execute(args))
      {
        _features.Add(CurrentMeasureItem.Feature);
        ((CarotidMeasureFeature)CurrentMeasureItem?.Feature).Annotation = _features.Where(f => f is CarotidMeasureFeature).ToList().Count.ToString();
      }
    }

    #endregion

    #region 核心方法
    /// <summary>
    /// 可撤销操作系列，撤销最后一个测量、标注
    /// </summary>
    public void RemoveLastFeatureAction()
    {
      // Does nothing when the list is empty.
      var lastFeature = _features.LastOrDefault();
      if (lastFeature != null)
      {
        _features.Remove(lastFeature);
      }
    }
    /// <summary>
    /// 删除所有测量与标注操作
    /// </summary>
    public void RemoveAllFeaturesAction()
    {
      _features.Clear();
    }
    /// <summary>
    /// 添加特征（取消测量*号标记；在测量表格中添加参与计算特征；）
    /// </summary>
    public void AddFeature(ICarotidFeature feature)
    {
      // Numbered as count plus one before adding, matching the numbering in MoveMeasureItem. With
      // one measure feature stored, the new one gets "2".
      if (feature is CarotidMeasureFeature measureFeature)
      {
        measureFeature.Annotation =
          (_features.Count(f => f is CarotidMeasureFeature) + 1).ToString();
      }

      _features.Add(feature);
    }

    /// <summary>
    /// 添加图元结果(函数内判断调用)
    /// </summary>
    public void AddResultNode(ICarotidFeature feature)
    {
      // Only AutoMeasureFeature yields a node. The node goes straight into _resultNodes without
      // the feature entering _features.
      if (feature is AutoMeasureFeature node)
      {
        _resultNodes.Add(new CarotidIMTNode(node));
      }
    }
    
    /// <summary>
    /// 删除某一个测量、标注操作
    /// </summary>
    /// <param name="feature"></param>
    public void RemoveFeatureAction(ICarotidFeature feature)
    {
      // Features not in the list are ignored.
      if (_features.Contains(feature))
      {
        _features.Remove(feature);
      }
    }
    
    /// <summary>
    /// 是否含有该特征,主要判断整个生物轴是否包含自动测量图元
    /// </summary>
    public bool ContainsFeature(ICarotidFeature feature)
    {
      return _features.Contains(feature);
    }
    #endregion

    #region 事件响应
    /// <summary>
    /// 测量结果发生变化
    /// </summary>
    protected virtual void OnFeatureNodeCollectionChanged(object sender, CollectionChangedArgs<CarotidBaseNode> e)
    {
      CarotidFeatureNodeCollectionChanged?.Invoke(this, e);
    }

    /// <summary>
    /// 测量工具操作发生变化
    /// </summary>
    protected virtual void OnCarotidFeatureCollectionChanged(object sender, CollectionChangedArgs<ICarotidFeature> e)
    {
      // Raised before result nodes are synced, so listeners of this event still see the old node
      // list.
      CarotidFeatureCollectionChanged?.Invoke(this, e);

      if (e.RemovedItems != null)
      {
        foreach (var measureFeature in e.RemovedItems)
        {
          // Each removed feature drops the first result node built from it.
          var node = _resultNodes.FirstOrDefault(r => r.MeasureFeature == measureFeature);
          _resultNodes.Remove(node);
        }
      }

      if (e.AddedItems != null)
      {
        foreach (var measureFeature in e.AddedItems)
        {
          // Straight lines and areas get their own node types, while auto-range and stenosis
          // features both map to CarotidIMTNode. Other features, such as annotations, get no node.
          if (measureFeature is StraightLineFeature straightLineFeature)
          {
            _resultNodes.Add(new CarotidStraightNode(straightLineFeature));
          }
          else if (measureFeature is AreaFeature areaFeature)
          {
            _resultNodes.Add(new CarotidAreaNode(areaFeature));
          }
          else if (measureFeature is AutoRangeFeature autoRangeFeature)
          {
            _resultNodes.Add(new CarotidIMTNode(autoRangeFeature));
          }
          else if (measureFeature is StenosisFeature stenosisFeature)
          {
            _resultNodes.Add(new CarotidIMTNode(stenosisFeature));
          }
        }
      }
    }
    #endregion
  
    #region 内部方法
    private void Initialize()
    {
      _3DMeasureItems = new List<Carotid3DMeasureItem>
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
    /// Computes the image's display rectangle on the canvas, with integer division throughout.
    /// </summary>
    private void GetRegionRect()
    {
      //坐标范围 只为可视范围，上下左右移动超过此坐标全部为灰色
      //以图片宽高自适应显示为基础，没有旋转情况下，不考虑图片旋转
      var height = ImageSize.Height;
      var width = ImageSize.Width;
      var canvasWidth = CanvasSize.Width;
      var canvasHeight = CanvasSize.Height;
      //如果图片宽高在长宽范围内，则坐标以图片为主，坐标到画布四边都是图片区域
      if (height <= canvasHeight && width <= canvasWidth)
      {
        // Image fits: it is centred at its own size. Example: 600x400 gives offsets 450-300=150
        // and 300-200=100, so the rect is (150,100,600,400).
        var offsetY = canvasHeight / 2 - height / 2;
        var offsetX = canvasWidth / 2 - width / 2;
        _regionRect = new IntRect(offsetX, offsetY, width, height);
      }
      else
      {
        //如果图片宽高不在范围内，则先计算按照屏幕高度得到的宽度，如果该宽度大于画布宽度，则取画布宽度
        var width1 = height * canvasWidth / width;
        // width1 is the height the image takes when scaled to the canvas width. If it exceeds the
        // canvas height, the image is scaled to full height instead. Example: 400 wide, 1200 tall
        // gives width1 = 1200*900/400 = 2700 > 600, so it becomes 600, and height1 = 400*600/1200
        // = 200.
        if (canvasHeight < width1)
        {
          width1 = canvasHeight;
          //假设以按照画布宽度计算的画布高度，如果该高度小于画布长度
          var height1 = width * canvasHeight / height;
          if (height < canvasHeight)
          {
            width1 = height;
            height1 = width;
          }
          var offsetY = 0;
          // Continuing the example: offsetX = 450-100 = 350, giving rect (350,0,200,600). height1
          // is the display width here and width1 the display height.
          var offsetX = canvasWidth / 2 - height1 / 2;
          _regionRect = new IntRect(offsetX, offsetY, height1, width1);
        }
        else
        {
          // Full canvas width, centred vertically. Example: 1800 wide, 600 tall gives width1 =
          // 600*900/1800 = 300, so offsetY = 300-150 = 150 and the rect is (0,150,900,300).
          var offsetY = canvasHeight / 2 - width1 / 2;
          var offsetX = 0;
          _regionRect = new IntRect(offsetX, offsetY, canvasWidth, width1);
        }
      }
    }
   
    #endregion

    public void Dispose()
    {
    }
  }
}
