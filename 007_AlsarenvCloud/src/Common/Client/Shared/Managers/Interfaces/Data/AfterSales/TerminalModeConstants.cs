/*
 * Mode name strings for terminals, held as compile-time constants that the compiler copies into
 * each place that uses them.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    internal class TerminalModeConstants
    {
        public const string M = @"M";

        public const string B = @"B";

        public const string Harmonic = @"Harmonic";

        /// <summary>
        /// Identifiers cannot start with a digit, so the values 4D, 3D and 2D are held under D4,
        /// V3D and D2.
        /// </summary>
        public const string D4 = @"4D";

        public const string CF = @"CF";

        public const string PDI = @"PDI";

        public const string TVI = @"TVI";

        public const string PW = @"PW";

        public const string TD = @"TD";

        public const string CW = @"CW";

        public const string HAR = @"HAR";

        public const string V3D = @"3D";

        public const string Free3D = @"Free3D";

        public const string STIC = @"STIC";

        public const string MCut = @"MCut";

        /// <summary>
        /// The value contains a space, so a comparison must include it.
        /// </summary>
        public const string StrainTM = @"Strain TM";

        public const string SRV = @"SRV";
        public const string CBI = @"CBI";

        public const string D2 = @"2D";
        public const string NGS = @"NGS";

        public const string VFlow = @"VFlow";
        public const string VFlash = @"VFlash";
        public const string TDI = @"TDI";

        public const string EI = @"EI";
        /// <summary>
        /// Chinese-language label kept beside EI; the two are separate constants, and nothing here
        /// links them.
        /// </summary>
        public const string EICh = @"弹性成像";

        public const string TVM = "TVM";

        public const string CM = "CM";

        public const string ECG = "ECG";

        public const string Freeze = "Freeze";

        public const string Auto = "Auto";
    }
}
