/*
 * Ways to shape text from audio; Raw is zero and is the default StartRecord uses.
 */
namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public enum AudioToTextMode
    {
        Raw,

        CommaToSimicolon,

        FullStopToSimicolonAndLineFeed
    }
}
