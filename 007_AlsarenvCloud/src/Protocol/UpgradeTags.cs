/*
 * Defines UpgradeTag, which turns an UpgradeTagId member into a MessageTag, and UpgradeTags, which
 * holds the upgrade protocol's tags as static properties. Each tag's numeric id is the enum value
 * and its name is the enum member's name. UpgradeTags.InitializeTags creates each tag once,
 * guarded by a private flag that is set after the last assignment. Until it runs, every property
 * is null.
 */
namespace Alsaren.vCloud.Protocol
{
    using Alsaren.IUS.Common.Transfer;
#pragma warning disable RECS0122
    class UpgradeTag : MessageTag
    {
        /// <summary>
        /// Renaming an UpgradeTagId member changes the name string passed to the base, and
        /// renumbering it changes the id. For UpgradeTagId.Version the name passed is "Version".
        /// </summary>
        public UpgradeTag(UpgradeTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        {}
    }

    class UpgradeTags
    {
        private static bool _initialized;

        public static MessageTag GetUpgradeVersion { get; private set; }
        public static MessageTag GetUpgradeVersionResult { get; private set; }
        public static MessageTag GetUpgradeFileData { get; private set; }
        public static MessageTag GetUpgradeFileDataResult { get; private set; }
        public static MessageTag UpgradePlatform { get; private set; }
        public static MessageTag UpgradeType { get; private set; }
        public static MessageTag UpgradeUrl { get; private set; }
        public static MessageTag Version { get; private set; }
        public static MessageTag FileData { get; private set; }

        public static MessageTag GetVersionDescription { get; private set; }
        public static MessageTag GetVersionDescriptionResult { get; private set; }
        public static MessageTag VersionDescription { get; private set; }

        public static MessageTag FileMD5 { get; private set; }

        public static MessageTag ServerTime { get; private set; }

        /// <summary>
        /// FileData and FileMD5 are both Binary, Version is a String and not a number, and
        /// ServerTime is a DateTime. A repeated call returns without reassigning anything.
        /// </summary>
        internal static void InitializeTags()
        {
            if (!_initialized)
            {
                GetUpgradeVersion = new UpgradeTag(UpgradeTagId.GetUpgradeVersion, TransferType.Dictionary);
                GetUpgradeVersionResult = new UpgradeTag(UpgradeTagId.GetUpgradeVersionResult, TransferType.Dictionary);
                GetUpgradeFileData = new UpgradeTag(UpgradeTagId.GetUpgradeFileData, TransferType.Dictionary);
                GetUpgradeFileDataResult = new UpgradeTag(UpgradeTagId.GetUpgradeFileDataResult, TransferType.Dictionary);
                UpgradePlatform = new UpgradeTag(UpgradeTagId.UpgradePlatform, TransferType.Integer);
                UpgradeType = new UpgradeTag(UpgradeTagId.UpgradeType, TransferType.Integer);
                UpgradeUrl = new UpgradeTag(UpgradeTagId.UpgradeUrl, TransferType.String);
                Version = new UpgradeTag(UpgradeTagId.Version, TransferType.String);
                FileData = new UpgradeTag(UpgradeTagId.FileData, TransferType.Binary);
                FileMD5 = new UpgradeTag(UpgradeTagId.FileMD5, TransferType.Binary);

                GetVersionDescription = new UpgradeTag(UpgradeTagId.GetVersionDescription, TransferType.Dictionary);
                GetVersionDescriptionResult = new UpgradeTag(UpgradeTagId.GetVersionDescriptionResult, TransferType.Dictionary);
                VersionDescription = new UpgradeTag(UpgradeTagId.VersionDescription, TransferType.String);

                ServerTime = new UpgradeTag(UpgradeTagId.ServerTime, TransferType.DateTime);

                // This is set last, so a constructor that throws leaves the flag false, and the
                // next call starts over.
                _initialized = true;
            }
        }
    }
}
