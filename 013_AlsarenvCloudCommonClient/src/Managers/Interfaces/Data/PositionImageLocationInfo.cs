namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// An image located by a group of positions and the position in it.
    /// </summary>
    public class PositionImageLocationInfo : ImageLocationInfo
    {
        public object Group { get; }
        public string Position { get; }
        public PositionImageLocationInfo(object group, string position)
        {
            Group = group;
            Position = position;
        }
    }
}
