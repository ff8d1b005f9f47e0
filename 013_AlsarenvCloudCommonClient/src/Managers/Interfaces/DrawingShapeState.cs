namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Stages of drawing a shape, from start to finished.
    /// </summary>
    public enum DrawingShapeState
    {
        Start,
        /// <summary>
        /// 正在移动
        /// </summary>
        Moving,
        /// <summary>
        /// 结束
        /// </summary>
        End,
        Finished,
        // Names Mobile's views use.
        Select,
        Draw,
        Adjust,
        Completed,
    }
}
