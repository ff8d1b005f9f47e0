/*
 * Describes a locally stored measurement entry holding physical X and Y deltas, tied to an exam
 * record id.
 */
using Alsaren.IUS.Common.Interfaces;

namespace DisplayPlugin.Managers.Interfaces.Data
{
    /// <summary>
    /// 本地端，儲存標尺的介面
    /// </summary>
    public interface ILocalDisplayPluginMeasureInfo : ILocalDbVIdStorage
    {
        double PhysicalDeltaX { get; set; }

        double PhysicalDeltaY { get; set; }

        string ExamRecordId { get; set; }
    }
}
