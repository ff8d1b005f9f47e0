/*
 * Generic event data carrying one address, typed by any T that implements IAddress.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class AddressArgs<T> : EventArgs where T : IAddress
    {
        public T Address { get; }

        public AddressArgs(T address)
        {
            Address = address;
        }
    }
}
