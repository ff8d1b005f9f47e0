/*
 * Mutable stored request record holding sender, message and handling status.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ApplyInfoBase : LocalDbModelBase
    {
        public string SenderId { get; set; }

        public string SenderName { get; set; }

        public byte[] SmallAvatar { get; set; }

        public string RequestMessage { get; set; }

        public ApplyStatus ApplyStatus { get; set; }

        public DateTime CreateTime { get; set; }

        /// <summary>
        /// New records start as Unhandle with CreateTime set to local DateTime.Now; both can be
        /// overwritten later.
        /// </summary>
        public ApplyInfoBase()
        {
            ApplyStatus = ApplyStatus.Unhandle;
            CreateTime = DateTime.Now;
        }
    }
}
