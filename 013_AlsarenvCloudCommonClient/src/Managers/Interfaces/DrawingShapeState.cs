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
        // Mobile's names of the stages above.
        Select = Start,
        Draw = Moving,
        Adjust = End,
        Completed = Finished,
    }
}
