/*
 * Describes a live data source by its type, id and display name. All three are set once in the
 * constructor and exposed read-only.
 */
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class LiveDataSourceInfo
    {
        public LiveDataSourceType LiveDataSourceType { get; }
        public string Id { get; }
        public string Name { get; }

        public LiveDataSourceInfo(LiveDataSourceType liveDataSourceType, string id, string name)
        {
            LiveDataSourceType = liveDataSourceType;
            Id = id;
            Name = name;
        }
    }
}
