using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.DiagnoseTerm
{
    /// <summary>
    /// The page of Diagnose term application.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermApplicationPage : PrimaryContentPage
    {
        #region Event

        /// <summary>
        /// Occurs when page back click.
        /// </summary>
        public event EventHandler PageBackClick;

        /// <summary>
        /// Occurs when term application item click.
        /// </summary>
        public event EventHandler TermApplicationItemClick;

        #endregion Event

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TermApplicationPage" /> class.
        /// </summary>
        public TermApplicationPage()
        {
            // Builds the XAML tree and wires both click handlers; without it neither event is ever
            // raised.
            InitializeComponent();
        }
        #endregion Constructors and Destructors

        #region Private Methods

        /// <summary>
        /// Handles the back click event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnBackClick(object sender, EventArgs e)
        {
            // Raised with this page as sender and empty arguments; the title bar's sender is
            // dropped.
            PageBackClick?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handles the apllication item click event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnApplicationItemClick(object sender, EventArgs e)
        {
            // Passes on the list's own sender and arguments unchanged, so subscribers see which
            // item was tapped, unlike the back event.
            TermApplicationItemClick?.Invoke(sender, e);
        }
        #endregion Private Methods
    }
}
