namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// One measured intima; IntimaThick is in millimetres.
    /// </summary>
    public class IntimaInfo
    {
        public float IntimaThick { get; set; }
    }
}
