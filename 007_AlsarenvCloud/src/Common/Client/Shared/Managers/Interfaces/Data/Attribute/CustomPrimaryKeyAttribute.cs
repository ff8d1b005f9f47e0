/*
 * Property-only marker attribute with no data, declared without an access modifier, so it is
 * internal to its assembly.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute
{
    [AttributeUsage(AttributeTargets.Property)]
    class CustomPrimaryKeyAttribute : System.Attribute
    {
        public CustomPrimaryKeyAttribute()
        {
        }
    }
}
