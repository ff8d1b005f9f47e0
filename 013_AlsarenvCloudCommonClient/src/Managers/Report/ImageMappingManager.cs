/*
 * Holds, for the current user, a table that pairs report images with the storage tokens they were
 * uploaded under, kept as a JSON file in the account folder. SetUserId picks the file and loads
 * it, ConsultationReportUploader adds pairs and calls Save, and GetImageName looks up a token.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;

namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    public static class ImageMappingManager
    {
        private static string _userId = string.Empty;
        private static string _mappingFile;

        public static FileMapping ImageMapping = new FileMapping();

        /// <summary>
        /// Reloads only when the user id changes; calling again with the same id keeps the
        /// in-memory mapping. The file is ExamRecords/ImageMapping.json under the platform's
        /// account folder.
        /// </summary>
        public static void SetUserId(string userId)
        {
            if (!_userId.Equals(userId))
            {
                _userId = userId;
                _mappingFile = Path.Combine(
                    Path.Combine(AppManager.Instance.GetManager<IPlatformManager>().AccountIdFolder, "ExamRecords"),
                    "ImageMapping.json");
                Load();
            }
        }

        /// <summary>
        /// Write errors are logged, not thrown, so callers carry on with the in-memory mapping.
        /// </summary>
        public static void Save()
        {
            try
            {
                FileHelper.SaveToJsonFile(ImageMapping, _mappingFile);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SaveImageMapping exception:{e}");
            }
        }

        /// <summary>
        /// A file whose list is null gets an empty list. If reading throws, the error is logged and
        /// the previous mapping stays in place.
        /// </summary>
        private static void Load()
        {
            try
            {
                // When the file is missing the mapping starts empty.
                if (File.Exists(_mappingFile))
                {
                    ImageMapping = JsonHelper.GetModelFromJsonFile<FileMapping>(_mappingFile);
                    if (ImageMapping.ImageTokenMapping == null)
                    {
                        ImageMapping.ImageTokenMapping = new List<ImageTokenMapping>();
                    }
                }
                else
                {
                    ImageMapping = new FileMapping();
                    ImageMapping.ImageTokenMapping = new List<ImageTokenMapping>();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"LoadImageMapping exception:{e}");
            }
        }

        /// <summary>
        /// Linear search that returns the ImageName of the first entry with the token, or an empty
        /// string when none matches.
        /// </summary>
        public static string GetImageName(string fileToken)
        {
            foreach (var imageTokenMapping in ImageMapping.ImageTokenMapping)
            {
                if (imageTokenMapping.Token == fileToken)
                {
                    return imageTokenMapping.ImageName;
                }
            }

            return string.Empty;
        }
    }
}
