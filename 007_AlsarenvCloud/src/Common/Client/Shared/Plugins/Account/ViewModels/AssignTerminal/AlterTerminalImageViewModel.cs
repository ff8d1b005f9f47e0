/*
 * Offers a fixed set of eight recommended poster names as selectable items for a terminal cover
 * and sends the chosen one to the account manager as a preview. The constructor subscribes to the
 * account manager's cover-changed event. The page closes itself when that event arrives with no
 * recommended poster name, and OnClosedRequest removes the subscription before the base close.
 * Selection is single: setting SelectedTerminalPoster clears IsSelected on the old item and sets
 * it on the new one. TerminalPosterViewModel is the per-item wrapper that holds the poster name
 * and its selection flag, with change notifications for both.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    public class AlterTerminalImageViewModel : ModalPageViewModel, IAlterTerminalImageViewModel
    {
        private readonly IAccountManager _accounterManager;
        private readonly IUIManager _uiManager;

        /// <summary>
        /// These are names, not image data; the constructor turns each one into a
        /// TerminalPosterViewModel, keeping this order.
        /// </summary>
        private readonly IEnumerable<string> _terminalPosters = new List<string>()
        {
            "TerminalPoster1",
            "TerminalPoster2",
            "TerminalPoster3",
            "TerminalPoster4",
            "TerminalPoster5",
            "TerminalPoster6",
            "TerminalPoster7",
            "TerminalPoster8",
        };

        public AlterTerminalImageViewModel()
        {
            _accounterManager = AppManager.Instance.GetManager<IAccountManager>();
            _accounterManager.TermianlCoverChanged += OnTermianlCoverChanged;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            // Built once in the constructor and never replaced, so the view binds to a fixed set
            // of eight items.
            RecommendedTerminalPosters = _terminalPosters.Select(p => new TerminalPosterViewModel(p)).ToList();
        }

        private void OnTermianlCoverChanged(object sender, TerminalCoverIamgeChangedArgs e)
        {
            // Only a null or empty recommended name closes the page; an event that carries a
            // poster name leaves it open.
            if (string.IsNullOrEmpty(e.RecommendedPosterName))
            {
                OnClosedRequest();
            }
        }

        public List<TerminalPosterViewModel> RecommendedTerminalPosters { get; private set; }

        private TerminalPosterViewModel _selectedTerminalPoster;

        public TerminalPosterViewModel SelectedTerminalPoster
        {
            get { return _selectedTerminalPoster; }
            set
            {
                if (_selectedTerminalPoster != value)
                {
                    // Clearing the previous item first keeps at most one item flagged, and
                    // assigning null deselects every item.
                    if (_selectedTerminalPoster != null)
                    {
                        _selectedTerminalPoster.IsSelected = false;
                    }
                    _selectedTerminalPoster = value;
                    if (_selectedTerminalPoster != null)
                    {
                        _selectedTerminalPoster.IsSelected = true;
                    }
                    OnPropertyChanged(() => SelectedTerminalPoster);
                }
            }
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            if (SelectedTerminalPoster != null)
            {
                // With nothing selected, no preview is requested and only the base submit runs.
                _accounterManager.PreviewTermianlCover(SelectedTerminalPoster.Poster, true);
            }
            base.OnExecuteSubmitCommand(o);
        }

        protected override void OnClosedRequest()
        {
            // Removing the handler here stops the account manager's event from keeping a reference
            // to this page and calling into it after it closes.
            _accounterManager.TermianlCoverChanged -= OnTermianlCoverChanged;
            base.OnClosedRequest();
        }
    }

    public class TerminalPosterViewModel : ViewModel
    {
        private string _poster;
        private bool _isSelected;

        public TerminalPosterViewModel(string poster)
        {
            Poster = poster;
        }

        public string Poster
        {
            get { return _poster; }
            set
            {
                if (_poster != value)
                {
                    _poster = value;
                    OnPropertyChanged(() => Poster);
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }
    }
}
