/*
 * Declares one operation that stores a display plugin exam image.
 */
using DisplayPlugin.Managers.Interfaces.Data;

namespace DisplayPlugin.Managers.Interfaces
{
    public interface IDisplayPluginLocalExamImageManager
    {     
        /// <summary>
        /// 存影像檔
        /// </summary>
        /// <param name="localExamImage"></param>
        void Store(IDisplayPluginExamImage localExamImage);
    }
}
