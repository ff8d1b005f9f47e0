namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Holds only a placeholder at 100000, below every other tag block shown here (for example
    /// 180001, 210001, 400001).
    /// </summary>
    enum vCloudTagId
    {
        /// <summary>
        /// 无意义，无用冗余定义
        /// </summary>
        Dummy = 100000,
    }
}
