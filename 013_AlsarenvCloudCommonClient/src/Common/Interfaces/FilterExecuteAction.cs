/*
 * Tells a filter run to fetch either the latest records or more records.
 */
namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public enum FilterExecuteAction
    {
        SearchLatestRecords,

        SearchMoreRecords
    }
}
