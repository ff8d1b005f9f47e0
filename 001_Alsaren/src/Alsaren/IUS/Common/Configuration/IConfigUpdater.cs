using System.Collections.Generic;
using System.IO;

namespace Alsaren.IUS.Common.Configuration
{
	/// <summary>
	/// 配置更新器
	/// </summary>
    public interface IConfigUpdater
    {
		/// <summary>
		/// 更新配置
		/// </summary>
		/// <typeparam name="T">類型</typeparam>
		/// <param name="section">节段</param>
		/// <param name="key">配置键</param>
		/// <param name="value">配置值</param>
        void SetValue<T>(string section, string key, T value);
        /// <summary>
        /// 保存配置到指定的Stream
        /// </summary>
        /// <param name="stream">目标流</param>
        void Save(Stream stream);

        /// <summary>
        /// Writes only the sections given rather than the whole configuration.
        /// </summary>
        void Save(Stream stream, IEnumerable<ConfigSection> sections);
    }
}
