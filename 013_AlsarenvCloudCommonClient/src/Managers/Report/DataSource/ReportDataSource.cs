/*
 * Abstract base that keeps a list of source names and the currently selected one. Derived classes
 * fill Sources, and the setter does not check the selection against that list.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Report.DataSource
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
