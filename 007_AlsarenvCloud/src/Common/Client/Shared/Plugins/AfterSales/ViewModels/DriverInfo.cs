/*
 * Plain record describing a driver. Equality uses Class, Version, Manufacturer and Name, compared
 * without regard to case; Path and HasDigitalSignature play no part in it.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class DriverInfo
    {
        public string Class { get; set; }

        public string Manufacturer { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public string Version { get; set; }

        public bool HasDigitalSignature { get; set; }

        /// <summary>
        /// Only reached from Equals(object) after the type check, so other is non-null here.
        /// </summary>
        protected bool Equals(DriverInfo other)
        {
            return string.Equals(Class, other.Class, StringComparison.OrdinalIgnoreCase) && string.Equals(Version, other.Version, StringComparison.OrdinalIgnoreCase) && string.Equals(Manufacturer, other.Manufacturer, StringComparison.OrdinalIgnoreCase) && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is DriverInfo info && Equals(info);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same four fields with the same case-insensitive comparer, so drivers
                // that compare equal get equal hash codes. A null field adds 0, and unchecked lets
                // the multiply by 397 wrap around instead of throwing.
                int hashCode = Class != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Class) : 0;
                hashCode = (hashCode * 397) ^ (Version != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Version) : 0);
                hashCode = (hashCode * 397) ^ (Manufacturer != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Manufacturer) : 0);
                hashCode = (hashCode * 397) ^ (Name != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Name) : 0);
                return hashCode;
            }
        }
    }
}
