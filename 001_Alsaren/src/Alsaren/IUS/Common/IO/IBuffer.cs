using System;

namespace Alsaren.IUS.Common.IO
{
	/// <summary>
	/// 缓冲区接口
	/// </summary>
    public interface IBuffer
    {
		/// <summary>
		/// 缓冲区总大小
		/// </summary>
		int Size { get; }

		/// <summary>
		/// Hash码
		/// </summary>
        byte[] HashCode { get; }

		/// <summary>
		/// 获取所有字节数组
		/// </summary>
		/// <returns></returns>
        byte[] GetBytes();
    }
}
