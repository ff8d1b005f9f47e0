/*
 * Label values with no explicit numbers, so each member's value is its position counted from zero.
 */
namespace Alsaren.vCloud.Protocol.Infrastructures.CommonClass
{
    public enum AILabelEnum
    {
        BIRads1,
        Lipomyoma,
        BIRads2,
        BIRads3,
        BIRads4A,
        BIRads4B,
        BIRads4C,
        BIRads5,
        // Values the newer client code names.
        BIRADS1,
        BIRADS2,
        BIRADS3,
        BIRADS4A,
        BIRADS4B,
        BIRADS4C,
        BIRADS5,
        Lipoma,
        None,
        背景层,
    }
}
