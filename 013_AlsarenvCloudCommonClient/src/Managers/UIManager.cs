/*
 * Keeps the client's page navigation state. Pages are built on demand from creators registered per
 * view-model type, and may be cached so that later requests reuse the same instance. The most
 * recently shown page is tracked as the top page, and TopPageChanged is raised when its view-model
 * type changes. ShowPageAsync is the main path: it may ask the current main content view whether
 * it can be left, disposes the outgoing view model, resolves the page from cache or creator,
 * attaches an owner page, swaps in the new view model and shows it. Message boxes and the single
 * hint indicator come from creators that must be registered before the matching Show method is
 * called.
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
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers
{
    internal class UIManager : ClientManager, IUIManager
    {
        /// <summary>
        /// Pages keyed by view-model type and reused across ShowPageAsync calls; a page held here
        /// never has its view model disposed when it is left, and RemoveCachePage matches these
        /// keys by assignability to a view model's runtime type.
        /// </summary>
        private readonly Dictionary<Type, IPage> _cachedPages;
        /// <summary>
        /// Pages shown with isParentPage set, kept so that later pages naming that type as
        /// ownerType can be attached to them; no method in this class removes entries.
        /// </summary>
        private readonly Dictionary<Type, IPage> _cachedParentPage;
        /// <summary>
        /// One factory per view-model type; each invocation builds a new page instance.
        /// </summary>
        private readonly Dictionary<Type, Func<IPage>> _pageCreators;

        private readonly IPlatformManager _platformManager;
        private readonly object _showHintMessageLocker = new object();

        private Func<string, string, MessageBoxButtonEnum, IPage, string, string, IMessageBox> _messageBoxCreator;
        private Func<IHintMessageIndicator> _hintMessageIndicatorCreator;

        /// <summary>
        /// Compared with the incoming type to decide whether TopPageChanged fires; it starts null,
        /// so the first ShowPageAsync call always raises the event with a null OriginalPage.
        /// </summary>
        private Type _topPageType;
        private IPage _topPage;

        /// <summary>
        /// Last shown page that implements IMainClientContentView; it stays set while other pages
        /// are shown over it, and its view model receives the CanLeave check.
        /// </summary>
        private IMainClientContentView _currentMainClientContentView;

        /// <summary>
        /// Created on the first ShowHintMessage call and reused for every later message.
        /// </summary>
        private IHintMessageIndicator _hintMessageIndicator;

        public IPage CurrentPage => _topPage;

        public IPage CurrentMainContentPage => _currentMainClientContentView;

        public event EventHandler<TopPageChangedEvent> TopPageChanged;

        public UIManager()
        {
            _cachedPages = new Dictionary<Type, IPage>();
            _pageCreators = new Dictionary<Type, Func<IPage>>();
            _cachedParentPage = new Dictionary<Type, IPage>();
            // Fetched once here for the hint dispatcher; ShowPageAsync and ShowMessageBoxAsync
            // look the platform manager up again at call time.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        /// <summary>
        /// 用于注册页面创建方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pageCreator"></param>
        /// <exception cref="DuplicateNameException"></exception>
        public void RegisterPageCreator<T>(Func<IPage> pageCreator, bool forceRegister = false)
            where T : IPageViewModel
        {
            var pageType = typeof(T);

            // A second registration for the same type throws unless forceRegister is set, in which
            // case the new creator replaces the old one.
            if (!forceRegister && _pageCreators.ContainsKey(pageType))
            {
                new StackTrace().ToString();
                throw new DuplicateNameException($"Page Creator Type {pageType} already exists.");
            }

            _pageCreators[pageType] = pageCreator;
        }

        public void RegisterMessageBoxCreator(Func<string, string, MessageBoxButtonEnum, IPage, string, string, IMessageBox> messageBoxCreator)
        {
            // A later registration replaces the earlier creator; the last two arguments carry
            // negative and positive button texts, which ShowMessageBox passes as empty strings.
            _messageBoxCreator = messageBoxCreator;
        }

        public void RegisterHintMessageIndicatorCreator(Func<IHintMessageIndicator> hintMessageIndicatorCreator)
        {
            Logger.WriteLineInfo("HintMessage: Set the hit message indicator");

            _hintMessageIndicatorCreator = hintMessageIndicatorCreator;
        }

        /// <summary>
        /// 用于异步显示页面
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dataContext"></param>
        /// <param name="needCached">是否需要缓存页面，如果需要缓存，首次显示时候会构建页面</param>
        /// <param name="needDisposeLastPage">是否需要释放上一个页面</param>
        /// <param name="ownerType"></param>
        /// <exception cref="NoNullAllowedException"></exception>
        public async Task ShowPageAsync<T>(IPageViewModel dataContext = null, bool needCached = false, bool needDisposeLastPage = true, Type ownerType = null, bool isParentPage = false, bool isAnimated = true) where T : IPageViewModel
        {
            // On Android the outgoing page is neither checked with CanLeave nor disposed, whatever
            // the caller passed.
            if (AppManager.Instance.GetManager<IPlatformManager>().LoginSource == LoginSource.Android)
                needDisposeLastPage = false;

            var pageViewModelType = typeof(T);

            Logger.WriteLineInfo("ShowPageAsync - Page " + pageViewModelType.Name);

            // The leave check and disposal are skipped only when the new data context is a main
            // menu item view model that is already the current main content's view model, so
            // reopening the same menu entry keeps it alive.
            if (!(dataContext is IMainMenuItemViewModel) || _currentMainClientContentView?.ViewModel != dataContext)
            {
                if (needDisposeLastPage)
                {
                    // If the current main content refuses to be left, the method returns before
                    // anything changes: no page is built, no top page is set and nothing is shown.
                    if (_currentMainClientContentView?.ViewModel != null &&
                        !_currentMainClientContentView.ViewModel.CanLeave())
                    {
                        return;
                    }
                }

                if (needDisposeLastPage)
                {
                    // Cached pages keep their view model for reuse, so only an uncached top page's
                    // view model is disposed here.
                    if (_topPage?.ViewModel != null &&
                        !_cachedPages.ContainsValue(_topPage))
                    {
                        _topPage.ViewModel.Dispose();
                    }
                }
            }

            IPage page = null;

            // An existing cached page wins over the creator, so needCached on a later call has no
            // effect once the type is cached; without a cache entry each call builds a fresh page,
            // stored only when needCached is true.
            if (_cachedPages.ContainsKey(pageViewModelType))
            {
                page = _cachedPages[pageViewModelType];
            }
            else if (_pageCreators.ContainsKey(pageViewModelType))
            {
                page = _pageCreators[pageViewModelType]();

                if (needCached)
                {
                    _cachedPages[pageViewModelType] = page;
                }
            }
            else
            {
                // Reached when the type has neither a cached page nor a registered creator.
                throw new NoNullAllowedException($"There is no page creator for Type {pageViewModelType}.");
            }

            if (isParentPage)
            {
                _cachedParentPage[pageViewModelType] = page;
            }

            // The owner is looked up first among cached pages, then among parent pages; if both
            // hold the type, the parent page's SetOnwer call comes last.
            if (ownerType != null && _cachedPages.ContainsKey(ownerType))
            {
                var owenerPage = _cachedPages[ownerType];
                page.SetOnwer(owenerPage);
            }

            if (ownerType != null && _cachedParentPage.ContainsKey(ownerType))
            {
                var owenerPage = _cachedParentPage[ownerType];
                page.SetOnwer(owenerPage);
            }

            // The top page is replaced before the view model swap and before showing, so it has
            // already changed if page.ShowPageAsync later fails.
            _topPage = page;

            var mainClientContentView = page as IMainClientContentView;

            if (mainClientContentView != null)
            {
                _currentMainClientContentView = mainClientContentView;
            }

            // A null dataContext keeps whatever view model the page already has, for example the
            // one from an earlier visit to a cached page.
            if (dataContext != null)
            {
                var oldDataContext = page.ViewModel;

                if (oldDataContext != null)
                {
                    // Passing the page's own current view model again leaves it undisposed.
                    if (dataContext != oldDataContext)
                    {
                        //对于新增的dataContext，则需要销毁旧的dataContext
                        Logger.WriteLineDebug($" oldDataContext.Dispose  Page begin {pageViewModelType} ");

                        oldDataContext.Dispose();

                        Logger.WriteLineDebug($" oldDataContext.Dispose  end begin {pageViewModelType} ");
                    }
                }

                page.ViewModel = dataContext;
            }

            // The event fires before _topPageType is updated, so handlers receive the previous
            // type as OriginalPage; showing the same view-model type twice in a row raises
            // nothing.
            if (_topPageType != pageViewModelType)
            {
                OnTopPageChanged(new TopPageChangedEvent(_topPageType, pageViewModelType));

                _topPageType = pageViewModelType;
            }

            Logger.WriteLineDebug(" page.ShowPageAsync() begin ");

            await page.ShowPageAsync();

            Logger.WriteLineDebug(" page.ShowPageAsync() end ");
        }

        /// <summary>
        /// Synchronous variant that always builds a new page from the creator and shows it; it does
        /// not consult the cache, set the top page, dispose the previous page or raise
        /// TopPageChanged.
        /// </summary>
        public void ShowPage<T>(IPageViewModel dataContext = null, bool needCached = false, bool needDisposeLastPage = true, Type ownerType = null) where T : IPageViewModel
        {
            var pageViewModelType = typeof(T);

            Logger.WriteLineInfo("ShowPageAsync - Page " + pageViewModelType.Name);

            IPage page = null;

            if (_pageCreators.ContainsKey(pageViewModelType))
            {
                page = _pageCreators[pageViewModelType]();
            }
            else
            {
                throw new NoNullAllowedException($"There is no page creator for Type {pageViewModelType}.");
            }

            if (dataContext != null)
            {
                var oldDataContext = page.ViewModel;

                if (oldDataContext != null)
                {
                    if (dataContext != oldDataContext)
                    {
                        //对于新增的dataContext，则需要销毁旧的dataContext
                        oldDataContext.Dispose();
                    }
                }

                page.ViewModel = dataContext;
            }

            page.ShowPage();
        }

        protected virtual void OnTopPageChanged(TopPageChangedEvent args)
        {
            TopPageChanged?.Invoke(this, args);
        }

        public void ShowHintMessage(string message)
        {
            // Checked before the dispatcher call, so a missing creator reaches the caller as an
            // exception instead of being caught and logged below.
            if (_hintMessageIndicatorCreator == null)
            {
                throw new NullReferenceException("Hint message indicator creator is null");
            }

            // The lock keeps callers from racing to create the single indicator; creation and Show
            // run on the main dispatcher because the indicator is a UI element. The lock is taken
            // there, so a caller waiting for the dispatcher holds no lock the main thread needs.
            try
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    lock (_showHintMessageLocker)
                    {
                        if (_hintMessageIndicator == null)
                        {
                            _hintMessageIndicator = _hintMessageIndicatorCreator();
                        }

                        _hintMessageIndicator.Show(message);
                    }
                });
            }
            catch (Exception ex)
            {
                // Any failure inside the dispatcher call, including the indicator's creation or
                // Show, is logged and not rethrown.
                Logger.WriteLineError($"Show hint message error：{ex}");
            }
        }

        /// <summary>
        /// 用于显示对话框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="messageBoxButtonEnum"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        /// <exception cref="NullReferenceException"></exception>
        public MessageBoxResult ShowMessageBox(string title, string message, MessageBoxButtonEnum messageBoxButtonEnum = MessageBoxButtonEnum.OK, IPage owner = null)
        {
            // Unlike ShowHintMessage, nothing here is sent to a dispatcher or caught, so the box
            // is created on the caller's thread and creator or Show exceptions propagate.
            if (_messageBoxCreator == null)
            {
                throw new NullReferenceException("Message box ceator is null");
            }

            var messageBox = _messageBoxCreator(title, message, messageBoxButtonEnum, owner,"","");

            return messageBox.Show();
        }

        /// <summary>
        /// 用于异步显示对话框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="messageBoxButtonEnum"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        /// <exception cref="NullReferenceException"></exception>
        public async Task<MessageBoxResult> ShowMessageBoxAsync(string title, string message, MessageBoxButtonEnum messageBoxButtonEnum = MessageBoxButtonEnum.OK, IPage owner = null, string negativeText = "", string positiveText = "")
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            // Only Desktop uses the registered creator; Android goes through the platform dialog
            // helper, and any other login source returns MessageBoxResult.None without showing
            // anything.
            if (platformManager.LoginSource == LoginSource.Desktop)
            {
                if (_messageBoxCreator == null)
                {
                    throw new NullReferenceException("Message box ceator is null");
                }

                var messageBox = _messageBoxCreator(title, message, messageBoxButtonEnum, owner, negativeText, positiveText);

                return await messageBox.ShowAsync();
            }
            if (platformManager.LoginSource == LoginSource.Android)
            {
                return await platformManager.DialogHelper.AlterMessage(message, title, messageBoxButtonEnum, negativeText, positiveText);
            }

            return MessageBoxResult.None;
        }

        /// <summary>
        /// 获取缓存的页面的ViewModel
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetPageViewModel<T>() where T : IPageViewModel
        {
            // Only cached pages are searched, so a page shown without caching yields default; the
            // cast throws if the cached page's view model is not a T.
            if (_cachedPages.ContainsKey(typeof(T)))
            {
                return (T)_cachedPages[typeof(T)].ViewModel;
            }

            return default;
        }

        /// <summary>
        /// 获取缓存的页面
        /// </summary>
        /// <param name="pageType"></param>
        /// <returns></returns>
        public IPage GetCachedPage(Type pageType)
        {
            if (_cachedPages.ContainsKey(pageType))
            {
                return _cachedPages[pageType];
            }

            return null;
        }

        /// <summary>
        /// 用于缓存页面，形成单例
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <exception cref="InvalidOperationException"></exception>
        /// <exception cref="NoNullAllowedException"></exception>
        public void CachePage<T>() where T : IPageViewModel
        {
            // Builds a page now and stores it, replacing any cached page of that type without
            // disposing the replaced page's view model.
            var pageViewModelType = typeof(T);

            if (!_pageCreators.ContainsKey(pageViewModelType))
            {
                throw new InvalidOperationException($"Page Type {pageViewModelType} exist");
            }

            if (!_pageCreators.ContainsKey(pageViewModelType))
            {
                throw new NoNullAllowedException($"There is no page creator for Type {pageViewModelType}.");
            }


            _cachedPages[pageViewModelType] = _pageCreators[pageViewModelType]();
        }

        public void RemoveCachePage(IPageViewModel viewModel)
        {
            if (viewModel == null)
            {
                return;
            }

            // Takes the first cached key that is the view model's type or a base type or interface
            // of it, so a derived view model removes its base type's entry; with several matches
            // the dictionary's enumeration order decides.
            var key = _cachedPages.Keys.FirstOrDefault(c => c.IsAssignableFrom(viewModel.GetType()));

            if (key == null)
            {
                return;
            }

            if (_cachedPages.ContainsKey(key))
            {
                _cachedPages.Remove(key);
            }
        }

        public void ClearCachePages()
        {
            // Drops every cached page without disposing their view models, and leaves
            // _cachedParentPage untouched; later ShowPageAsync calls rebuild these pages from
            // their creators.
            _cachedPages.Clear();
        }


        /// <summary>
        /// Unlike ShowPageAsync, the new top type is read from the page's view model at run time,
        /// so a null view model sets _topPageType to null and a derived view model type counts as a
        /// change.
        /// </summary>
        private void ChangeTopPage(IPage page)
        {
            if (page == null)
            {
                return;
            }

            _topPage = page;

            var type = page.ViewModel?.GetType();

            if (_topPageType != type)
            {
                OnTopPageChanged(new TopPageChangedEvent(_topPageType, type));

                _topPageType = type;
            }
        }

        /// <summary>
        /// Neither shows lastPage nor disposes the current view model: it removes the current page
        /// from the cache and records lastPage as top; a null lastPage keeps the old top page while
        /// the cache entry is still removed.
        /// </summary>
        public void PopPage(IPageViewModel currentViewModel, IPage lastPage)
        {
            RemoveCachePage(currentViewModel);

            ChangeTopPage(lastPage);
        }
    }

    /// <summary>
    /// Carries view-model types rather than page instances; either may be null, as OriginalPage is
    /// for the first page shown.
    /// </summary>
    public class TopPageChangedEvent : EventArgs
    {
        public Type OriginalPage { get; }

        public Type TopPage { get; }

        public TopPageChangedEvent(Type originalPage, Type topPage)
        {
            OriginalPage = originalPage;

            TopPage = topPage;
        }
    }
}
