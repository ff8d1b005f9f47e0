/*
 * Kinds of term entries: category, application, item, or undefined summary.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term
{
    public enum TermType
    {
        Category, //术语种类

        Application, //应用

        Item, //项目

        UndefinedSummary //未定义摘要
    }
}
