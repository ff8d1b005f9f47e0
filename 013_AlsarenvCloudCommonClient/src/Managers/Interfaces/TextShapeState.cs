namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 文本图形状态
    /// </summary>
    public enum TextShapeState
    {
        /// <summary>
        /// Text shape lifecycle, in order: created, editing started, finished.
        /// </summary>
        Create,
        Start,
        Finished,
        InputText,
        // Names Mobile's views use.
        SelectToAnnotation,
        MoveAnnotation,
    }
}
