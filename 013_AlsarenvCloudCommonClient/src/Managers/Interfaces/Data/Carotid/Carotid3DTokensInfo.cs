using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// The file tokens of an exam datum carotid 3D model (surface and model file); Id is the exam data id.
    /// </summary>
    public class Carotid3DTokensInfo : IFileStorage
    {
        public string Id { get; set; }
        public string SurfaceFileToken { get; set; }
        public string MdlFileToken { get; set; }
    }
}
