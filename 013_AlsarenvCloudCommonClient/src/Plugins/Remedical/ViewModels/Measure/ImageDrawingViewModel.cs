/*
 * Keeps Shapes in step with the draw manager's shape collection and builds new measurement shapes
 * on request. CreateShape looks up a factory by the requested type, releases the current shape and
 * makes the new one current with the next index. When the draw manager starts another shape of the
 * same kind, NextSameShapeStarted routes back through StartNewDrawingShape, so the CanDraw check
 * applies again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure
{
    public class ImageDrawingViewModel : ImageBaseViewModel<IDrawingShape>
    {
        /// <summary>
        /// Maps a requested shape type to a factory that takes the new shape's index and the
        /// drawing area; only StraightLine and TraceArea are known.
        /// </summary>
        private readonly Dictionary<Type, Func<int, RegionRect, IDrawingShape>> _shapeCreator;
        public ObservableCollection<IDrawingShape> Shapes { get; }

        public ImageDrawingViewModel()
        {
            Shapes = new ObservableCollection<IDrawingShape>();
            DrawManager.NextSameShapeStarted += OnNextSameShapeStarted;
            DrawManager.CollectionChanged += OnCollectionChanged;
            _shapeCreator = new Dictionary<Type, Func<int, RegionRect, IDrawingShape>>()
            {
                { typeof(StraightLine),
                    (index, rect)=>
                        {
                            return new StraightLine(index, rect);
                        }
                },
                { typeof(TraceArea),
                    (index, rect)=>
                    {
                        return new TraceArea(index, rect);
                    }
                }
            };
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddItems(e);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveItems(e);
                    break;
                // Reset clears Shapes on the main dispatcher, while Add and Remove update it on
                // the thread that raised the event; Replace and Move are ignored.
                case NotifyCollectionChangedAction.Reset:
                    var platformMgr = AppManager.Instance.GetManager<IPlatformManager>();
                    platformMgr.MainDispatcher.Invoke(() =>
                    {
                        Shapes.Clear();
                    });
                    break;
            }
        }

        private void RemoveItems(NotifyCollectionChangedEventArgs e)
        {
            // Only IDrawingShape items are mirrored; any other items in the change are skipped.
            foreach (object item in e.OldItems)
            {
                if (item is IDrawingShape t)
                    Shapes.Remove(item as IDrawingShape);
            }
        }

        private void AddItems(NotifyCollectionChangedEventArgs e)
        {
            foreach (object item in e.NewItems)
            {
                if (item is IDrawingShape t)
                    Shapes.Add(item as IDrawingShape);
            }
        }

        private void OnNextSameShapeStarted(object sender, Type e)
        {
            StartNewDrawingShape(e);
        }

        protected override void CreateShape(Type type)
        {
            // An unknown type does nothing, so the previous current shape stays current. The index
            // is one past the shapes already shown: with two shapes in Shapes, the new shape gets
            // 3.
            if (_shapeCreator.ContainsKey(type))
            {
                DrawManager.ClearCurrentShape<IDrawingShape>();
                DrawManager.SetCurrentShape(_shapeCreator[type](Shapes.Count + 1, DrawManager.DrawingRect));
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            Shapes.Clear();            
            DrawManager.NextSameShapeStarted -= OnNextSameShapeStarted;
            DrawManager.CollectionChanged -= OnCollectionChanged;
        }
    }
}
