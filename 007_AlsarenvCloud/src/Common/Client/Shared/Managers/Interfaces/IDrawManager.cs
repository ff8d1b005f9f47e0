/*
 * Declares the manager of measurement shapes drawn over an image. It holds the current shape and
 * the shape collection, and places the image on the canvas using an offset and a scale. It starts,
 * undoes and clears shapes and saves the drawn image. Collection changes and redraw requests go
 * out through CollectionChanged and Refresh.
 */
using Alsaren.IUS.Common.Client;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IDrawManager : IClientManager
    {
        RegionRect DrawingRect { get; }

        bool CanDraw { get; }

        float OffsetX { get; set; }

        float OffsetY { get; set; }

        float Scale { get; set; }

        ISimpleShape CurrentShape { get; }

        IEnumerable<ISimpleShape> Shapes { get; }

        event NotifyCollectionChangedEventHandler CollectionChanged;

        event EventHandler Refresh;

        event EventHandler SaveImage;

        /// <summary>
        /// 开始进行一个新的相同类型Shape测量
        /// </summary>
        event EventHandler<Type> NextSameShapeStarted;

        /// <summary>
        /// The canvas size is given height first, then width, after the index of the image being
        /// played.
        /// </summary>
        void ReAssignImageRect(int playIndex, int canvasHeight, int canvasWidth);

        /// <summary>
        /// Takes the original image size and then the canvas size, each with height before width,
        /// and returns the image's Rectangle. Swapping the arguments would not be caught at compile
        /// time, since all four are ints.
        /// </summary>
        Rectangle GetImageRect(int imageOriginalHeight, int imageOriginalWidth, int canvasHeight, int canvasWidth);

        void SetCurrentShape(ISimpleShape shape);

        void StartNewShape(Type shapeType);

        /// <summary>
        /// Undo and UndoAll are generic and target shapes of type T. ClearAllShapes and Clear take
        /// no shape type.
        /// </summary>
        void Undo<T>() where T : ISimpleShape;

        void UndoAll<T>() where T : ISimpleShape;

        void ClearAllShapes(bool isRefresh = true);

        void OnRefresh();

        void ClearCurrentShape<T>() where T : ISimpleShape;

        void Clear();

        void SaveDrawedImage();
    }
}
