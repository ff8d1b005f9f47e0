namespace Alsaren.IUS.Common.Utilities.Executors
{
    /// <summary>
    /// 提供唯一标识
    /// </summary>
    public interface IIdContext
    {
        /// <summary>
        /// 身份标识
        /// </summary>
        string Id { get; }
    }
}
