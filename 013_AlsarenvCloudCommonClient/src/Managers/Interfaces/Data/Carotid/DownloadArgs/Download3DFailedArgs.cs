using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid.DownloadArgs
{
    /// <summary>
    /// A carotid 3D file of the exam datum could not be had.
    /// </summary>
    public class Download3DFailedArgs : Download3DArgsBase
    {
        public Download3DFailedArgs(string examDataId) : base(examDataId)
        {
        }
    }
}
