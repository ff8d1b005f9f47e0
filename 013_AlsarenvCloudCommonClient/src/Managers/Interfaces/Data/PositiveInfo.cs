/*
 * Local database model on LocalDbModelBase that carries a Positive and a Negative string, both
 * settable by callers.
 */
using System;
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class PositiveInfo : LocalDbModelBase, IEquatable<OrganizationInfo>
    {
        private string All { get; set; }

        public string Positive { get; set; }

        public string Negative { get; set; }

        public bool Equals(OrganizationInfo other)
        {
            return true;
        }
    }
}
