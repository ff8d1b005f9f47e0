namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// Intima measurement of the carotid AI: the posterior wall intima.
    /// </summary>
    public class IntimaResult
    {
        public IntimaInfo PostIntima { get; set; }
    }
}
