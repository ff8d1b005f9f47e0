using System;
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales
{
    /// <summary>
    /// Patch valid between MinVersion and MaxVersion; both are held as strings.
    /// </summary>
    public class PatchInfo
    {
        public string PatchName { get; set; }

        public string MinVersion { get; set; }

        public string MaxVersion { get; set; }

        public string Description { get; set; }

        public string FilePath { get; }

        public DateTime CreateTime { get; }

        public int Size { get; }

        public string FileToken { get; }

        public string Id { get; set; }

        public bool IsSonopost { get; set; }

        /// <summary>
        /// Terminal type the patch is for, compared with TerminalDetail.Type (RemoteManagementManager). The patch
        /// messages of this protocol do not carry it, so it is empty unless set.
        /// </summary>
        public string TerminalType { get; set; }

        /// <summary>
        /// The patch belongs to the current task (only such patches are offered for a terminal).
        /// </summary>
        public bool IsMatchTask { get; set; }

        /// <summary>
        /// Describes a patch by its file token, so FilePath stays null.
        /// </summary>
        public PatchInfo(string id, string name, string minVersion, string maxVersion, string description, DateTime createTime, int size, string fileToken,bool isSonopost)
        {
            Id = id;
            PatchName = name;
            MinVersion = minVersion;
            MaxVersion = maxVersion;
            Description = description;
            CreateTime = createTime;
            Size = size;
            FileToken = fileToken;
            IsSonopost = isSonopost;
        }

        /// <summary>
        /// Describes a local patch file, so Id and FileToken stay null and CreateTime stays
        /// default.
        /// </summary>
        public PatchInfo(string name, string minVersion, string maxVersion, string description, int size, string filePath, bool isSonopost)
        {
            PatchName = name;
            MinVersion = minVersion;
            MaxVersion = maxVersion;
            Description = description;
            Size = size;
            FilePath = filePath;
            IsSonopost = isSonopost;
        }
    }
}
