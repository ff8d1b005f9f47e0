/*
 * Holds the shared MessageTags for storing and fetching files, as static properties that
 * InitializeTags fills once with StorageTag instances built from StorageTagId values. They stay
 * null until that call, and a private flag turns repeat calls into no-ops.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Not declared static, unlike ReportTags, but all its members are static, so tags are read
    /// through the class name.
    /// </summary>
    internal class StorageTags
    {
        public static MessageTag FileToken { get; private set; }

        public static MessageTag FileData { get; private set; }

        public static MessageTag StoreFile { get; private set; }

        public static MessageTag StoreFileSuccess { get; private set; }

        public static MessageTag GetFile { get; private set; }

        public static MessageTag GetFileSuccess { get; private set; }

        #region GetFiles

        public static MessageTag FileTokens { get; private set; }

        public static MessageTag FileType { get; private set; }

        public static MessageTag Index { get; private set; }

        public static MessageTag Count { get; private set; }

        public static MessageTag GetFiles { get; private set; }

        public static MessageTag GetFilesSuccess { get; private set; }

        public static MessageTag FileDatas { get;private set; }

        #endregion

        private static bool _initialized;

        internal static void InitializeTags()
        {
            if(!_initialized)
            {
                FileToken=new StorageTag(StorageTagId.FileToken, TransferType.String);
                // FileData is the only Binary tag here; the request and Success tags around it are
                // Dictionaries.
                FileData=new StorageTag(StorageTagId.FileData, TransferType.Binary);
                StoreFile=new StorageTag(StorageTagId.StoreFile, TransferType.Dictionary);
                StoreFileSuccess=new StorageTag(StorageTagId.StoreFileSuccess, TransferType.Dictionary);
                GetFile=new StorageTag(StorageTagId.GetFile, TransferType.Dictionary);
                GetFileSuccess=new StorageTag(StorageTagId.GetFileSuccess, TransferType.Dictionary);

                // FileTokens and FileDatas are Lists, while FileType, Index and Count are
                // Integers.
                FileTokens=new StorageTag(StorageTagId.FileTokens, TransferType.List);
                FileType=new StorageTag(StorageTagId.FileType, TransferType.Integer);
                Index=new StorageTag(StorageTagId.Index, TransferType.Integer);
                Count=new StorageTag(StorageTagId.Count, TransferType.Integer);

                GetFiles = new StorageTag(StorageTagId.GetFiles, TransferType.Dictionary);

                GetFilesSuccess = new StorageTag(StorageTagId.GetFilesSuccess, TransferType.Dictionary);

                FileDatas = new StorageTag(StorageTagId.FileDatas, TransferType.List);

                // Set only after all thirteen tags exist; an exception above leaves it false, so a
                // later call starts over.
                _initialized = true;
            }
        }
    }
}
