/*
 * A MessageTag whose id and description both come from a SystemTagId value.
 */
namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 系统运行过程中需要用到的标签信息以及对应的数据结构。
    /// </summary>
    class SystemTag: MessageTag
    {
        public SystemTag(SystemTagId tagId,TransferType type)
            :base((int)tagId,tagId.ToString(),type)
        {
            
        }

    }
}
