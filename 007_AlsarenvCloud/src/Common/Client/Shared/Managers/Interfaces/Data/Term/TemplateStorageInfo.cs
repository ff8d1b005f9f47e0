/*
 * An internal, read-only record of a term template: its categories, name and language, all set by
 * the constructor. The categories list is kept by reference, so changes made through the caller's
 * list show up here.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term
{
    class TemplateStorageInfo : IFileStorage
    {
        public string Id { get;}
        public List<TermCategory> TermCategories { get; }
        public string TemplateName { get; }
        public string Language { get; }

        public TemplateStorageInfo(List<TermCategory> termCategories,string templateName,string language)
        {
            TermCategories = termCategories;
            TemplateName = templateName;
            Language = language;
        }
    }
}
