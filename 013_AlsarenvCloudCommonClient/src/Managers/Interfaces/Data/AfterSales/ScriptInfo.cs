/*
 * Immutable record of a script's id, name, version, description and file token.
 */
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    public class ScriptInfo
    {
        public string ScriptId { get; }
        public string ScriptName { get; }
        public string ScriptVersion { get; }
        public string FileToken { get; }
        public string Description { get; }

        /// <summary>
        /// Description comes before version in the parameter list, so positional callers must keep
        /// that order.
        /// </summary>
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
