/*
 * Keeps its own singleton of the push configuration, with one-time defaults equal to the base
 * class's except a medium push resolution, plus the screen as video source, pushing on and preview
 * display off. Instance and Initianlize hide the base members, so which ones run depends on the
 * static type the caller uses.
 */
using System.IO;

namespace Alsaren.vCloud.Push.Configuration
{
    /// <summary>
    /// 集合推流分辨率为中等
    /// </summary>
    public class TestLivePushConfiguration : CombineSmartPushConfiguration
    {
        #region 单例

        /// <summary>
        /// This field is separate from the base class's, so TestLivePushConfiguration.Instance and
        /// CombineSmartPushConfiguration.Instance are two different objects.
        /// </summary>
        private static TestLivePushConfiguration _instance;
        // ReSharper disable once MemberHidesStaticFromOuterClass
        public static new TestLivePushConfiguration Instance => _instance ?? (_instance = new TestLivePushConfiguration());

        #endregion

        /// <summary>
        /// 初始化操作
        /// </summary>
        /// <param name="logPath"></param>
        /// <returns></returns>
        public new void Initianlize(string logPath)
        {
            // The flag is shared with the base class, so on one object only the first Initianlize
            // call, base or derived, applies its defaults.
            if (!IsInitianlized)
            {
                string pushLogPath = string.Empty;
                if (!string.IsNullOrEmpty(logPath))
                {
                    pushLogPath = Path.Combine(logPath, "vCloudPusher");
                }

                PushAppLogPath = pushLogPath;

                //默认推流模式为集合推流
                this.Mode = PushMode.CombineTerminal;

                //默认集合推流模式下 推流分辨率为中分辨率
                this.Resolution = ResolutionMode.Medium;

                this.CameraResolution = ResolutionMode.Medium;

                //默认情况下会开启预览视频流
                EnablePreviewImage = true;

                // 默认推屏幕视频源（暂时屏幕）
                this.PushDataSourceType = PushDataSourceType.Screen;

                //默认情况下会推流
                this.ShouldPushData = true;

                //默认情况下不预览图像
                ShowPreviewImage = false;

                IsInitianlized = true;
            }
        }
    }
}
