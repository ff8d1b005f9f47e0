/*
 * Image model subtype for logos; it adds no members of its own.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class LogoImage : ImageModel
    {
        public LogoImage()
        {
        }
    }
}
