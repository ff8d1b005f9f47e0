/*
 * Declares a feature that lists carotid 3D model items for a record and fetches files.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.IO;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ICarotid : IFeature
    {
        IEnumerable<CarotidItem> GetCarotid3DModel(string terminalRecordId);
        /// <summary>
        /// Synchronous and returns nothing. GetFileAsync returns the content as an IBuffer instead.
        /// </summary>
        void GetFile(string fileName, string filePath);
        System.Threading.Tasks.Task<IBuffer> GetFileAsync(string fileName);
    }
}
