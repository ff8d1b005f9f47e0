/*
 * Keeps course images and one course-extensions JSON file in a Course folder under the account
 * folder. Images are stored as Id plus .png and read back by that same Id. The extensions object
 * is written to and read from the fixed CourseExtension.txt file. Get, GetAll and the Delete
 * methods pick the file by the requested or passed type, and every path is built from
 * _courseFolder, so OnInitialize has to run first.
 */
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    internal class CourseStorage : StorageBase
    {
        private const string ImageExtension = ".png";
        private const string CourseExtension = "CourseExtension.txt";

        private string _courseFolder;

        protected override void OnInitialize()
        {
            _courseFolder = Path.Combine(PlatformManager.AccountIdFolder, "Course");
            CreateFolderIfNotExist(_courseFolder);
        }

        public override void Store<T>(T model)
        {
            if (model is CourseImageData courseImageData)
            {
                // Id "c7" maps to Course/c7.png; Get and both Delete overloads rebuild this same
                // name.
                var path = Path.Combine(_courseFolder, courseImageData.Id + ImageExtension);
                var data = courseImageData.ImageDatas;

                // for query purpose
                courseImageData.Path = path;

                // The path is set on the model even when there are no bytes; in that case nothing
                // is written and any earlier file stays.
                if (data != null && data.Any())
                {
                    FileHelper.SaveFile(path, data);
                }
            }

            if (model is CourseExtensions courseExtension)
            {
                var path = Path.Combine(_courseFolder, CourseExtension);
                var values = courseExtension.Values;

                // An extensions object with null or no values is not written, so a previous JSON
                // file, if any, is kept.
                if (values != null && values.Any())
                {
                    FileHelper.SaveToJsonFile(courseExtension, path);
                }
            }
        }

        public override T Get<T>(string key)
        {
            // The branch is chosen by the requested type; any T other than these two course types
            // falls through to null.
            if (typeof(T) == typeof(CourseImageData))
            {
                var path = Path.Combine(_courseFolder, key + ImageExtension);
                if (File.Exists(path))
                {
                    var data = File.ReadAllBytes(path);
                    var courseImage = new CourseImageData()
                    {
                        Id = key,
                        ImageDatas = data,
                        Path = path
                    };
                    return courseImage as T;
                }
            }
            else
            {
                if (typeof(T) == typeof(CourseExtensions))
                {
                    var courseFiles = GetFilesByPath(_courseFolder);
                    // For extensions the key is ignored, and the file is found by a name that
                    // contains CourseExtension.txt rather than by an exact match.
                    var file = courseFiles.FirstOrDefault(f => f.Name.Contains(CourseExtension));
                    if (file != null)
                    {
                        var extension = JsonHelper.GetModelFromJsonFile<CourseExtensions>(file.FullName);
                        if (extension != null)
                        {
                            return extension as T;
                        }
                    }
                }
            }
            // Also reached when the file is missing or the JSON read gives null.
            return null;
        }

        /// <summary>
        /// Reads every file in the folder as an image, except the extension JSON file, and the
        /// result is only non-null when T is CourseImageData.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<T> GetAll<T>()
        {
            var files = GetFilesByPath(_courseFolder);

            var images = new System.Collections.Generic.List<CourseImageData>();

            foreach (var file in files)
            {
                // Only the exact extension file name is skipped; every other file, whatever its
                // extension, is read as image bytes.
                if (file.Name == CourseExtension)
                {
                    continue;
                }

                var data = File.ReadAllBytes(file.FullName);
                // The Id comes from the file name without its extension, so c7.png gives c7; Path
                // is left unset here, unlike in Get.
                var image = new CourseImageData()
                {
                    Id = Path.GetFileNameWithoutExtension(file.FullName),
                    ImageDatas = data
                };
                images.Add(image);
            }

            return images as System.Collections.Generic.IEnumerable<T>;
        }

        public override void Delete<T>(T model)
        {
            if (model is CourseImageData courseImageData)
            {
                var path = Path.Combine(_courseFolder, courseImageData.Id + ImageExtension);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }

            if (model is CourseExtensions courseExtension)
            {
                var path = Path.Combine(_courseFolder, CourseExtension);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }

        /// <summary>
        /// The id is always treated as an image Id whatever T is, so this overload cannot remove
        /// the extensions file; a null or empty id does nothing.
        /// </summary>
        public override void Delete<T>(string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                var path = Path.Combine(_courseFolder, id + ImageExtension);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }
    }
}
