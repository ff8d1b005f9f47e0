namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid.DownloadArgs
{
    /// <summary>
    /// Which 3D data set is being downloaded: the surface or the model.
    /// </summary>
    public enum Carotid3DType
    {
        /// <summary>
        /// 表面
        /// </summary>
        Surface,

        /// <summary>
        /// 模型
        /// </summary>
        Mdl
    }
}
