/*
 * Automated measurement labelled "Stenosis", whose unit is replaced by a percent sign after the
 * base has set it.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features
{
    /// <summary>
    /// 专用于 狭窄的Feature
    /// </summary>
    public class StenosisFeature : AutoMeasureFeature
    {
        /// <inheritdoc />
        public StenosisFeature() : base("Stenosis")
        {
            Unit = "%";
        }
    }
}
