using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Remedical;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// represents the carotid
    /// </summary>
    public interface ICarotid : IFeature
    {
        /// <summary>
        /// 通过模型Id获取该记录下的所有终端存储的3D模型数据信息
        /// </summary>
        /// <param name="terminalRecordId">终端记录Id</param>
        IEnumerable<CarotidItem> GetCarotid3DModel(string terminalRecordId);

        /// <summary>
        /// 获取文件数据
        /// </summary>
        void GetFile(string fileName, string filePath);

        /// <summary>
        /// Overload that returns the file contents in memory instead of writing them to filePath.
        /// </summary>
        byte[] GetFile(string fileName);
    }



    
}
