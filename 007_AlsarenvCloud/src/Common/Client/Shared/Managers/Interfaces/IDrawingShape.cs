/*
 * Declares an interactive measurement shape with start and end cross guiders, a state, an index
 * and a display string built from the shape's values. It adds guider activation, a validity check
 * and End to ISimpleShape. It raises events when the display value or the end guider changes.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Remedical.Measure;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IDrawingShape : ISimpleShape
    {
        DrawingShapeState State { get; }

        int Index { get; set; }

        /// <summary>
        /// Both guiders can be set from outside, while SelectedCrossGuider is read-only.
        /// </summary>
        CrossGuider StartCrossGuider { get; set; }

        CrossGuider EndCrossGuider { get; set; }

        CrossGuider SelectedCrossGuider { get; }

        void End();

        bool IsValidShape();

        void StartEndCircleGuider(float x, float y);

        /// <summary>
        /// 根据IShape的Values 获得测量显示结果
        /// </summary>
        string DisplayValue { get; }

        bool IsStartCorssGuiderSelected();

        bool CanEndCrossGuiderStart();

        void ActiveStartCrossGuider();

        void ActiveEndCrossGuider();

        event EventHandler DisplayValueChanged;

        event EventHandler EndCrossGuiderChanged;
    }
}
