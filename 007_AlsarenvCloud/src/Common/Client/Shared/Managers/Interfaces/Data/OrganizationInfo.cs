/*
 * Stores an organization's name, description and location. DisplayName prefers the description.
 * Equality compares the five text fields but not Id, so two organizations with identical text but
 * different Ids are equal. The == and != operators use the same comparison, and the hash mixes
 * exactly those five fields.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class OrganizationInfo : LocalDbModelBase, IEquatable<OrganizationInfo>
    {
        public OrganizationInfo()
        {
        }

        public OrganizationInfo(string id, string name)
        {
            Id = id;
            OrganizationName = name;
        }

        /// <summary>
        /// Mind the order: the id comes first and the organization name fifth, after the province
        /// name. Swapping positional arguments silently stores values in the wrong properties.
        /// </summary>
        public OrganizationInfo(string organizationId, string description, string countryName, string provinceName, string organizationName, string cityName)
        {
            OrganizationName = organizationName;
            Description = description;
            CountryName = countryName;
            ProvinceName = provinceName;
            CityName = cityName;
            Id = organizationId;
        }

        public string Description { get; set; }

        public string CountryName { get; set; }

        public string ProvinceName { get; set; }

        public string CityName { get; set; }

        public string OrganizationName { get; set; }

        [CustomIgnore]
        public string DisplayName
        {
            get
            {
                // A null, empty or whitespace-only description falls back to OrganizationName, so
                // description "  " with name "N" shows "N".
                if (!string.IsNullOrWhiteSpace(Description)) return Description;
                return OrganizationName;
            }
        }

        public bool Equals(OrganizationInfo other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // string.Equals is ordinal and case-sensitive, and treats two nulls as equal.
            return string.Equals(Description, other.Description)
                   && string.Equals(ProvinceName, other.ProvinceName)
                   && string.Equals(CityName, other.CityName)
                   && string.Equals(OrganizationName, other.OrganizationName) && string.Equals(CountryName, other.CountryName);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type matching keeps a subclass instance from equaling a base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((OrganizationInfo) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies the running hash by 397 and XORs in the next field's hash,
                // using 0 for a null field. Every field used also takes part in Equals, so equal
                // objects produce equal hashes.
                var hashCode = Description != null ? Description.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (ProvinceName != null ? ProvinceName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (CityName != null ? CityName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (OrganizationName != null ? OrganizationName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (CountryName != null ? CountryName.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// The two-argument call is the static object.Equals: true when both are null, false when
        /// only one is, otherwise the virtual Equals(object) above.
        /// </summary>
        public static bool operator ==(OrganizationInfo left, OrganizationInfo right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(OrganizationInfo left, OrganizationInfo right)
        {
            return !Equals(left, right);
        }
    }
}
