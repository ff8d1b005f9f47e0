/*
 * Event arguments carrying one address, typed by the generic parameter constrained to IAddress.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class AddressArgs<T>: EventArgs where T : IAddress
    {
        public T Address { get; }

        public AddressArgs(T address)
        {
            Address = address;
        }
    }
}
