/*
 * Immutable pair of a terminal bitmap and a camera bitmap, both typed as object and set only in
 * the constructor.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public class LiveBitmaps
    {
        public object TerminalBitmap { get; }

        public object CameraBitmap { get; }

        public LiveBitmaps(object terminalBitmap, object cameraBitmap)
        {
            TerminalBitmap = terminalBitmap;
            CameraBitmap = cameraBitmap;
        }
    }
}
