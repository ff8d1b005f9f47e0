/*
 * Parse states for 3D data: reset, failure, or success for surface or Mdl data.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid
{
    public enum Carotid3DParseState
    {
        ParseReset = 0,
        Fail = 1,
        ParseSurfaceSuccess = 2,
        ParseMdlSuccess = 3,
    }
}
