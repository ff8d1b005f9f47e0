/*
 * Treats two ApiInfoViewModel values as equal when both are non-null and their Description strings
 * match, and hashes on Description so the hash agrees.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class ApiInfoCompare : IEqualityComparer<ApiInfoViewModel>
    {
        public bool Equals(ApiInfoViewModel x, ApiInfoViewModel y)
        {
            return x != null && y != null && x.Description == y.Description;
        }

        public int GetHashCode(ApiInfoViewModel obj)
        {
            return obj.Description.GetHashCode();
        }
    }
}
