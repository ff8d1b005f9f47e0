/*
 * Enumerates the two push modes, Audio (0, the default) and Video (1).
 */
namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public enum PushMode
    {
        Audio,
        Video,
    }
}
