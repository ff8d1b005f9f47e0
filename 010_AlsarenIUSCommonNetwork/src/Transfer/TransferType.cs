/*
 * Element value kinds, numbered in declaration order from Empty as 0 to Id as 11.
 */
namespace Alsaren.IUS.Common.Network.Transfer
{
    public enum TransferType
    {
        Empty, 
        Integer,
        Long,
        Float,
        Double,
        Bool,
        String,
        DateTime,
        Binary,
        List,
        Dictionary,
        Id,
    }
}
