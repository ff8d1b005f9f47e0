namespace DisplayPlugin.Managers.Interfaces
{
    public interface IDisplayPluginSetting
    {
        /// <summary>
        /// 是否自動播放Cine
        /// </summary>
        bool AutoPlayCine { get; }

        /// <summary>
        /// 是否自動切影片
        /// </summary>
        bool AutoDivideVideo { get; }

        bool AIDiagnosis { get; }

        /// <summary>
        /// Cine轉圈速率
        /// 單位為毫秒
        /// </summary>
        int CineInterval { get; }

        /// <summary>
        /// Cine轉圈模式
        /// </summary>
        Data.VidCinePlayMode CinePlayMode { get; }

        string Language { get; }

        /// <summary>
        /// 連續圖(非動態)
        /// 是否使用高畫質
        /// </summary>
        Data.VidImageQuality ImageQuelity { get; }

        string LoggerPath { get; }
    }
}
