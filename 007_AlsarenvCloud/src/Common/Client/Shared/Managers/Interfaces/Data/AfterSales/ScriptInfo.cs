/*
 * Immutable description of a script, identified by id and file token; note the constructor takes
 * the description before the version, unlike the property order.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    public class ScriptInfo
    {
        public string ScriptId { get; }

        public string ScriptName { get; }

        public string ScriptVersion { get; }

        public string FileToken { get; }

        public string Description { get; }

        public ScriptInfo(string id, string name, string description, string version, string fileToken)
        {
            ScriptId = id;
            ScriptName = name;
            Description = description;
            ScriptVersion = version;
            FileToken = fileToken;
        }
    }
}
