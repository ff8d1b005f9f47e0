/*
 * Keeps a training course's images and extension data as plain files under the account's Course
 * folder, and reports that it is not cloud storage. Course images live at Course/{Id}.png, course
 * extensions as JSON files named by the bare Id in the same folder, and background images at
 * Course/BackgroundImages/{Id}.png. Store, Get, GetAll and both Delete overloads each pick one of
 * these three layouts by the model type, so every method must use the same path rule for a record
 * to round-trip. OnInitialize must run first, because it sets the root folder that all other paths
 * start from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
	/// <summary>
	/// 儲存訓練的Course
	/// </summary>
	internal class CourseStorage : StorageBase
	{
		private const string ImageExtension = ".png";
		private const string BackgroundImageFolderName = "BackgroundImages";
		/// <summary>
		/// Set by OnInitialize and null until then.
		/// </summary>
		private string _courseFolder;

		protected override bool IsOnCloudStorage => false;

		public override string GetRootPath => _courseFolder;


		protected override void OnInitialize()
		{
			// Both folders are created here so that Store never has to create a directory before
			// saving.
			_courseFolder = Path.Combine(PlatformManager.AccountIdFolder, "Course");
			CreateFolderIfNotExist(_courseFolder);
			var backgroundFolder = Path.Combine(_courseFolder, BackgroundImageFolderName);
			CreateFolderIfNotExist(backgroundFolder);
		}

		public override void Store<T>(T model)
		{
			// The three type checks below are separate ifs, not else-ifs, and a model that matches
			// none of them is ignored without error.
			var courseImageData = model as CourseImageData;
			if (courseImageData != null)
			{
				var folderPath = Path.Combine(_courseFolder, courseImageData.Id + ImageExtension);
				byte[] image = courseImageData.ImageDatas;
				// Path is set even when there are no bytes, so the caller still gets the location
				// where Get will look for this Id.
				courseImageData.Path = folderPath;
				if (image != null && image.Any())
				{
					FileHelper.SaveFile(folderPath, image);
				}
			}

			var courseExtension = model as CourseExtensions;
			if (courseExtension != null)
			{
				// Extension files have no file extension, so Id "abc" is saved as Course/abc next
				// to the image Course/abc.png.
				var path = Path.Combine(_courseFolder, courseExtension.Id);
				if (courseExtension.Content != null)
				{
					FileHelper.SaveToJsonFile(courseExtension, path);
				}
			}

			var background = model as CourseBackgroundImageData;
			if (background != null)
			{
				var folderPath = Path.Combine(_courseFolder, BackgroundImageFolderName, background.Id + ImageExtension);
				// An existing background file is kept as it is: only Path is filled in, and the
				// new bytes are not written.
				if (File.Exists(folderPath))
				{
					background.Path = folderPath;
					return;
				}
				byte[] image = background.ImageDatas;
				background.Path = folderPath;
				if (image != null && image.Any())
				{
					FileHelper.SaveFile(folderPath, image);
				}
			}
		}

		public override T Get<T>(string key)
		{
			if (typeof(T) == typeof(CourseImageData))
			{
				var path = Path.Combine(_courseFolder, key + ImageExtension);
				if (File.Exists(path))
				{
					byte[] bites = File.ReadAllBytes(path);
					return new CourseImageData() { Id = key, ImageDatas = bites, Path = path } as T;
				}
			}

			if (typeof(T) == typeof(CourseExtensions))
			{
				// Matches the exact file name, so only an extensionless extension file with that
				// Id is found, never an image such as key.png.
				var file = GetFilesByPath(_courseFolder).FirstOrDefault(f => f.Name == key);
				if (file != null)
				{
					CourseExtensions model = JsonHelper.GetModelFromJsonFile<CourseExtensions>(file.FullName);
					if (model != null)
					{
						return model as T;
					}
				}
			}

			if (typeof(T) == typeof(CourseBackgroundImageData))
			{
				var path = Path.Combine(_courseFolder, BackgroundImageFolderName, key + ImageExtension);
				if (File.Exists(path))
				{
					byte[] bites = File.ReadAllBytes(path);
					return new CourseBackgroundImageData() { Id = key, ImageDatas = bites, Path = path } as T;
				}
			}

			// Returns null for a missing file or for a type not handled above.
			return default;
		}

		public override IEnumerable<T> GetAll<T>()
		{
			if (typeof(T) == typeof(CourseImageData))
			{
				var allFileInfo = GetFilesByPath(_courseFolder);
				List<CourseImageData> courses = new List<CourseImageData>();
				foreach (var fileInfo in allFileInfo)
				{
					// The comparison is case-sensitive, so a file named a.PNG is not returned;
					// extension JSON files are skipped here too.
					if (fileInfo.Extension != ImageExtension)
					{
						continue;
					}

					byte[] data = File.ReadAllBytes(fileInfo.FullName);
					// Path is left unset here, unlike in Get.
					var course = new CourseImageData()
					{
						Id = Path.GetFileNameWithoutExtension(fileInfo.FullName),
						ImageDatas = data,
					};
					courses.Add(course);
				}

				return courses as IEnumerable<T>;
			}

			else if (typeof(T) == typeof(CourseBackgroundImageData))
			{
				var allFileInfo = GetFilesByPath(Path.Combine(_courseFolder, BackgroundImageFolderName));
				List<CourseBackgroundImageData> rseult = new List<CourseBackgroundImageData>();
				foreach (var fileInfo in allFileInfo)
				{
					// Files whose names begin with "Background" are skipped, as is anything that
					// does not end in .png.
					if (fileInfo.Name.StartsWith("Background") || fileInfo.Extension != ImageExtension)
					{
						continue;
					}

					byte[] data = File.ReadAllBytes(fileInfo.FullName);
					var course = new CourseBackgroundImageData()
					{
						Id = Path.GetFileNameWithoutExtension(fileInfo.FullName),
						ImageDatas = data,
						Path = fileInfo.FullName,
					};
					rseult.Add(course);
				}

				return rseult as IEnumerable<T>;
			}

			// Other types give an empty list rather than an error.
			return new List<T>();
		}

		public override void Delete<T>(T model)
		{
			var courseImageData = model as CourseImageData;
			if (courseImageData != null)
			{
				var path = Path.Combine(_courseFolder, courseImageData.Id + ImageExtension);
				if (File.Exists(path))
				{
					File.Delete(path);
				}
			}

			var courseExtension = model as CourseExtensions;
			if (courseExtension != null)
			{
				var path = Path.Combine(_courseFolder, courseExtension.Id);
				if (File.Exists(path))
				{
					File.Delete(path);
				}
			}

			var background = model as CourseBackgroundImageData;
			if (background != null)
			{
				var path = Path.Combine(_courseFolder, BackgroundImageFolderName, background.Id +  ImageExtension);
				if (File.Exists(path))
				{
					File.Delete(path);
				}
			}
		}

		/// <summary>
		/// The path starts as the course image path, so any type other than CourseExtensions or
		/// CourseBackgroundImageData deletes Course/{id}.png; a null or empty id does nothing.
		/// </summary>
		public override void Delete<T>(string id)
		{
			if (!string.IsNullOrEmpty(id))
			{
				var path = Path.Combine(_courseFolder, id + ImageExtension);
				if (typeof(T) == typeof(CourseExtensions))
				{
					path = Path.Combine(_courseFolder, id);
				}
				else if (typeof(T) == typeof(CourseBackgroundImageData))
				{
					path = Path.Combine(_courseFolder, BackgroundImageFolderName, id + ImageExtension);
				}
				if (File.Exists(path))
				{
					File.Delete(path);
				}
			}
		}
	}
}
