/*
 * Drawing states Finished, Waiting and Running; Finished is 0, so it is the default.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Data
{
    /// <summary>
    /// 测量绘图状态
    /// </summary>
    public enum MeasureDrawingStatus
    {
        Finished,
        Waiting,
        Running,
    }
}
