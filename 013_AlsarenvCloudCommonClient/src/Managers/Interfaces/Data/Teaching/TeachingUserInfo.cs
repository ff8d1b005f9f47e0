/*
 * A teaching-side account built from an optional id, name, nickname and full name, with a creation
 * time that can be set.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    public class TeachingUserInfo : AccountModelBase
    {
        #region Construct
        public TeachingUserInfo(string id = "", string name = "", string nickName = "", string fullName = "")
        {
            Id = id;
            Name = name;
            NickName = nickName;
            FullName = fullName;
        }
        #endregion

        #region Proporties
        public DateTime CreateTime { get; set; }
        #endregion
    }
}
