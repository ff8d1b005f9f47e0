/*
 * Drawing state of a measurement, with Finished as the zero default.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure.Data
{
    public enum MeasureDrawingStatus
    {
        Finished,

        Waiting,

        Running
    }
}
