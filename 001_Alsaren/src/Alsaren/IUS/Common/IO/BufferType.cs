namespace Alsaren.IUS.Common.IO
{
	/// <summary>
	/// 缓冲区类型
	/// </summary>
    internal enum BufferType
    {
		/// <summary>
		/// 单一类型
		/// </summary>
        Single,
		/// <summary>
		/// 混合类型
		/// </summary>
        Composit
    }
}
