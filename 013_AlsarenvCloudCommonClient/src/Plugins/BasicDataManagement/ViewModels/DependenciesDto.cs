using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.ViewModels
{
    /// <summary>
    /// Class DependenciesDto.
    /// </summary>
    public class DependenciesDto : ViewModel
    {
        /// <summary>
        /// The initial is checked
        /// </summary>
        private bool _initialIsChecked;
        /// <summary>
        /// Raw name as received from the terminal; TranslatedName is the form meant for display.
        /// </summary>
        public string Name { get; set; }

        public string Id { get; set; }

        /// <summary>
        /// Compares against the state captured in the constructor, so ticking and then unticking a
        /// row counts as unchanged.
        /// </summary>
        public bool IsChanged => _initialIsChecked != IsChecked;

        /// <summary>
        /// The is checked
        /// </summary>
        private bool _isChecked;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked.
        /// </summary>
        /// <value><c>true</c> if this instance is checked; otherwise, <c>false</c>.</value>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // Raises the notification even when the value is the same, so the select-all
                // setter refreshes every row.
                _isChecked = value;
                OnPropertyChanged(() => IsChecked);
            }
        }

        public string TranslatedName => TranslateHelper.Translate(Name);

        /// <summary>
        /// Initializes a new instance of the <see cref="DependenciesDto"/> class.
        /// </summary>
        /// <param name="terminal">The terminal.</param>
        /// <param name="isChecked">if set to <c>true</c> [is checked].</param>
        public DependenciesDto(TerminalModel terminal, bool isChecked)
        {
            Name = terminal.Name;
            Id = terminal.Id;
            IsChecked = isChecked;
            // Set after IsChecked so the row starts out unchanged.
            _initialIsChecked = isChecked;
        }
    }
}
