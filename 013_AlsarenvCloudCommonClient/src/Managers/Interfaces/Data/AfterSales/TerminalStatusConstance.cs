/*
 * Two internal classes of string constants. TerminalModeConstants holds mode labels such as
 * Harmonic, STIC or Freeze. TerminalParametersConstants holds parameter labels and function-panel
 * keys. Many parameter labels come in pairs: an English value plus a member ending in Ch that
 * holds the Chinese text, so both forms are available when matching text.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// Without an access modifier these classes are internal, so the constants are visible only
    /// inside this assembly.
    /// </summary>
    class TerminalModeConstants
    {
        public const string M = "M";
        public const string B = "B";
        public const string Harmonic = "Harmonic";
        /// <summary>
        /// Identifiers cannot start with a digit, so the "4D", "3D" and "2D" labels live in D4, V3D
        /// and D2.
        /// </summary>
        public const string D4 = "4D";
        public const string CF = "CF";
        public const string PDI = "PDI";
        public const string TVI = "TVI";
        public const string PW = "PW";
        public const string TD = "TD";
        public const string CW = "CW";
        public const string HAR = "HAR";
        public const string V3D= "3D";
        public const string Free3D = "Free3D";
        public const string STIC = "STIC";
        public const string MCut = "MCut";
        /// <summary>
        /// The value contains a space that the member name lacks, so matching must use the value as
        /// written.
        /// </summary>
        public const string StrainTM = "Strain TM";
        public const string SRV = "SRV";
        public const string CBI = "CBI";
        public const string D2 = "2D";
        public const string NGS = "NGS";
        public const string VFlow = "VFlow";
        public const string VFlash = "VFlash";
        public const string TDI = "TDI";
        public const string EI = "EI";
        /// <summary>
        /// This value is Chinese text, unlike the other mode labels.
        /// </summary>
        public const string EICh = "弹性成像";
        public const string TVM = "TVM";
        public const string CM = "CM";
        public const string ECG = "ECG";
        public const string Freeze = "Freeze";
        public const string Auto = "Auto";
    }

    class TerminalParametersConstants
    {
        public const string Depth = "Depth";
        public const string Left = "Left";
        public const string Right = "Right";
        public const string Rotation = "Rotation";
        public const string Zoom = "Zoom";
        public const string Single = "Single";
        public const string Quad = "Quad";
        public const string Dual = "Dual";
        /// <summary>
        /// Labels containing spaces are matched including the space, and the Ch member holds the
        /// Chinese counterpart.
        /// </summary>
        public const string CenterLine = "Center Line";
        public const string CenterLineCh = "中心线";
        public const string Duplex = "Duplex";
        public const string DuplexCh = "双同步";
        public const string DisplayFormat = "Display format";
        public const string DisplayFormatCh = "显示格式";
        public const string FullScreen = "Full Screen";
        public const string FullScreenCh = "全屏";
        public const string CineSingle = "Cine/Single";
        public const string CineSingleCh = "电影/单帧";
        public const string SyncDisplay = "Sync Display";
        public const string SyncDisplayCh = "同步显示";
        public const string ImageReference = "Image Reference";
        public const string ImageReferenceCh = "参考图像";
        public const string NeedleEnhance = "Needle Enhance";
        public const string NeedleEnhanceCh = "穿刺增强";
        public const string TView = "TView";
        public const string RadiantFlow = "立体血流";
        public const string RadiantFlowCh = "VLuminous Flow";
        /// <summary>
        /// The value "Sync ROI" differs from the member name, so look up by value when mapping a
        /// label back.
        /// </summary>
        public const string BCWidthSync = "Sync ROI";
        public const string BCWidthSyncCh = "BC同宽";
        public const string Triplex = "Triplex";
        public const string TriplexCh = "三同步";
        public const string BiopsyFunctionPanel = "BiopsyFunctionPanel";

        /// <summary>
        /// These keys have no Ch counterpart, and their values are identical to their member names.
        /// </summary>
        public const string ActiveCategory = "ActiveCategory";
        public const string ECGFunctionPanel = "ECGFunctionPanel";

        public const string ECGFunctionPanelOn = "ECGFunctionPanelOn";

        public const string DopplerTraceFunctionPanel = "DopplerTraceFunctionPanel";
    }
}
