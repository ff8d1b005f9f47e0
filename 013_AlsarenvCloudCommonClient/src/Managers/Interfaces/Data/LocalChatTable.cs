/*
 * Local database record of a chat table, one-to-one or group, with its members. TableMembers is
 * marked CustomIgnore. Both constructors give it a new list, so it starts non-null.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class LocalChatTable : LocalDbModelBase, IFileStorage
    {
        #region  property

        /// <summary>
        /// 表的名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// masterId
        /// </summary>
        public string MasterId { get; set; }

        /// <summary>
        /// 是否是群聊
        /// </summary>
        public bool IsGroup { get; set; }

        /// <summary>
        /// 表上一次更新时间，用于寻找记录列表调用慢的问题 
        /// </summary>
        public DateTime LastUpdateTime { get; set; }

        #endregion

        /// <summary>
        /// 是否为课程通知 --服务器只有课程分享有该标签
        /// </summary>
        public bool IsCourse { get; set; }

        /// <summary>
        /// 表的成员
        /// </summary>
        [CustomIgnore]
        public IEnumerable<LocalTableMember> TableMembers{ get; set; }


        /// <summary>
        /// LocalChatTable带TableMembers参数的构造函数
        /// </summary>
        /// <param name="tableMembers"></param>
        public LocalChatTable(IEnumerable<LocalTableMember> tableMembers)
        {
            // Copies the given members into a new list, so later changes to the caller's sequence
            // do not show here; a null argument throws ArgumentNullException from the List
            // constructor.
            this.TableMembers = new List<LocalTableMember>(tableMembers);
        }


        /// <summary>
        /// LocalChatTable无参构造函数
        /// </summary>
        public LocalChatTable()
        {
            // Starts with an empty list, so code can enumerate the members of a table created
            // without any.
            this.TableMembers = new List<LocalTableMember>();
        }
    }
}
