/*
 * Report image kinds with explicit values starting at 1, so zero matches no member.
 */
namespace Alsaren.vCloud.Protocol.Infrastructures
{
    public enum ImageType
    {
        Local = 1,

        Ob = 2,

        WorkSheet = 3,

        Remote = 4,

        DigitalSignature = 5
    }
}
