/*
 * Describes one shortcut tile with an icon, name and fill colour, and exposes a command that runs
 * the action passed to the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
    public class ShortCutsViewModel
    {
        private readonly Action _action;
        public string Icon { get; set; }
        public string Name { get; set; }
        public Color FillColor { get; set; }

        public ICommand ShowCommand { get; set; }

        public ShortCutsViewModel(Action action)
        {
            _action = action;
            ShowCommand = new ButtonCommand(OnShow, "", null);
        }

        private void OnShow(object obj)
        {
            // A null action makes the command do nothing instead of throwing, and the command
            // parameter is ignored.
            _action?.Invoke();
        }
    }
}
