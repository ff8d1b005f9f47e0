/*
 * Locally stored measurement info for an exam record, holding physical X and Y deltas alongside
 * the inherited storage id.
 */
namespace DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data
{
    public interface ILocalDisplayPluginMeasureInfo : ILocalDbVIdStorage, IVidStorage
    {
        double PhysicalDeltaX { get; set; }
        double PhysicalDeltaY { get; set; }
        string ExamRecordId { get; set; }
    }
}
