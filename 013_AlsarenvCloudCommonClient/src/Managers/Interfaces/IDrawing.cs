/*
 * Contracts for drawing measurement shapes over an image. The draw manager places the image in the
 * canvas using an offset and a scale, keeps an ordered shape list, and supports undo, clearing and
 * saving the drawn image. A drawing shape adds a state, an index, start and end cross guiders and
 * a displayed value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IDrawManager : IClientManager
    {
        RegionRect DrawingRect { get; }

        bool CanDraw { get; }

        float OffsetX { get; set; }

        float OffsetY { get; set; }

        float Scale { get; set; }

        /// <summary>
        /// 正在绘制的图形（每次StartNewShape都会在集合末尾得到一个图形，该图形为正在绘制的图形）
        /// </summary>
        ISimpleShape CurrentShape { get; }
        IEnumerable<ISimpleShape> Shapes { get; }

        event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;
        event EventHandler Refresh;

        event EventHandler SaveImage;
        /// <summary>
        /// 继续开始新的图形绘制事件；
        /// </summary>
        event EventHandler<Type> NextSameShapeStarted;

        /// <summary>
        /// Uses the same height-before-width order for the canvas as GetImageRect.
        /// </summary>
        void ReAssignImageRect(int playIndex, int canvasHeight, int canvasWidth);
        /// <summary>
        /// Sizes are passed as height then width, the reverse of Rectangle's own width-then-height
        /// order, so swapped arguments compile without error.
        /// </summary>
        Rectangle GetImageRect(int imageOriginalHeight, int imageOriginalWidth, int canvasHeight, int canvasWidth);
        /// <summary>
        /// 添加图形到绘制集合
        /// </summary>
        /// <param name="shape"></param>
        void SetCurrentShape(ISimpleShape shape);
        void StartNewShape(Type shapeType);
        /// <summary>
        /// 撤销绘制的最后一条直线当最后一条直线 有多个端点时候，会撤销最后一个端点，如果只有一个端点的时候，删除这条直线
        /// </summary>
        void Undo<T>() where T : ISimpleShape;
        void UndoAll<T>() where T : ISimpleShape;
        /// <summary>
        /// isRefresh defaults to true, whereas Clear below takes no flag at all.
        /// </summary>
        void ClearAllShapes(bool isRefresh = true);
        /// <summary>
        /// 命令触发的刷新
        /// </summary>
        void OnRefresh();
        void ClearCurrentShape<T>() where T : ISimpleShape;
        void Clear();
        /// <summary>
        /// 保存带有图像的图形
        /// </summary>
        void SaveDrawedImage();
    }

    /// <summary>
    /// Because a drawing shape is also an ISimpleShape, it can sit in the manager's Shapes list and
    /// be passed to SetCurrentShape.
    /// </summary>
    public interface IDrawingShape : ISimpleShape, IShape
    {
        DrawingShapeState State { get; }
        int Index { get; set; }

        CrossGuider StartCrossGuider { get; set; }
        CrossGuider EndCrossGuider { get; set; }

        CrossGuider SelectedCrossGuider { get; }
        void End();
        bool IsValidShape();

        void StartEndCircleGuider(float x, float y);

        string DisplayValue { get; }
        event EventHandler DisplayValueChanged;
        event EventHandler EndCrossGuiderChanged;
        bool IsStartCorssGuiderSelected();
        bool CanEndCrossGuiderStart();
        void ActiveStartCrossGuider();
        void ActiveEndCrossGuider();
    }
}
