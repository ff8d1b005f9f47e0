/*
 * Holds one exam item as a local database record with a description and the Id of its owning
 * package.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ExamItem : LocalDbModelBase
    {
        /// <summary>
        /// 所屬檢查包代號
        /// </summary>
        public string PackageId { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
    }
}
