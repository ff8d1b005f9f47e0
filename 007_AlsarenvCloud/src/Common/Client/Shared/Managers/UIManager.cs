/*
 * Keeps the page navigation state: page factories registered per view-model type, an optional
 * cache of built pages, the current top page and the current main content view. ShowPageAsync
 * resolves a page from the cache or its factory and may dispose the previous page's view model. It
 * then binds the new view model and raises TopPageChanged when the top page type changes. PopPage
 * and the cache methods adjust the same state afterward. Message boxes and hint messages come from
 * creators registered from outside; a Show call that needs a missing creator throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers
{
    class UIManager : ClientManager, IUIManager
    {
        #region Fields

        /// <summary>
        /// Pages kept alive between shows, keyed by the view-model type T they were shown for.
        /// Showing another page does not dispose a cached page's view model.
        /// </summary>
        private readonly Dictionary<Type, IPage> _cachedPages;
        /// <summary>
        /// Factories keyed by view-model type. ShowPageAsync, ShowPage and CachePage each need an
        /// entry here for the type they are asked to build.
        /// </summary>
        private readonly Dictionary<Type, Func<IPage>> _pageCreators;
        private readonly IPlatformManager _platformManager;
        private Func<string, string, MessageBoxButtonEnum, IPage, string, string, IMessageBox> _messageBoxCreator;
        private Func<IHintMessageIndicator> _hintMessageIndicatorCreator;
        /// <summary>
        /// The type last reported through TopPageChanged. It is null until the first change.
        /// </summary>
        private Type _topPageType;
        private IPage _topPage;
        /// <summary>
        /// The last shown page that is a main content view. It stays set while non-main pages are
        /// shown on top, and its view model is asked CanLeave before navigation.
        /// </summary>
        private IMainClientContentView _currentMainClientContentView;
        private IHintMessageIndicator _hintMessageIndicator;
        private readonly object _showHintMessageLocker = new object();

        #endregion

        #region Properties

        public IPage CurrentPage => _topPage;
        public IPage CurrentMainContentPage => _currentMainClientContentView;

        #endregion

        #region Constructors

        public UIManager()
        {
            _cachedPages = new Dictionary<Type, IPage>();
            _pageCreators = new Dictionary<Type, Func<IPage>>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        #endregion

        #region Methods

        #region Register	

        public void RegisterPageCreator<T>(Func<IPage> pageCreator, bool forceRegister = false ) where T : IPageViewModel
        {
            Type sourceType = typeof(T);
            // Registering the same type again throws unless forceRegister is true; in that case
            // the new factory replaces the old one.
            if (!forceRegister && _pageCreators.ContainsKey(sourceType))
            {
                string stackTrace = new StackTrace().ToString();
                throw new DuplicateNameException($"Page Creator Type {sourceType} already exists.");
            }
            _pageCreators[sourceType] = pageCreator;
        }

        public void RegisterMessageBoxCreator(
            Func<string, string, MessageBoxButtonEnum, IPage, string, string, IMessageBox> messageBoxCreator)
        {
            _messageBoxCreator = messageBoxCreator;
        }

        public void RegisterHintMessageIndicatorCreator(Func<IHintMessageIndicator> hintMessageIndicatorCreator)
        {
            _hintMessageIndicatorCreator = hintMessageIndicatorCreator;
        }

        #endregion

        #region Show

        public async Task ShowPageAsync<T>( 
            IPageViewModel dataContext = null, 
            bool needCached = false,
            bool needDisposeLastPage = true,
            Type ownerType = null) where T : IPageViewModel
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            // On a mobile login the previous page is never disposed, whatever the caller passed.
            if (platformManager.LoginSource == LoginSource.MobileDevice)
            {
                needDisposeLastPage = false;
            }


            Type pageType = typeof(T);

            Logger.WriteLineInfo($"ShowPageAsync - Page {pageType}");

            // Selecting again the main menu item whose view model is already in the main content
            // view skips both the leave check and the disposal below.
            if (!(dataContext is IMainMenuItemViewModel) || !ReferenceEquals(_currentMainClientContentView?.ViewModel, dataContext))
            {
                // If the current main view model refuses to leave, the method returns before any
                // page is resolved, so nothing is shown and no state changes.
                if (needDisposeLastPage && _currentMainClientContentView?.ViewModel != null && !_currentMainClientContentView.ViewModel.CanLeave()) return;
               
                // Only an uncached top page has its view model disposed, because a cached page is
                // reused and keeps its view model.
                if (needDisposeLastPage && _topPage?.ViewModel != null &&(!_cachedPages.ContainsValue(_topPage)))
                {
                    _topPage.ViewModel.Dispose();
                }
            }

            IPage page;

            // A cached page is reused as it is. needCached only matters when the page is built
            // here for the first time.
            if (_cachedPages.ContainsKey(pageType))
            {
                page = _cachedPages[pageType];
            }
            else
            {
                if (_pageCreators.ContainsKey(pageType))
                {
                    page = _pageCreators[pageType].Invoke();
                    if (needCached)
                    {
                        _cachedPages[pageType] = page;
                    }
                }
                else
                {
                    throw new NoNullAllowedException($"There is no page creator for Type {pageType}.");
                }
            }
            // The owner is set only when a page is cached for the owner type; an uncached owner
            // type is skipped without error.
            if (ownerType != null && _cachedPages.ContainsKey(ownerType))
            {
                page.SetOnwer(_cachedPages[ownerType]);
            }

            _topPage = page;
            // A non-main page becomes the top page but leaves the main content view as it was.
            if (page is IMainClientContentView mainClientContentView)
            {
                _currentMainClientContentView = mainClientContentView;
            }

            if (dataContext != null)
            {
                var oldDataContext = page.ViewModel;
                // The page's previous view model is disposed only when a different one replaces
                // it. Passing the same instance keeps it alive.
                if (oldDataContext != null && !ReferenceEquals(dataContext, oldDataContext))
                {
					 Logger.WriteLineDebug($" oldDataContext.Dispose  Page begin {pageType} ");
					oldDataContext.Dispose();
					Logger.WriteLineDebug($" oldDataContext.Dispose  end begin {pageType} ");
					
                }
                page.ViewModel = dataContext;
                
            }
            // Raised before the page is shown, with the previous type as OriginalPage; that type
            // is null on the first change.
            if (_topPageType != pageType)
            {
                OnTopPageChanged(new TopPageChangedEvent(_topPageType, pageType));
                _topPageType = pageType;
            }
			Logger.WriteLineDebug($" page.ShowPageAsync() begin ");
            await page.ShowPageAsync();
			Logger.WriteLineDebug($" page.ShowPageAsync() end ");
        }
        
        public void ShowPage<T>( 
            IPageViewModel dataContext = null, 
            bool needCached = false,
            bool needDisposeLastPage = true,
            Type ownerType = null) where T : IPageViewModel
        {
            // Builds a fresh page from the factory on every call and shows it synchronously. It
            // neither reads nor fills the cache, and leaves the top page and TopPageChanged
            // untouched.
            Type pageType = typeof(T);

            Logger.WriteLineInfo($"ShowPageAsync - Page {pageType}");

            IPage page;


            if (_pageCreators.ContainsKey(pageType))
            {
                page = _pageCreators[pageType].Invoke();
            }
            else
            {
                throw new NoNullAllowedException($"There is no page creator for Type {pageType}.");
            }

            if (dataContext != null)
            {
                var oldDataContext = page.ViewModel;
                if (oldDataContext != null && !ReferenceEquals(dataContext, oldDataContext))
                {
                    oldDataContext.Dispose();
                }
                page.ViewModel = dataContext;


            }

            page.ShowPage();
        }

        protected virtual void OnTopPageChanged(TopPageChangedEvent args)
        {
            TopPageChanged?.Invoke(this, args);
        }

        #endregion

        #region Message

        public void ShowHintMessage(string message)
        {
            if (_hintMessageIndicatorCreator == null)
            {
                throw new NullReferenceException("Hint message indicator creator is null");
            }
            // Serialises callers on the main dispatcher, so a caller waiting for the dispatcher
            // holds no lock that the main thread needs; the indicator is created lazily once and
            // then reused.
            try
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    lock (_showHintMessageLocker)
                    {
                        if (_hintMessageIndicator == null)
                        {
                            _hintMessageIndicator = _hintMessageIndicatorCreator.Invoke();
                        }
                        _hintMessageIndicator.Show(message);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show hint message error：{ex}");
            }

        }

        public MessageBoxResult ShowMessageBox(string title,
            string message,
            MessageBoxButtonEnum messageBoxButtonEnum = MessageBoxButtonEnum.Ok,
            IPage owner = null)
        {
            if (_messageBoxCreator == null)
            {
                throw new NullReferenceException("Message box ceator is null");
            }
            // The synchronous box always gets empty negative and positive texts.
            var messageBox = _messageBoxCreator.Invoke(title, message, messageBoxButtonEnum, owner,"","");
            return messageBox.Show();
        }

        public async Task<MessageBoxResult> ShowMessageBoxAsync(string title,
            string message,
            MessageBoxButtonEnum messageBoxButtonEnum = MessageBoxButtonEnum.Ok,
            IPage owner = null,string negativeText="",string positiveText="")
        {

           var platformManager= AppManager.Instance.GetManager<IPlatformManager>();

           // A PC login uses the registered message box creator. A mobile login uses the platform
           // dialog helper and needs no creator. Any other login source returns Cancel without
           // showing anything.
           if (platformManager.LoginSource == LoginSource.PersonalComputer)
           {
                if (_messageBoxCreator == null)
                {
                    throw new NullReferenceException("Message box ceator is null");
                }
                var messageBox = _messageBoxCreator.Invoke(title, message, messageBoxButtonEnum, owner,negativeText,positiveText);
                return await messageBox.ShowAsync();
           }
           else if (platformManager.LoginSource == LoginSource.MobileDevice)
            {
                return await platformManager.DialogHelper.AlterMessage(message, title, messageBoxButtonEnum, negativeText,positiveText);
            }
            return MessageBoxResult.Cancel;
        }

        #endregion

        #region PageViewModel

        public T GetPageViewModel<T>() where T : IPageViewModel
        {
            // Returns default, which is null for a class, when no page is cached for T. Otherwise
            // the cached page's view model is cast to T.
            if (_cachedPages.ContainsKey(typeof(T)))
            {
                return (T)_cachedPages[typeof(T)].ViewModel;
            }
            return default(T);
        }

        public IPage GetCachedPage(Type pageType)
        {
            if (_cachedPages.ContainsKey(pageType))
            {
                return _cachedPages[pageType];
            }
            return null;
        }

        /// <summary>
        /// Builds the page now and stores it, replacing any page already cached for that type
        /// without disposing it. A type with no factory throws InvalidOperationException.
        /// </summary>
        public void CachePage<T>() where T : IPageViewModel
        {
            Type pageViewModelType = typeof(T);
            if (!_pageCreators.ContainsKey(pageViewModelType))
            {
                throw new InvalidOperationException($"Page Type {pageViewModelType} exist");
            }
            if (_pageCreators.ContainsKey(pageViewModelType))
            {
                _cachedPages[pageViewModelType] = _pageCreators[pageViewModelType].Invoke();
            }
            else
            {
                throw new NoNullAllowedException($"There is no page creator for Type {pageViewModelType}.");
            }
        }

        public void RemoveCachePage(IPageViewModel viewModel)
        {
            if (viewModel == null) return;
            // Takes the first cached key that the view model's runtime type can be assigned to, so
            // a view model of a derived type removes the page cached under its base type or
            // interface. The page is only dropped from the cache, not disposed.
            var type = _cachedPages.Keys.FirstOrDefault(c => c.IsAssignableFrom(viewModel.GetType()));
            if (type == null) return;
            if (_cachedPages.ContainsKey(type))
            {
                _cachedPages.Remove(type);
            }
        }

        public void ClearCachePages()
        {
            // Only empties the cache. The pages and their view models are not disposed, and the
            // current top page stays as it was.
            _cachedPages.Clear();
        }

        #endregion


        #region Pop
        /// <summary>
        /// 修改 顶层Page 
        /// </summary>
        /// <param name="page"></param>
        private void ChangeTopPage(IPage page)
        {
            if (page == null) return;
            _topPage = page;
            // The type comes from the view model's runtime type, not from a registered key, so it
            // can differ from the type ShowPageAsync stored. A page with no view model reports
            // null.
            var pageType = page.ViewModel?.GetType();
            if (_topPageType != pageType)
            {
                OnTopPageChanged(new TopPageChangedEvent(_topPageType, pageType));
                _topPageType = pageType;
            }
        }

        public void PopPage(IPageViewModel currentViewModel,IPage lastPage)
        {
            // Drops the closing page from the cache first, then makes lastPage the top page.
            // lastPage is not shown again here, and a null lastPage leaves the top page unchanged.
            RemoveCachePage(currentViewModel);
            ChangeTopPage(lastPage);
        }
        #endregion

        #endregion

        #region Embedded Types

        public event EventHandler<TopPageChangedEvent> TopPageChanged;

        #endregion
    }



    #region Event


    /// <summary>
    /// The arguments of TopPageChanged: the previous and the new top page types, either of which
    /// may be null.
    /// </summary>
    public class TopPageChangedEvent : EventArgs
    {
        #region Properties

        public Type OriginalPage { get; }
        public Type TopPage { get; }

        #endregion

        #region Constructors

        public TopPageChangedEvent(Type originalPage, Type topPage)
        {
            OriginalPage = originalPage;
            TopPage = topPage;
        }

        #endregion
    }

    #endregion
}
