/*
 * Identifies one field of a video's details, numbered explicitly 0 to 9, including both a poster
 * token and poster bytes.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public enum VideoDetailItemType
    {
        Title = 0,
        Duration = 1,
        Size = 2,
        Description = 3,
        Url = 4,
        Importance = 5,
        CreatorId = 6,
        Permissions = 7,
        PosterToken = 8,
        PosterByte = 9,
    }
}
