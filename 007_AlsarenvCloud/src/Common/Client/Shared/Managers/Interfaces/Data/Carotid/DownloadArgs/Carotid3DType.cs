/*
 * Kind of carotid 3D data being downloaded: Surface or Mdl.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid.DownloadArgs
{
    public enum Carotid3DType
    {
        Surface,
        Mdl
    }
}
