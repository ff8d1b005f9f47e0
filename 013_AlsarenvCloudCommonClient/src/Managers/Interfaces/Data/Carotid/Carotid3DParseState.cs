namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// Parse outcome for the 3D carotid data; the surface and model results are separate successes.
    /// </summary>
    public enum Carotid3DParseState
    {
        /// <summary>
        /// 重置
        /// </summary>
        ParseReset,
        /// <summary>
        /// 失败
        /// </summary>
        Fail,
        /// <summary>
        /// 表面成功
        /// </summary>
        ParseSurfaceSuccess,
        /// <summary>
        /// 实体模型成功
        /// </summary>
        ParseMdlSuccess
    }
}
