/*
 * Plain record of a user's id, name, nickname, full name and creation time, with no logic.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    public class TeachingUserInfoMessage
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string NickName { get; set; }

        public string FullName { get; set; }

        public DateTime CreateTime { get; set; }
    }
}
