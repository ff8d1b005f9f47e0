/*
 * Wraps a diagnosis term template as an internal IFileStorage item; the term categories, template
 * name and language are fixed in the constructor.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.DiagnosisTerm.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Term
{
    class TemplateStorageInfo : IFileStorage
    {
        public List<TermCategory>  TermCategories { get; }
        public string Id { get; }
        public string TemplateName { get; }
        public string Language { get; }

        public TemplateStorageInfo(List<TermCategory> termCategories, string templateName, string language)
        {
            TermCategories = termCategories;
            TemplateName = templateName;
            Language = language;
        }
    }
}
