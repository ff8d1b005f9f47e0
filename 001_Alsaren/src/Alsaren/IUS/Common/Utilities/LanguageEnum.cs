/*
 * Language choices, each with a fixed integer value.
 */
namespace Alsaren.IUS.Common.Utilities
{
    /// <summary>
    /// 语种类型
    /// </summary>
    public enum LanguageEnum
    {
        Chinese = 0,
        English = 1,
        Romania = 2,
    }

}
