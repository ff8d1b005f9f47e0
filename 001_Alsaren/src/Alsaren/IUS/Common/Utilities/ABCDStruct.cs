/*
 * Plain value type grouping four unsigned 32-bit integers named A to D.
 */
namespace Alsaren.IUS.Common.Utilities
{
    /// <summary>
    /// A,B,C,D结构
    /// </summary>
    struct ABCDStruct
    {
        public uint A;
        public uint B;
        public uint C;
        public uint D;
    }
}
