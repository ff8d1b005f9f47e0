/*
 * Kinds of data a transfer element carries, numbered from Empty at zero.
 */
namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 基本单元的数据类型
    /// </summary>
    public enum TransferType
    {
        Empty = 0,
        Integer,
        Long,
        Float,
        Double,
        Bool,
        String,
        DateTime,
        Binary,
        List,
        Dictionary
    };
}
