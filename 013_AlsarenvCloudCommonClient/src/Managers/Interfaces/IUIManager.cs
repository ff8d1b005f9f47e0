using System;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 客户端股上管理器操作接口
    /// </summary>
    public interface IUIManager : IClientManager
    {
        /// <summary>
        /// 当前页面
        /// </summary>
        IPage CurrentPage { get; }

        /// <summary>
        /// 当前主内容区页面
        /// </summary>
        IPage CurrentMainContentPage { get; }

        /// <summary>
        /// 注册 Page 创建器
        /// </summary>
        /// <param name="pageCreator"></param>
        /// <param name="forceRegister"></param>
        void RegisterPageCreator<T>(Func<IPage> pageCreator, bool forceRegister = false)
            where T : IPageViewModel;

        /// <summary>
        /// 注册 MessageBoxWindow 创建器
        /// </summary>
        /// <param name="createMessageBoxWindow"></param>
        void RegisterMessageBoxCreator(Func<string, string, MessageBoxButtonEnum, IPage,
            string, string, IMessageBox> createMessageBoxWindow);

        /// <summary>
        /// 注册 HintMessageIndicator 创建器
        /// </summary>
        /// <param name="hintMessageIndicatorCreator"></param>
        void RegisterHintMessageIndicatorCreator(Func<IHintMessageIndicator> hintMessageIndicatorCreator);

        /// <summary>
        /// 显示指定 Page
        /// </summary>
        /// <param name="viewModel"></param>
        /// <exception cref="ArgumentException"></exception>
        // isAnimated: whether the host animates the page change (Mobile passes false for instant pages); this
        // manager hands pages to the host and does not animate itself.
        System.Threading.Tasks.Task ShowPageAsync<T>(IPageViewModel dataContext = null, bool needCached = false, bool needDisposeLastPage = true, Type ownerType = null, bool isParentPage = false, bool isAnimated = true) where T : IPageViewModel;

        /// <summary>
        /// 显示指定 Page
        /// </summary>
        /// <param name="viewModel"></param>
        /// <exception cref="ArgumentException"></exception>
        void ShowPage<T>(IPageViewModel dataContext = null, bool needCached = false, bool needDisposeLastPage = true, Type ownerType = null) where T : IPageViewModel;

        /// <summary>
        /// 最前面的page改变事件
        /// </summary>
        event EventHandler<TopPageChangedEvent> TopPageChanged;

        /// <summary>
        /// 缓存指定 Page
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        void CachePage<T>() where T : IPageViewModel;

        /// <summary>
        /// 显示提示消息
        /// </summary>
        /// <param name="message"></param>
        void ShowHintMessage(string message);

        ///<summary>
        /// 显示消息框
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="message">信息</param>
        /// <param name="messageBoxButtonEnum">按钮</param>
        /// <returns>用户操作</returns>
        /// <exception cref="ArgumentNullException"></exception>
        MessageBoxResult ShowMessageBox(string title,
            string message,
            MessageBoxButtonEnum messageBoxButtonEnum = MessageBoxButtonEnum.Ok,
            IPage owner=null);
            
        ///<summary>
        /// 显示消息框
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="message">信息</param>
        /// <param name="messageBoxButtonEnum">按钮</param>
        /// <returns>用户操作</returns>
        /// <exception cref="ArgumentNullException"></exception>
        System.Threading.Tasks.Task<MessageBoxResult> ShowMessageBoxAsync(string title,
            string message,
            MessageBoxButtonEnum messageBoxButtonEnum = MessageBoxButtonEnum.Ok,
            IPage owner=null,
            string negativeText = "",
            string positiveText = "");
            
        /// <summary>
        /// 获取指定 Page 的数据模型
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        T GetPageViewModel<T>() where T : IPageViewModel;

       /// <summary>
       /// Looks up a page cached earlier by its page type; the code shows no rule for a type that
       /// was never cached.
       /// </summary>
       IPage GetCachedPage(Type pageType);

        /// <summary>
        /// 清楚所有page
        /// </summary>
        void ClearCachePages();

        /// <summary>
        /// 移除指定的page
        /// </summary>
        /// <param name="viewModel"></param>
        void RemoveCachePage(IPageViewModel viewModel);

        /// <summary>
        /// 显示上一个page
        /// </summary>
        /// <param name="currentViewModel">当前page的viewModel</param>
        void PopPage(IPageViewModel currentViewModel, IPage lastPage);
    }
}
