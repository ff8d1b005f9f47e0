/*
 * Holds one teaching image's bytes with an Id and a path as an IFileStorage item that is visible
 * only inside this assembly.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    internal class TeachingImageData : IFileStorage
    {
        #region Public Properties

        public string Id { get; set; }
        
        public byte[] ImageDatas { get; set; }

        public string Path { get; set; }
        #endregion
    }
}
