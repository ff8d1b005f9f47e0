/*
 * Root of the term tree: a named template owns categories, which own applications, which own
 * items. Only Categories is serialized; Name, Level and IsPublic are not. AddCategory applies the
 * same rules at each depth. System level appends. A new user-level category is stamped through all
 * its applications and items and inserted first. An existing category absorbs the incoming
 * applications through TermCategory.AddApplications.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term
{
    [DataContract]
    public class TermTemplate
    {
        [IgnoreDataMember]
        public string Name { get; set; }

        [IgnoreDataMember]
        public TermElementLevel Level { get; set; }

        /// <summary>
        /// Only user-level templates report as deletable.
        /// </summary>
        [IgnoreDataMember]
        public bool CanDelete => Level == TermElementLevel.User;

        /// <summary>
        /// Exposes the internal list itself, so callers can modify categories outside the Add and
        /// Remove methods.
        /// </summary>
        [DataMember]
        public IList<TermCategory> Categories
        {
            get { return _categories; }
        }

        [IgnoreDataMember]
        public bool IsPublic { get; set; }

        IList<TermCategory> _categories = new List<TermCategory>();

        public TermTemplate()
        {

        }

        public TermTemplate(string name, TermElementLevel level)
        {
            Name = name;
            Level = level;
        }

        public void AddCategory(TermCategory category, TermElementLevel level = TermElementLevel.User)
        {
            // System categories are appended as given, with no duplicate check and no level
            // change.
            if (level == TermElementLevel.System)
            {
                _categories.Add(category);
            }
            else
            {
                var existCategory = _categories.FirstOrDefault(m => m.Name == category.Name);
                if (existCategory == null)
                {
                    // Sets the level on the category, each application and each item, so the whole
                    // subtree matches before it is inserted first.
                    category.Level = level;
                    foreach (var application in category.Applications)
                    {
                        application.Level = level;
                        foreach (var item in application.Items)
                        {
                            item.Level = level;
                        }
                    }

                    _categories.Insert(0, category);
                }
                else
                {
                    // The level passed in is not forwarded, so the merge runs at the default user
                    // level. Applications with new names are inserted at user level, and existing
                    // ones are merged item by item.
                    existCategory.AddApplications(category.Applications);
                }

            }
        }

        public void AddCategories(IList<TermCategory> categories, TermElementLevel level = TermElementLevel.User)
        {
            foreach (var category in categories)
            {
                AddCategory(category, level);
            }
        }

        public void InsertCategory(TermCategory category)
        {
            // Adds at the front only if the name is absent, leaving levels as they are.
            var existCategory = _categories.FirstOrDefault(m => m.Name == category.Name);
            if (existCategory == null)
            {
                _categories.Insert(0, category);
            }
        }

        public void UpdateCategory(TermCategory oldCategory, TermCategory newCategory)
        {
            // Renames only the first category matching the old name; its applications stay as they
            // were.
            var existCategory = _categories.FirstOrDefault(m => m.Name == oldCategory.Name);
            if (existCategory != null)
            {
                existCategory.Name = newCategory.Name;
            }
        }

        public void RemoveCategory(TermCategory category)
        {
            var existCategory = _categories.FirstOrDefault(m => m.Name == category.Name);
            if (existCategory != null)
            {
                _categories.Remove(existCategory);
            }
        }

        public override string ToString()
        {
            // Shows Name after passing it through TranslateHelper.Translate, so the visible text
            // may differ from Name itself.
            return TranslateHelper.Translate(Name);
        }
    }
}
