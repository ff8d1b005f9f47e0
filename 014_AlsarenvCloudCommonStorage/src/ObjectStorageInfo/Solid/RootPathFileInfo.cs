namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid
{
    /// <summary>
    /// UFile文件路径信息
    /// </summary>
    public class RootPathFileInfo
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string UFileName { get; set; }
        /// <summary>
        /// 根路径
        /// </summary>
        public string RootPath { get; set; }
    }
}
