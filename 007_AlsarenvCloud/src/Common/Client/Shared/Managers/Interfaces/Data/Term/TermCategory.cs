/*
 * A category node holding applications keyed by Name. AddApplication takes one of three paths: it
 * appends at system level, merges an incoming application into an existing one of the same name,
 * or inserts a new one at the front after pushing the level down to its items. The other methods
 * insert, rename or remove by name without touching levels.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term
{
    [DataContract]
    public class TermCategory : TermElement
    {
        [DataMember(Name = "Applications")]
        List<TermApplication> _applications { get; set; }

        [IgnoreDataMember]
        public IList<TermApplication> Applications => _applications;

        public TermCategory(string name, TermElementLevel level = TermElementLevel.User) : base(name)
        {
            Level = level;
            TermType = TermType.Category;
            _applications = new List<TermApplication>();
        }

        /// <summary>
        /// At system level the application is appended even if its Name is already present; the
        /// merge below happens only for other levels.
        /// </summary>
        public void AddApplication(TermApplication application, TermElementLevel level = TermElementLevel.User)
        {
            if (level == TermElementLevel.System)
            {
                _applications.Add(application);
            }
            else
            {
                var existApplication = Applications.FirstOrDefault(m => m.Name == application.Name);
                if (existApplication != null)
                {
                    // Merging always runs at user level, whatever level was passed: items whose
                    // Description already exists are skipped and new ones go to the front.
                    // Example: existing Mail [a] merged with incoming Mail [a, b] gives Mail [b,
                    // a].
                    existApplication.AddItems(application.Items, TermElementLevel.User);
                    // UnDefinedSummaries can be null on a deserialized application, since the
                    // serializer skips the constructor that creates it.
                    if (application.UnDefinedSummaries != null)
                    {
                        existApplication.AddUndefinedSummaries(application.UnDefinedSummaries);
                    }
                }
                else
                {
                    // The new application and each of its items take the requested level before
                    // the application is inserted first.
                    application.Level = level;
                    foreach (var item in application.Items)
                    {
                        item.Level = level;
                    }

                    _applications.Insert(0, application);
                }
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
        /// Unlike AddApplication, this only adds when the name is new, inserts at the front, and
        /// leaves the levels of the application and its items unchanged.
        /// </summary>
        public void InsertApplication(TermApplication application)
        {
            var existApplication = Applications.FirstOrDefault(m => m.Name == application.Name);
            if (existApplication == null)
            {
                Applications.Insert(0, application);
            }
        }

        public void UpdateApplication(TermApplication oldApplication, TermApplication newApplication)
        {
            // Renames the first application matching the old name; nothing else is copied, and the
            // new name may duplicate another entry.
            var existApplication = _applications.FirstOrDefault(m => m.Name == oldApplication.Name);
            if (existApplication != null)
            {
                existApplication.Name = newApplication.Name;
            }
        }

        public void RemoveApplication(TermApplication application)
        {
            // Removes the first application with the same Name, which need not be the instance
            // passed in.
            var existApplication = _applications.FirstOrDefault(m => m.Name == application.Name);
            if (existApplication != null)
            {
                _applications.Remove(existApplication);
            }
        }
    }
}
