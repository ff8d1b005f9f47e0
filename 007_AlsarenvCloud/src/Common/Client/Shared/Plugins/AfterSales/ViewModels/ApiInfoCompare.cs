/*
 * Two ApiInfoViewModel items count as equal only when both are non-null and share a Description,
 * and hashing uses that Description alone.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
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
