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
        // Members the client logic (013) uses.
        Adjust,
        Completed,
        Draw,
        Select,
    }
}
