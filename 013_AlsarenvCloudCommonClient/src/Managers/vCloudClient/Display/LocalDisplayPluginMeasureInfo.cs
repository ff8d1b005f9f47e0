/*
 * Carries one measurement record for the display plugin: a horizontal and a vertical physical
 * delta tied to an exam record id, with Id coming from the local model base.
 */
using DisplayPlugin.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display
{
    public class LocalDisplayPluginMeasureInfo : LocalDbModelBase,ILocalDisplayPluginMeasureInfo
    {
        public double PhysicalDeltaX { get; set; }

        public double PhysicalDeltaY { get; set; }

        public string ExamRecordId { get; set; }

        public LocalDisplayPluginMeasureInfo()
        {
            
        }

        /// <summary>
        /// Fills every field in one call, whereas the parameterless constructor leaves the strings
        /// null and both deltas at zero.
        /// </summary>
        public LocalDisplayPluginMeasureInfo(string id, string examRecordId,double physicalDeltaX, double physicalDeltaY)
        {
            Id = id;
            ExamRecordId = examRecordId;
            PhysicalDeltaX = physicalDeltaX;
            PhysicalDeltaY = physicalDeltaY;
        }
    }
}
