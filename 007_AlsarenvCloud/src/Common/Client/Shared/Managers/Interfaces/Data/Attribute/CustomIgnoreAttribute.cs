/*
 * Marker attribute with no data, allowed only on properties; its presence alone is the signal.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute
{
    [AttributeUsage(AttributeTargets.Property)]
    public class CustomIgnoreAttribute : System.Attribute
    {
        public CustomIgnoreAttribute()
        {
        }
    }
}
