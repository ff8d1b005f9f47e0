namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// A breast image: the side (Position, Left or Right) and the quadrant.
    /// </summary>
    public class BreastImageLocationInfo : ImageLocationInfo
    {
        public string Position { get; }
        public string Quadrant { get; }
        public BreastImageLocationInfo(string position, string quadrant)
        {
            Position = position;
            Quadrant = quadrant;
        }
    }
}
