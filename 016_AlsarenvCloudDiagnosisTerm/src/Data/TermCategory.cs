/*
 * Holds a category's applications, matched by Name, and merges incoming applications into them. A
 * System-level add appends without checks. Otherwise a same-named application takes in the
 * newcomer's items and undefined summaries, and an unknown one is stamped with the level and
 * appended. Renaming and removal also find their target by Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.DiagnosisTerm.Data
{
    [DataContract]
    public class TermCategory : TermElement
    {
        [DataMember(Name = "Applications")]
        private List<TermApplication> _applications { get; set; }
        [IgnoreDataMember]
        public IList<TermApplication> Applications => _applications;

        public TermCategory(string name, TermElementLevel level = TermElementLevel.User) : base(name)
        {
            Level = level;
            TermType = TermType.Category;
            _applications = new List<TermApplication>();
        }

        public void AddApplication(TermApplication application, TermElementLevel level = TermElementLevel.User)
        {
            if (level == TermElementLevel.System)
            {
                _applications.Add(application);
                return;
            }

            // Merged items go through AddItems without a level, so they are added at User level
            // whatever level was passed here, and items whose Description already exists are
            // skipped.
            var existing = Applications.FirstOrDefault(m => m.Name == application.Name);
            if (existing != null)
            {
                existing.AddItems(application.Items);
                if (application.UnDefinedSummaries != null)
                {
                    existing.AddUndefinedSummaries(application.UnDefinedSummaries);
                }
            }
            else
            {
                application.Level = level;
                // Only the application and its items are restamped; its undefined summaries keep
                // their own Level.
                foreach (var item in application.Items)
                {
                    item.Level = level;
                }
                _applications.Insert(_applications.Count, application);
            }
        }

        public void AddApplications(IList<TermApplication> applications, TermElementLevel level = TermElementLevel.User)
        {
            foreach (var application in applications)
            {
                AddApplication(application, level);
            }
        }

        /// <summary>
        /// 不存在时插入到第一个位置
        /// </summary>
        /// <param name="application"></param>
        public void InsertApplication(TermApplication application)
        {
            var existing = Applications.FirstOrDefault(m => m.Name == application.Name);
            if (existing == null)
            {
                Applications.Insert(0, application);
            }
        }
        public void UpdateApplication(TermApplication oldApplication, TermApplication newApplication)
        {
            var existing = _applications.FirstOrDefault(m => m.Name == oldApplication.Name);
            if (existing != null)
            {
                // Only the name changes; items and summaries stay, and a clash with another
                // application's name is not checked.
                existing.Name = newApplication.Name;
            }
        }

        public void RemoveApplication(TermApplication application)
        {
            // Removes just the first application with that Name.
            var existing = _applications.FirstOrDefault(m => m.Name == application.Name);
            if (existing != null)
            {
                _applications.Remove(existing);
            }
        }
    }
}
