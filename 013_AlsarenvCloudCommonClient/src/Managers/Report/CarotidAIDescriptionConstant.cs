/*
 * Translation keys for carotid AI report text. The values equal the literal keys that
 * CarotidAIReportDescriptionBuilder passes to TranslateHelper.Translate, so renaming a resource
 * key means changing both places.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    public class CarotidAIDescriptionConstant
    {
        public const string ThickeningIntimaDescription = "ThickeningIntimaDescription";
        public const string NormalIntimaDescription = "NormalIntimaDescription";
        public const string ThickeningIntimaSummary = "ThickeningIntimaSummary";
        public const string NormalIntimaSummary = "NormalIntimaSummary";
        public const string OnePlaqueSummary = "OnePlaqueSummary";
        public const string MultiPlaqueSummary = "MultiPlaqueSummary";
        public const string OnePlaqueDescription = "OnePlaqueDescription";
        public const string MultiPlaqueDescription = "MultiPlaqueDescription";
        /// <summary>
        /// HardPlaque and SoftPlaque label the plaque type in the summary, and Hyperechoic and
        /// Hypoechoic label it in the description.
        /// </summary>
        public const string HardPlaque = "HardPlaque";
        public const string SoftPlaque = "SoftPlaque";
        public const string Hyperechoic = "Hyperechoic";
        public const string Hypoechoic = "Hypoechoic";

    }
}
