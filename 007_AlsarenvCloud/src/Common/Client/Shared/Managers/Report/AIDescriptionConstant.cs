/*
 * Defines string constants used as AI description values, grouped by echo, shape, direction,
 * margin and calcification. Each constant's value is identical to its name, so the names can be
 * compared or serialized directly as text.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report
{
    public class AIDescriptionConstant
    {
        // Echo
        public const string Anechoic = "Anechoic";

        // Shape
        public const string Oval = "Oval";
        public const string Round = "Round";
        public const string Irregular = "Irregular";

        // direction
        public const string Parallel = "Parallel";
        public const string NonParallel = "NonParallel";

        // margin
        public const string AbruptInterface = "AbruptInterface";
        public const string EchogenicHalo = "EchogenicHalo";

        // Calcifications
        public const string NoCalcifications = "NoCalcifications";
        public const string Macrocalcifications = "Macrocalcifications";

        /// <summary>
        /// Distinguishes whether calcifications lie in the mass or outside it.
        /// </summary>
        public const string CalcificationsInMass = "CalcificationsInMass";
        public const string CalcificationsOutOfMass = "CalcificationsOutOfMass";

        public const string Circumscribed = "Circumscribed";
        public const string NonCircumscribed = "NonCircumscribed";
    }
}
