/*
 * Holds driver details with value equality over class, version, manufacturer and name, ignoring
 * case, and a hash code that matches it.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class DriverInfo
    {
        #region Public Properties

        public string Class { get; set; }

        public string Manufacturer { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public string Version { get; set; }

        public bool HasDigitalSignature { get; set; }

        protected bool Equals(DriverInfo other)
        {
            // Path and HasDigitalSignature are ignored, so drivers named "Printer" and "PRINTER"
            // with the other three fields equal compare equal even at different paths.
            return string.Equals(Class, other.Class, StringComparison.OrdinalIgnoreCase) && string.Equals(Version, other.Version, StringComparison.OrdinalIgnoreCase) && string.Equals(Manufacturer, other.Manufacturer, StringComparison.OrdinalIgnoreCase) && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is DriverInfo && Equals((DriverInfo) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same case-insensitive comparison and fields as Equals, so equal
                // instances hash equally. A null field adds 0.
                var hashCode = (Class != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Class) : 0);
                // Multiplying by 397 before each XOR makes field order matter. Unchecked lets the
                // product wrap on overflow instead of throwing.
                hashCode = (hashCode * 397) ^ (Version != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Version) : 0);
                hashCode = (hashCode * 397) ^ (Manufacturer != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Manufacturer) : 0);
                hashCode = (hashCode * 397) ^ (Name != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Name) : 0);
                return hashCode;
            }
        }
        #endregion
    }
}
