/*
 * Holds string constants for terms used in AI-generated report descriptions, such as shape,
 * orientation, margin and calcification categories. Each constant's value is the same text as its
 * name.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    /// <summary>
    /// Contains only const fields, so values are compiled into callers; code that matches stored
    /// description strings must use these exact spellings.
    /// </summary>
    public class AIDescriptionConstant
    {
        public const string Anechoic = "Anechoic";
        public const string Oval = "Oval";
        public const string Round = "Round";
        public const string Irregular = "Irregular";
        public const string Parallel = "Parallel";
        public const string NonParallel = "NonParallel";
        public const string AbruptInterface = "AbruptInterface";
        public const string EchogenicHalo = "EchogenicHalo";
        public const string NoCalcifications = "NoCalcifications";
        public const string Macrocalcifications = "Macrocalcifications";
        public const string CalcificationsInMass = "CalcificationsInMass";
        public const string CalcificationsOutOfMass = "CalcificationsOutOfMass";
        public const string Circumscribed = "Circumscribed";
        public const string NonCircumscribed = "NonCircumscribed";
    }
}
