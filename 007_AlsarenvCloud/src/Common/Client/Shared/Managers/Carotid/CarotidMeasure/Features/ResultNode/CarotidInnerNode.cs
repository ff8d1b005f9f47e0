/*
 * Display node that is either tied to a feature with no value of its own, or standalone with a
 * null feature, holding preformatted display text and an optional unit.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure.Features.ResultNode
{
    public class CarotidInnerNode : CarotidBaseNode
    {
        public string DisplayValue { get; }

        public string MeasureUnit { get; }

        /// <inheritdoc />
        public CarotidInnerNode(string briefName, CarotidMeasureFeature measureFeature) : base(briefName, measureFeature)
        {
        }

        public CarotidInnerNode(string briefName,string displayValue,string measureUnit = null):base(briefName,null)
        {
            DisplayValue = displayValue;
            MeasureUnit = measureUnit;
        }
    }
}
