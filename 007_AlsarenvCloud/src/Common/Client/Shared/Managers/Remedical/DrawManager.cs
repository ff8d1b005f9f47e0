/*
 * Keeps the measurement shapes drawn over the current exam image and decides whether drawing is
 * possible at all. ReAssignImageRect loads the frame of the current display channel and fits it
 * into the canvas with GetImageRect. It then asks RegionRectCreator for the logical region, which
 * is stored in DrawingRect and gates CanDraw. Shapes enter through SetCurrentShape and leave
 * through Undo, UndoAll, ClearAllShapes or ClearCurrentShape; a change raises CollectionChanged
 * for the affected items and is usually followed by Refresh so views redraw. Clear resets region,
 * flag and list together without raising Refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure;
using Alsaren.vCloud.Common.Vid2.Visuals;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Remedical
{
    public class DrawManager : IDrawManager
    {
        public event EventHandler Refresh;
        public event EventHandler<Type> NextSameShapeStarted;

        private readonly List<ISimpleShape> _shapes;
        /// <summary>
        /// Platform display scale read once at construction; GetImageRect divides canvas sizes by
        /// it before fitting and multiplies the resulting rectangle back by it.
        /// </summary>
        private readonly float _scaleDenisty = 1.0f;

        public DrawManager()
        {
            _shapes = new List<ISimpleShape>();
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _scaleDenisty = AppManager.Instance.GetManager<IPlatformManager>().Scale;
        }

        public RegionRect DrawingRect { get; private set; }

        public bool CanDraw { get; private set; }

        public float OffsetX { get; set; }

        public float OffsetY { get; set; }

        public float Scale { get; set; }

        public ISimpleShape CurrentShape { get; private set; }

        public IEnumerable<ISimpleShape> Shapes => _shapes;
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event EventHandler SaveImage;


        public void Clear()
        {
            CurrentShape = null;
            DrawingRect = null;
            CanDraw = false;
            ClearAllShapes(false);
        }

        /// <summary>
        /// Every early exit sets CanDraw to false but leaves the previous DrawingRect in place, so
        /// callers must check CanDraw before using DrawingRect. Drawing is enabled only for an
        /// Alsaren image whose frame at playIndex parses and yields a region with positive width
        /// and height and an X unit other than None.
        /// </summary>
        public void ReAssignImageRect(int playIndex, int canvasHeight, int canvasWidth)
        {
            var displayChannelManager = AppManager.Instance.GetManager<IDisplayChannelManager>();
            var examData = displayChannelManager?.CurrentDisplayChannel?.ExamData;
            if (examData == null || examData.IsAlsarenImage == false)
            {
                CanDraw = false;
                return;
            }


            var data = displayChannelManager?.CurrentDisplayChannel?.GetImageData(playIndex);
            if (data == null)
            {
                CanDraw = false;
                return;
            }


            var image = Vid2.AlsarenImage.FromBytes(data);

            if (image != null)
            {
                var imageSize = GetImageRect(image.Height, image.Width, canvasHeight, canvasWidth);
             

                var regionRect = RegionRectCreator.CreateRegionRect(image, imageSize);

                if (regionRect == null)
                {
                    CanDraw = false;
                    return;
                }

                if (regionRect.Width > 0 && regionRect.Height > 0)
                {
                    // The rect is stored before the unit check, so a region with XUnit None still
                    // updates DrawingRect while CanDraw ends up false.
                    ChangeRect(regionRect);

                    CanDraw = true;
                    if (regionRect.XUnit == AlsarenUnit.None)
                    {
                        CanDraw = false;
                    }
                }
                else
                {
                    CanDraw = false;
                }
            }
            else
            {
                CanDraw = false;
            }
        }


        /// <summary>
        /// Keeps one RegionRect instance across frames: the first call stores the object and later
        /// calls copy values into it, so anything holding DrawingRect sees the update; after Clear
        /// nulls it, the next call stores a fresh object.
        /// </summary>
        private void ChangeRect(RegionRect regionRect)
        {
            if (DrawingRect == null)
            {
                DrawingRect = regionRect;
            }
            else
            {
                DrawingRect.ChangeValue(regionRect);
            }
        }

        /// <summary>
        /// Fits the image into the canvas keeping its aspect ratio in integer arithmetic and
        /// centres it on the free axis; the original width and height are divisors and must be
        /// non-zero. Example with scale 2, canvas 800 high by 1200 wide, image 300 by 400: the
        /// canvas becomes 400 by 600 and the width-fit height is 300*600/400 = 450. That exceeds
        /// 400, so the height-fit branch runs; since 300 &lt; 400 the image keeps its native 300 by
        /// 400, x1 = 300 - 200 = 100, and scaling back gives (200, 0, 800, 600).
        /// </summary>
        public Rectangle GetImageRect(int imageOriginalHeight, int imageOriginalWidth, int canvasHeight, int canvasWidth)
        {
            canvasHeight = (int) (canvasHeight / _scaleDenisty);
            canvasWidth = (int) (canvasWidth / _scaleDenisty);
            var imageHeight = imageOriginalHeight * canvasWidth / imageOriginalWidth;

            // The width-fit image is shorter than the canvas, so it spans the full width and is
            // centred vertically.
            if (canvasHeight > imageHeight)
            {
                int x = 0;
                int y = canvasHeight / 2 - imageHeight / 2;

                return new Rectangle((int) (x * _scaleDenisty), (int) (y * _scaleDenisty), (int) (canvasWidth * _scaleDenisty), (int) (imageHeight * _scaleDenisty));
            }
            else
            {
                imageHeight = canvasHeight;
                var imageWidth = imageOriginalWidth * canvasHeight / imageOriginalHeight;

                // An original image shorter than the canvas is drawn at native size instead of
                // being enlarged, still centred horizontally with y at 0.
                if (imageOriginalHeight < canvasHeight)
                {
                    imageHeight = imageOriginalHeight;
                    imageWidth = imageOriginalWidth;

                }
                else
                {

                    int y = 0;
                    int x = canvasWidth / 2 - imageWidth / 2;

                    return new Rectangle((int) (x * _scaleDenisty), (int) (y * _scaleDenisty), (int) (imageWidth * _scaleDenisty), (int) (imageHeight * _scaleDenisty));
                }

                int y1 = 0;
                int x1 = canvasWidth / 2 - imageWidth / 2;
                return new Rectangle((int) (x1 * _scaleDenisty), (int) (y1 * _scaleDenisty), (int) (imageWidth * _scaleDenisty), (int) (imageHeight * _scaleDenisty));

            }
        }



        /// <summary>
        /// The new shape becomes current and is appended last, which makes it the one a later Undo
        /// of its type removes first.
        /// </summary>
        public void SetCurrentShape(ISimpleShape shape)
        {
            CurrentShape = shape;
            _shapes.Add(CurrentShape);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, CurrentShape));
            OnRefresh();
        }

        public void StartNewShape(Type shapeType)
        {
            NextSameShapeStarted?.Invoke(this, shapeType);
        }

        /// <summary>
        /// Removes the most recently added shape whose runtime type is T or derives from or
        /// implements it. CurrentShape is cleared whenever a shape is removed, even if that shape
        /// was a different one, and Refresh is raised even when nothing matched.
        /// </summary>
        public void Undo<T>() where T : ISimpleShape
        {

            var shape = _shapes.LastOrDefault(m => typeof(T).GetTypeInfo().IsAssignableFrom(m.GetType().GetTypeInfo()));
            if (shape != null)
            {
                _shapes.Remove(shape);
                CurrentShape = null;
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, shape));
            }

            OnRefresh();
        }

        public void UndoAll<T>() where T : ISimpleShape
        {
            var shapes = _shapes.Where(m => typeof(T).GetTypeInfo().IsAssignableFrom(m.GetType().GetTypeInfo())).ToList();
            if (shapes.Any())
            {
                foreach (var shape in shapes)
                {
                    _shapes.Remove(shape);

                }

                CurrentShape = null;
                // The IList overload is chosen here, so handlers get a single Remove notification
                // whose OldItems hold every removed shape.
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, shapes));
            }

            OnRefresh();
        }

        /// <summary>
        /// Reset is skipped when the list is already empty; isRefresh is false only when called
        /// from Clear, which resets silently.
        /// </summary>
        public void ClearAllShapes(bool isRefresh = true)
        {
            if (_shapes.Any())
            {
                // Reset is raised after the list is cleared, so handlers see it empty.
                _shapes.Clear();
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }

            if (isRefresh)
            {
                OnRefresh();
            }
        }

        public void OnRefresh()
        {
            Refresh?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// A shape that can be finished is finished; one that still is not finished is dropped
        /// through Undo&lt;T&gt;, which removes the last shape assignable to T. On that path
        /// Refresh is raised twice, once inside Undo and once here.
        /// </summary>
        public void ClearCurrentShape<T>() where T : ISimpleShape
        {
            if (CurrentShape != null)
            {
                if (CurrentShape.CanFinish())
                {
                    CurrentShape.Finished();
                }

                if (CurrentShape.IsFinished == false)
                {

                    Undo<T>();
                }

                CurrentShape = null;
                OnRefresh();
            }
        }

        public void Dispose()
        {
           
        }

        public void SaveDrawedImage()
        {
            SaveImage?.Invoke(this, EventArgs.Empty);
        }
    }
}
