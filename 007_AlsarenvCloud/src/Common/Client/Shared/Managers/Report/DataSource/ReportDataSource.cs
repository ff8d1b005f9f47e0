/*
 * Base for a report option list. It holds a list of string sources and the selected source;
 * Sources returns the backing list itself, so subclasses and callers edit it in place.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report.DataSource
{
    public abstract class ReportDataSource
    {
        private string _selectedSource;
        private readonly List<string> _sources;

        public IList<string> Sources => _sources;
        public string SelectedSource
        {
            get => _selectedSource;
            set
            {
                // The inequality check only skips a redundant assignment. No event is raised and
                // the value is not checked against Sources.
                if (_selectedSource != value)
                {
                    _selectedSource = value;
                }
            }
        }

        public ReportDataSource()
        {
            _sources = new List<string>();
        }
    }
}
