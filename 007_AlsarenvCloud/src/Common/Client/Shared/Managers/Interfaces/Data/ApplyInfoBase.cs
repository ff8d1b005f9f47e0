/*
 * Base record for an incoming request stored locally, holding sender, avatar, message and handling
 * status.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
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
        /// Every new request starts as unhandled and stamped with the local creation time.
        /// </summary>
        public ApplyInfoBase()
        {
            ApplyStatus = ApplyStatus.Unhandle;
            CreateTime = DateTime.Now;
        }
    }
}
