/*
 * Parameter key strings for terminal controls. Several are paired with a constant ending in Ch
 * that holds the Chinese-language label for the same item. Every member is a compile-time constant
 * in an internal class, so it is visible only within this assembly.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    internal class TerminalParametersConstants
    {
        /// <summary>
        /// 横断图上下移动的参数key
        /// </summary>
        public const string Depth = @"Depth";

        /// <summary>
        /// 横断图左键转动
        /// </summary>
        public const string Left = @"Left";

        /// <summary>
        /// 横断图右键转动
        /// </summary>
        public const string Right = @"Right";

        /// <summary>
        /// 椎体矫正、TEE旋转[-4、-2、0、2、4]值
        /// </summary>
        public const string Rotation = @"Rotation";

        /// <summary>
        /// Keys are compared as exact strings, so case and spacing matter; later keys such as
        /// "Center Line" and "Display format" mix spaces and capital letters.
        /// </summary>
        public const string Zoom = @"Zoom";

        /// <summary>
        /// 椎体矫正Single视图
        /// </summary>
        public const string Single = @"Single";

        /// <summary>
        /// 椎体矫正四视图
        /// </summary>
        public const string Quad = @"Quad";

        /// <summary>
        /// 椎体矫正Dual视图
        /// </summary>
        public const string Dual = @"Dual";

        /// <summary>
        /// 椎体矫正模式
        /// </summary>
        public const string CenterLine = @"Center Line";

        /// <summary>
        /// Chinese-language counterpart of CenterLine; each Ch constant below pairs with the key
        /// just above it in the same way.
        /// </summary>
        public const string CenterLineCh = @"中心线";

        /// <summary>
        /// 椎体矫正模式
        /// </summary>
        public const string Duplex = @"Duplex";

        public const string DuplexCh = @"双同步";

        /// <summary>
        /// 椎体矫正模式
        /// </summary>
        public const string DisplayFormat = @"Display format";

        /// <summary>
        /// Note the lowercase f in "Display format", unlike "Full Screen" below.
        /// </summary>
        public const string DisplayFormatCh = @"显示格式";

        /// <summary>
        /// 椎体矫正模式
        /// </summary>
        public const string FullScreen = @"Full Screen";

        public const string FullScreenCh = @"全屏";

        /// <summary>
        /// 椎体矫正模式
        /// </summary>
        public const string CineSingle = @"Cine/Single";

        /// <summary>
        /// The slash is part of the key value.
        /// </summary>
        public const string CineSingleCh = @"电影/单帧";

        /// <summary>
        /// 椎体矫正模式
        /// </summary>
        public const string SyncDisplay = @"Sync Display";

        public const string SyncDisplayCh = @"同步显示";

        /// <summary>
        /// 椎体矫正模式
        /// </summary>
        public const string ImageReference = @"Image Reference";

        public const string ImageReferenceCh = @"参考图像";

        /// <summary>
        /// 椎体矫正模式
        /// </summary>
        public const string NeedleEnhance = @"Needle Enhance";

        /// <summary>
        /// None of the keys after this one has a Ch counterpart.
        /// </summary>
        public const string NeedleEnhanceCh = @"穿刺增强";

        /// <summary>
        /// TEE 根据此参数确定点击DAs按钮后默认显示的界面
        /// 视图的索引
        /// T或者P
        /// </summary>
        public const string TView = @"TView";

        /// <summary>
        /// 操作面板布局索引界面
        /// </summary>
        public const string BiopsyFunctionPanel = @"BiopsyFunctionPanel";

        /// <summary>
        /// 操作面板布局索引
        /// </summary>
        public const string ActiveCategory = @"ActiveCategory";

        /// <summary>
        /// 打开或关闭ECG界面
        /// </summary>
        public const string ECGFunctionPanel = @"ECGFunctionPanel";

        /// <summary>
        /// ECG界面操作面板开关状态
        /// </summary>
        public const string ECGFunctionPanelOn = @"ECGFunctionPanelOn";

        /// <summary>
        /// DopplerTrace界面操作面板开关状态
        /// </summary>
        public const string DopplerTraceFunctionPanel = @"DopplerTraceFunctionPanel";
    }
}
