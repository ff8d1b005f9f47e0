/*
 * Remote-control message that carries only the sender fields inherited from RmControlMessage; its
 * concrete type alone sets it apart.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    [Serializable]
    public class ConnectMessage : RmControlMessage
    {
        public ConnectMessage()
        {
        }

        /// <summary>
        /// Chains to the base constructor, which restores the sender fields; this type has nothing
        /// else to read.
        /// </summary>
        protected ConnectMessage(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
