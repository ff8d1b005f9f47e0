namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// The carotid AI measurement of an exam datum (a JSON document of the server): intima and plaque results.
    /// </summary>
    public class CarotidAIMeasureResult
    {
        public IntimaResult IntimaResult { get; set; } = new IntimaResult();
        public PlaqueResult PlaqueResult { get; set; } = new PlaqueResult();
    }
}
