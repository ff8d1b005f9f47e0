namespace Alsaren.vCloud.Protocol.Infrastructures.CommonClass
{
    /// <summary>
    /// Lipomyoma sits between BIRads1 and BIRads2, so the numeric values do not follow BI-RADS
    /// order.
    /// </summary>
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
    }
}
