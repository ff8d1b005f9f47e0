/*
 * Keeps the shapes drawn over the current ultrasound frame and decides whether drawing is allowed
 * on that frame. ReAssignImageRect reads the frame from the current display channel, fits it into
 * the canvas through GetImageRect, and stores the resulting region in DrawingRect and CanDraw.
 * Shapes then enter through SetCurrentShape and leave through Undo, UndoAll, ClearAllShapes or
 * Clear. Each change raises CollectionChanged and/or Refresh so that listeners redraw.
 * StartNewShape and SaveDrawedImage only raise events and leave the saving or starting to
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Common.Vid2.Visuals;

namespace Alsaren.vCloud.Common.Client.Managers.Remedical
{
    /// <summary>
    /// 描述Draw相關資訊
    /// </summary>
    public class DrawManager : IDrawManager
    {
        private readonly List<ISimpleShape> _shapes;
        public event EventHandler Refresh;
        public event EventHandler<Type> NextSameShapeStarted;
        /// <summary>
        /// Platform scale factor, read once in the constructor; GetImageRect divides canvas sizes
        /// by it and multiplies the result back.
        /// </summary>
        private readonly float _scaleDenisty = 1;

        public DrawManager()
        {
            _shapes = new List<ISimpleShape>();

            var _ = AppManager.Instance.GetManager<IPlatformManager>();
            _scaleDenisty = AppManager.Instance.GetManager<IPlatformManager>().Scale;
        }

        /// <summary>
        /// 圖片的探測範圍
        /// </summary>
        public RegionRect DrawingRect { get; private set; }

        /// <summary>
        /// 對影像能切換進入畫圖的狀態
        /// </summary>
        public bool CanDraw { get; private set; }

        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public float Scale { get; set; }

        /// <summary>
        /// 目前正在畫的Shape，若為null代表沒有正在畫
        /// </summary>
        public ISimpleShape CurrentShape { get; private set; }

        public IEnumerable<ISimpleShape> Shapes { get { return _shapes; } }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// 恢復到初始state，EX:select結束、刪除後或切換ICanvas
        /// </summary>
        public void Clear()
        {
            // Clear passes false to ClearAllShapes, so it raises no Refresh; the Reset event still
            // fires when shapes existed.
            CurrentShape = null;
            DrawingRect = null;
            CanDraw = false;
            ClearAllShapes(false);
        }

        /// <summary>
        /// 重新計算圖片要縮放的比例 => DrawingRect
        /// </summary>
        public void ReAssignImageRect(int playIndex, int canvasHeight, int canvasWidth)
        {
            var displayChannelManager = AppManager.Instance.GetManager<IDisplayChannelManager>();
            var examData = displayChannelManager?.CurrentDisplayChannel?.ExamData;

            //不是Vinno影像就不允許畫
            if (examData == null || examData.IsAlsarenImage == false)
            {
                CanDraw = false;
                return;
            }

            var imageData = displayChannelManager?.CurrentDisplayChannel?.GetImageData(playIndex);
            if (imageData == null)
            {
                CanDraw = false;
                return;
            }

            // 根據遠端判斷能不能畫、圖片本身有沒有計算出能不能畫
            AlsarenImage alsarenImage = AlsarenImage.FromBytes(imageData);
            if (alsarenImage != null)
            {
                var imageRect = GetImageRect(alsarenImage.Height, alsarenImage.Width, canvasHeight, canvasWidth);
                var regionRect = RegionRectCreator.CreateRegionRect(alsarenImage, imageRect);
                if (regionRect == null)
                {
                    CanDraw = false;
                    return;
                }

                // A region with zero width or height leaves DrawingRect unchanged and disables
                // drawing.
                if (regionRect.Width > 0 && regionRect.Height > 0)
                {
                    ChangeRect(regionRect);
                    CanDraw = true;

                    // The rect is still stored when the X unit is None, but drawing stays disabled
                    // because measurements need a unit.
                    if (regionRect.XUnit == AlsarenUnit.None)
                    {
                        CanDraw = false;
                    }

                    return;
                }
            }

            CanDraw = false;
        }

        /// <summary>
        /// Updates the existing DrawingRect in place so holders of that reference see the new
        /// values; after Clear nulls it, a fresh instance is stored instead.
        /// </summary>
        private void ChangeRect(RegionRect regionRect)
        {
            if (DrawingRect == null)
            {
                DrawingRect = regionRect;
                return;
            }

            DrawingRect.ChangeValue(regionRect);
        }

        /// 顯示影像的比例 *_scaleDenisty，目的是要保留在adjust時調整視窗顯示範圍的功能（縮小影像），保留正常比例
        public System.Drawing.Rectangle GetImageRect(int imageOriginalHeight, int imageOriginalWidth, int canvasHeight, int canvasWidth)
        {
            // 把最初創建BitmapCanvas的*scaleDenisty拿掉，否則影像不是顯示實際長度
            canvasHeight = (int)(canvasHeight / _scaleDenisty);
            canvasWidth = (int)(canvasWidth / _scaleDenisty);

            // All integer arithmetic: e.g. image 600 high by 400 wide, scale 2, canvas 600 by 800
            // gives logical canvas 300 by 400, newHeight = 600*400/400 = 600.
            int newHeight = (imageOriginalHeight * canvasWidth) / imageOriginalWidth;
            int newWidth;

            // Height limits the fit: with the example, 300 <= 600 so height becomes 300 and width
            // 400*300/600 = 200, centred at x = (200-100)*2 = 200, returned as 400 by 600 physical
            // pixels.
            if (canvasHeight <= newHeight)
            {
                newHeight = canvasHeight;
                newWidth = (imageOriginalWidth * canvasHeight) / imageOriginalHeight;
                // An image shorter than the canvas keeps its original size rather than being
                // enlarged; this check exists only in the height-limited branch.
                if (imageOriginalHeight < canvasHeight)
                {
                    newHeight = imageOriginalHeight;
                    newWidth = imageOriginalWidth;
                }

                int startY = 0;
                return new System.Drawing.Rectangle((int)(((canvasWidth / 2) - (newWidth / 2)) * _scaleDenisty), (int)(startY * _scaleDenisty), (int)(newWidth * _scaleDenisty), (int)(newHeight * _scaleDenisty));
            }

            // Width limits the fit: the image spans the full canvas width and is centred
            // vertically.
            int startY2 = (canvasHeight / 2) - (newHeight / 2);
            return new System.Drawing.Rectangle((int)(0 * _scaleDenisty), (int)(startY2 * _scaleDenisty), (int)(canvasWidth * _scaleDenisty), (int)(newHeight * _scaleDenisty));
        }

        /// <summary>
        /// 有畫新的Shape時使用這個method，會觸發Refresh Event
        /// </summary>
        public void SetCurrentShape(ISimpleShape shape)
        {
            CurrentShape = shape;
            // No duplicate check; adding the same shape twice lists it twice.
            _shapes.Add(CurrentShape);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, CurrentShape));
            OnRefresh();
        }

        public void StartNewShape(Type shapeType)
        {
            NextSameShapeStarted?.Invoke(this, shapeType);
        }

        public void Undo<T>() where T : ISimpleShape
        {
            // Picks the most recently added shape whose runtime type is T or derives from it.
            var popItem = _shapes.LastOrDefault(m => typeof(T).GetTypeInfo().IsAssignableFrom(m.GetType().GetTypeInfo()));
            if (popItem != null)
            {
                _shapes.Remove(popItem);
                // CurrentShape is cleared even when the removed shape was not the current one.
                CurrentShape = null;
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, popItem));
            }

            // Refresh is raised even when no matching shape was found.
            OnRefresh();
        }

        public void UndoAll<T>() where T : ISimpleShape
        {
            var popItems = _shapes.Where(m => typeof(T).GetTypeInfo().IsAssignableFrom(m.GetType().GetTypeInfo())).ToList();
            if (popItems.Any())
            {
                foreach (var item in popItems)
                {
                    _shapes.Remove(item);
                }

                CurrentShape = null;
                // The list overload is chosen, so the removed shapes arrive as the event's
                // OldItems.
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, popItems));
            }

            OnRefresh();
        }

        public void ClearAllShapes(bool isRefresh = true)
        {
            if (_shapes.Any())
            {
                // Reset is raised after the list is emptied, and no event is raised when there
                // are no shapes.
                _shapes.Clear();
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }

            if (isRefresh)
            {
                this.OnRefresh();
            }
        }

        public void OnRefresh()
        {
            Refresh?.Invoke(this, EventArgs.Empty);
        }

        public void ClearCurrentShape<T>() where T : ISimpleShape
        {
            if (CurrentShape != null)
            {
                // A shape that can finish is finished first, so only incomplete shapes are
                // removed.
                if (CurrentShape.CanFinish())
                {
                    CurrentShape.Finished();
                }

                if (!CurrentShape.IsFinished)
                {
                    // Undo<T> removes the last shape assignable to T and raises its own Refresh,
                    // so this path raises Refresh twice.
                    this.Undo<T>();
                }

                CurrentShape = null;
                OnRefresh();
            }
        }

        public void Dispose()
        {
        }

        public event EventHandler SaveImage;

        public void SaveDrawedImage()
        {
            // Only notifies subscribers; rendering and saving the drawn image happen in the
            // handlers.
            SaveImage?.Invoke(this, EventArgs.Empty);
        }
    }
}
