/*
 * Languages that can be selected, numbered implicitly from Chinese at zero.
 */
namespace Alsaren.IUS.Common.Utilities
{
    public enum LanguageEnum
    {
        Chinese,
        English,
        Romania
    }
}
