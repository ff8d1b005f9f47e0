/*
 * Holds one row of terminal view models built from a list of models, with a column count that is
 * set from outside.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public class TerminalsLineViewModel:ViewModel,ILineViewModel
    {
        #region Property

        public int ColumnNums { get; set; }
        public ObservableCollection<TerminalViewModel> Terminals { get; private set; }
        #endregion
       
        #region Methods

        public void Initialize(IEnumerable<object> models)
        {
            // The collection is created once; later Initialize calls append to it rather than
            // replacing its contents.
            if (Terminals == null)
            {
                Terminals = new ObservableCollection<TerminalViewModel>();
            }
            foreach (var model in models)
            {
                // Models that are not TerminalInfo are ignored, and each match gets a view model
                // created with false as its second argument.
                if (model is TerminalInfo terminalInfo)
                {
                    Terminals.Add(new TerminalViewModel(terminalInfo, false));
                }
            }
        }
        #endregion
    }
}
