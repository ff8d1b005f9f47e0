/*
 * A named feature whose equality and hash depend on Name alone. Two instances with different Ids
 * but the same Name are equal and collide in sets and dictionaries.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class Feature : LocalDbModelBase, IEquatable<Feature>
    {
        public string Name { get; set; }

        public Feature(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public Feature()
        {
        }

        /// <summary>
        /// Two features with null names compare equal through string.Equals.
        /// </summary>
        public bool Equals(Feature other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact-type check means an instance of a derived class never equals a plain
            // Feature.
            if (obj.GetType() != GetType()) return false;
            return Equals((Feature) obj);
        }


        public override int GetHashCode()
        {
            return Name != null ? Name.GetHashCode() : 0;
        }

        /// <summary>
        /// The two-argument Equals here is the static object.Equals. It handles null on either side
        /// before calling the override.
        /// </summary>
        public static bool operator ==(Feature left, Feature right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Feature left, Feature right)
        {
            return !Equals(left, right);
        }
    }
}
