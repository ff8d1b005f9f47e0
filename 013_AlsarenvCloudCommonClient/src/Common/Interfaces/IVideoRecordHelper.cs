namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// 视频录制辅助
    /// </summary>
    public interface IVideoRecordHelper
    {
        /// <summary>
        /// 启动视频录制
        /// </summary>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <param name="frameRate">帧率</param>
        /// <param name="path">视频保存路径</param>
        void Start(int width, int height, int frameRate, string path);

        /// <summary>
        /// 停止视频录制
        /// </summary>
        void Stop();

        /// <summary>
        /// 添加图像数据
        /// </summary>
        void AddImage(int width, int height, byte[] data);
    }
}
