/*
 * Contract with a single call that tries to release the camera.
 */
namespace vCloud.Utils.Interfaces
{
    public interface ICameraUtil
    {
        void TryReleaseCamera();
    }
}
