/*
 * Holds one row of terminal view models for a line-based layout. Initialize wraps each
 * TerminalInfo in the given models as a view model. The collection is created on the first call
 * and then kept, so repeated calls append to the row. ColumnNums is only stored here.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public class TerminalsLineViewModel : ViewModel, ILineViewModel
    {
        #region Property
        public int ColumnNums { get; set; }

        public ObservableCollection<TerminalViewModel> Terminals { get; private set; }

        #endregion Property

        #region ILineViewModel implement
        public void Initialize(IEnumerable<object> models)
        {
            if (Terminals == null)
            {
                Terminals = new ObservableCollection<TerminalViewModel>();
            }

            foreach (var model in models)
            {
                // Models that are not TerminalInfo are skipped without error.
                if (model is TerminalInfo terminal)
                {
                    Terminals.Add(new TerminalViewModel(terminal, false));
                }
            }
        }

        #endregion ILineViewModel implement
    }
}
