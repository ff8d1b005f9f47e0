/*
 * Forms the root of a term tree: a named template holding categories, which hold applications,
 * which in turn hold items. Only Categories is serialized, while Name, Level and IsPublic are set
 * in code. AddCategory merges like TermCategory.AddApplication: an unknown category is stamped
 * with the level down to its items and appended, while a same-named one takes in the newcomer's
 * applications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.DiagnosisTerm.Data
{
    [DataContract]
    public class TermTemplate
    {
        [IgnoreDataMember]
        public string Name { get; set; }
        [IgnoreDataMember]
        public TermElementLevel Level { get; set; }
        [IgnoreDataMember]
        public bool CanDelete => Level == TermElementLevel.User;
        [DataMember]
        public IList<TermCategory> Categories => _categories;
        [IgnoreDataMember]
        public bool IsPublic { get; set; } = false;
        IList<TermCategory> _categories = new List<TermCategory>();
        public TermTemplate()
        {
        }
        public TermTemplate(string name , TermElementLevel level)
        {
            Name = name;
            Level = level;
        }
        /// <summary>
        /// Constructors and field initializers do not run during data-contract deserialization, so
        /// this step supplies the list that Categories returns.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            _categories = new List<TermCategory>();
        }


        public void AddCategory(TermCategory category, TermElementLevel level = TermElementLevel.User)
        {
            if (level == TermElementLevel.System)
            {
                _categories.Add(category);
                return;
            }

            var existing = _categories.FirstOrDefault(m => m.Name == category.Name);
            if (existing == null)
            {
                category.Level = level;
                // Undefined summaries of each application are not restamped here.
                foreach (var app in category.Applications)
                {
                    app.Level = level;
                    foreach (var item in app.Items)
                    {
                        item.Level = level;
                    }
                }
                _categories.Insert(_categories.Count, category);
            }
            else
            {
                // The level is not passed on, so merged applications and their new items are added
                // at User level.
                existing.AddApplications(category.Applications);
            }
        }

        public void AddCategories(IList<TermCategory> categories, TermElementLevel level = TermElementLevel.User)
        {
            foreach (var category in categories)
            {
                AddCategory(category, level);
            }
        }

        /// <summary>
        /// 不存在时插入到第一个位置
        /// </summary>
        /// <param name="category"></param>
        public void InsertCategory(TermCategory category)
        {
            var existing = _categories.FirstOrDefault(m => m.Name == category.Name);
            if (existing == null)
            {
                _categories.Insert(0, category);
            }
        }

        /// <summary>
        /// Renames only; the category's applications are untouched.
        /// </summary>
        public void UpdateCategory(TermCategory oldCategory, TermCategory newCategory)
        {
            var existing = _categories.FirstOrDefault(m => m.Name == oldCategory.Name);
            if (existing != null)
            {
                existing.Name = newCategory.Name;
            }
        }
        public void RemoveCategory(TermCategory category)
        {
            var existing = _categories.FirstOrDefault(m => m.Name == category.Name);
            if (existing != null)
            {
                _categories.Remove(existing);
            }
        }

        /// <summary>
        /// Display text comes from TranslateHelper applied to Name.
        /// </summary>
        public override string ToString()
        {
            return TranslateHelper.Translate(Name);
        }
    }


}
