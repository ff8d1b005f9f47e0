/*
 * Local database record holding a measurement's physical X and Y deltas, keyed by Id and tied to
 * an exam record. VidLocalDataManager builds one from plugin data to store it.
 */
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.Display
{
    public class LocalDisplayPluginMeasureInfo : LocalDbModelBase, ILocalDisplayPluginMeasureInfo, ILocalDbVIdStorage, IVidStorage
    {
        public double PhysicalDeltaX { get; set; }

        public double PhysicalDeltaY { get; set; }

        public string ExamRecordId { get; set; }

        public LocalDisplayPluginMeasureInfo()
        {
        }

        /// <summary>
        /// Assigns the Id inherited from LocalDbModelBase along with the three measurement fields.
        /// </summary>
        public LocalDisplayPluginMeasureInfo(string id, string examRecordId, double physicalDeltaX, double physicalDeltaY)
            : this()
        {
            base.Id = id;
            ExamRecordId = examRecordId;
            PhysicalDeltaX = physicalDeltaX;
            PhysicalDeltaY = physicalDeltaY;
        }
    }
}
