/*
 * Drives the term browsing page. Construction looks up the term manager, subscribes to its
 * keyword-changed event, initializes templates once and loads the default template by name. A
 * typed keyword is copied to the manager, and each keyword-changed event makes every application
 * of every category in the loaded template reload its items for that keyword. Disposal removes the
 * subscription.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.Interfaces;
using Alsaren.vCloud.DiagnosisTerm.Args;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels
{
    public class TermsViewModel : BasePageViewModel, ITermCarouselPageViewModel,
        IPageViewModel
    {
        private readonly IDiagnosisTermManager _termManager;

        public ICommand ClearCommand { get; }


        private int _selectIndex;

        public int SelectIndex
        {
            get { return _selectIndex; }
            set
            {
                if (_selectIndex != value)
                {
                    _selectIndex = value;
                    OnPropertyChanged("SelectIndex");
                }
            }
        }
        private string _termKeyword;

        public string TermKeyword
        {
            get { return _termKeyword; }
            set
            {
                if (_termKeyword != value)
                {
                    _termKeyword = value;
                    OnPropertyChanged("TermKeyword");
                    // The manager receives the keyword after this page has raised its own change
                    // notification.
                    _termManager.KeyWord = _termKeyword;
                }
            }
        }
        public bool IsDescription => _termManager.IsDescription;
        private TermTemplateViewModel _termTemplate;

        public TermTemplateViewModel TermTemplate
        {
            get { return _termTemplate; }
            set
            {
                // A null value is ignored, so once a template is loaded it cannot be cleared
                // through this property.
                if (value != null)
                {
                    _termTemplate = value;
                    OnPropertyChanged("TermTemplate");
                }
            }
        }
        public TermsViewModel()
        {
            // Goes through the TermKeyword setter, so the manager's keyword is reset to empty too.
            ClearCommand = new RelayCommand(() => { TermKeyword = string.Empty; });
            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            // The event subscription is made only when the manager was found.
            if (_termManager != null)
            {
                _termManager.TermKeyWordChanged += OnTermKeyWordChanged;
            }
            Initialize();
        }

        /// <summary>
        /// The constructor already calls Initialize, so any later call finds this flag set and does
        /// nothing.
        /// </summary>
        private bool _initialzied;
        public void Initialize()
        {
            if (!_initialzied)
            {
                _termManager.InilizationTemplate();
                LoadTerm(_termManager.DefaultTemplateName);
                _initialzied = true;
            }
        }
        protected void LoadTerm(string templateName)
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            var termTemplate = _termManager.Templates.FirstOrDefault(q => q.Name == templateName);


            if (termTemplate != null)
            {
                TermTemplate = new TermTemplateViewModel(termTemplate);
            }
        }
        private void OnTermKeyWordChanged(object sender, TermKeyWordChangedEventArgs eventArgs)
        {
            // Keyword changes that arrive before a template is loaded are ignored.
            if (TermTemplate != null)
            {
                foreach (var category in TermTemplate.Categories)
                {
                    foreach (var app in category.Applications)
                    {
                        app.LoadTermItemsByKeyword(eventArgs.KeyWord);
                    }
                }
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Detaches the handler so the manager no longer calls into this disposed page.
            _termManager.TermKeyWordChanged -= OnTermKeyWordChanged;
        }
    }
}
