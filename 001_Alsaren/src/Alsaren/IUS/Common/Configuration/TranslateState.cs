namespace Alsaren.IUS.Common.Configuration
{
	/// <summary>
	/// 翻译状态
	/// </summary>
    public enum TranslateState
    {
	    /// <summary>
		/// 未翻译
		/// </summary>
        Untranslated = 0,
	    /// <summary>
		/// 已翻译
		/// </summary>
        Translated = 1
    }
}
