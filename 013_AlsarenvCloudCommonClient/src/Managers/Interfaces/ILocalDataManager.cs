using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Local;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
	/// <summary>
	/// This interface defines all the actions may be used by a local data manager.
	/// </summary>
	public interface ILocalDataManager : IClientManager, IDisposable, ILoadDataBeforeShowMainPageManager
	{
		/// <summary>
		/// Gets the account to LoginArguments dictionary coming from local database.
		/// </summary>
		AccountProfileConfig AccountProfileConfig { get; }

		/// <summary>
		/// Gets the account profile.
		/// </summary>
		AccountProfile ProfileOfLastLogin { get; }

		/// <summary>
		/// Gets the account identifier.
		/// </summary>
		/// <value>The account identifier.</value>
		string AccountId { get; }

		/// <summary>
		/// This member is used to cache all the searched ids while searching contacts.
		/// </summary>
		List<string> SearchedAllIds { get; set; }

		/// <summary>
		/// Execute a query statment which is either a command or a query.
		/// </summary>
		/// <returns>The execute.</returns>
		/// <param name="query">Query.</param>
		/// <param name="args">Arguments.</param>
		int Execute(string query, params object[] args);

		/// <summary>
		/// Store an object into local database.
		/// </summary>
		/// <param name="model">Model.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		void Store<T>(T model) where T : class, IStorage;

		/// <summary>
		/// Stores multi objects into local database.
		/// </summary>
		/// <param name="models">Models.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		void StoreMany<T>(IList<T> models) where T : class, IStorage;

		/// <summary>
		/// Delete <paramref name="model"/> from local database.
		/// </summary>
		/// <param name="model">Model.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		void Delete<T>(T model) where T : class, IStorage;

		/// <summary>
		/// Delete and object identified by <paramref name="id"/> from local database.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		void Delete<T>(string id) where T : class, IStorage;

		/// <summary>
		/// Delete the objects fit with the condition.
		/// </summary>
		/// <param name="func">Func.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		void Delete<T>(Expression<Func<T, bool>> func) where T : class, IStorage;

		/// <summary>
		/// Get an object identified by <paramref name="id"/>.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		T Get<T>(string id) where T : class, IStorage;

		/// <summary>
		/// The one stored record of a type kept as a single record (e.g. VBoxNetWorkData), or null.
		/// </summary>
		T Get<T>() where T : class, IStorage;

		/// <summary>
		/// Gets all the objects which types are <typeparamref name="T"/> stored in local database.
		/// </summary>
		/// <returns>The all.</returns>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		IEnumerable<T> GetAll<T>() where T : class, IStorage;

		/// <summary>
		/// Gets the objects which match to the specified condition.
		/// </summary>
		/// <returns>The many.</returns>
		/// <param name="func">Func.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		IEnumerable<T> GetMany<T>(Expression<Func<T, bool>> func) where T : class, IStorage;

		/// <summary>
		/// Deletes a set of objects.
		/// </summary>
		/// <param name="ids">Identifiers.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		void DeleteMany<T>(IList<string> ids) where T : class, IStorage;

		/// <summary>
		/// Deletes a set of objects specified by <paramref name="models"/>.
		/// </summary>
		/// <param name="models">Models.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		void DeleteMany<T>(IEnumerable<T> models) where T : class, IStorage;

		/// <summary>
		/// Deletes all objects in the storage which is match to <typeparamref name="T"/>.
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		void DeleteAll<T>() where T : class, IStorage;

		/// <summary>
		/// Query with the specified args.
		/// </summary>
		/// <param name="query">Query.</param>
		/// <param name="args">Arguments.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		List<T> Query<T>(string query, params object[] args) where T : class, ILocalDbStorage;

		/// <summary>
		/// 自动清除VCloud文件夹下的录屏文件
		/// </summary>
		/// <returns></returns>
		Task<bool> AutoClearVCloudFolder(long upperBound, long lowerBound);
	}
}
