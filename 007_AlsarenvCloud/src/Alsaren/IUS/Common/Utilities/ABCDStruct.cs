/*
 * Four unsigned 32-bit words grouped as one mutable value type.
 */
namespace Alsaren.IUS.Common.Utilities
{
    internal struct ABCDStruct
    {
        public uint A;

        public uint B;

        public uint C;

        public uint D;
    }
}
