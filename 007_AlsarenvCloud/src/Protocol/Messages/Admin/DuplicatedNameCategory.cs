/*
 * Nine categories with fixed values 0 to 8, then two that count on implicitly.
 */
namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    public enum DuplicatedNameCategory
    {
        Admin = 0,
        Feature = 1,
        User = 2,
        Terminal = 3,
        Organization = 4,
        PosterConfig = 5,
        UserGroup = 6,
        DataPush = 7,
        PrinterDrive = 8,
        // Values the newer client code names.
        SerialNumber,
        /// <summary>
        /// SerialNumber follows PrinterDrive's explicit 8 and becomes 9, so UserName is 10.
        /// </summary>
        UserName,
    }
}
