using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Alarming.Model;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Alarming.ViewModel;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Guidance.ViewModel;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// Contract for page navigation, page caching, message boxes and hint messages. The creators
    /// must be registered before pages or dialogs can be shown.
    /// </summary>
    public interface IUIManager : IClientManager
    {
        /// <summary>
        /// 当前显示的页面
        /// </summary>
        IPage CurrentPage { get; }

        /// <summary>
        /// 当前显示页面的父页面（无父页面时，实际已经是主页面）
        /// </summary>
        IPage CurrentMainContentPage { get; }

        /// <summary>
        /// 通过旧的方式实现的注册
        /// </summary>
        /// <param name="pageCreator"></param>
        /// <param name="forceRegister"></param>
        /// <typeparam name="T"></typeparam>
        void RegisterPageCreator<T>(Func<IPage> pageCreator, bool forceRegister = false) where T : IPageViewModel;
       
        /// <summary>
        /// 注册消息对话框
        /// </summary>
        void RegisterMessageBoxCreator(Func<string, string, MessageBoxButtonEnum, IPage, string, string, IMessageBox> createMessageBoxWindow);
       
        /// <summary>
        /// 注册提示消息组件
        /// </summary>
        /// <param name="hintMessageIndicatorCreator"></param>
        void RegisterHintMessageIndicatorCreator(Func<IHintMessageIndicator> hintMessageIndicatorCreator);
        
        /// <summary>
        /// 新的基于IPage的注册
        /// </summary>
        Task ShowPageAsync<T>(IPageViewModel dataContext = null, bool needCached = false, bool needDisposeLastPage = true, Type ownerType = null) where T : IPageViewModel;
       
        /// <summary>
        /// 新的基于IPage的注册
        /// </summary>
        void ShowPage<T>(IPageViewModel dataContext = null, bool needCached = false, bool needDisposeLastPage = true, Type ownerType = null) where T : IPageViewModel;
       
        /// <summary>
        /// 顶层页面发生变化时触发
        /// </summary>
        event EventHandler<TopPageChangedEvent> TopPageChanged;

        /// <summary>
        /// 缓存页面，方便后续的显示
        /// </summary>
        void CachePage<T>() where T : IPageViewModel;

        /// <summary>
        /// 显示提示消息
        /// </summary>
        /// <param name="message"></param>
        void ShowHintMessage(string message);

        /// <summary>
        /// 阻塞消息对话框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="messageBoxButtonEnum"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        MessageBoxResult ShowMessageBox(string title, string message, MessageBoxButtonEnum messageBoxButtonEnum = MessageBoxButtonEnum.Ok, IPage owner = null);

        /// <summary>
        /// 非阻塞消息对话框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <param name="messageBoxButtonEnum"></param>
        /// <param name="owner"></param>
        /// <param name="negativeText"></param>
        /// <param name="positiveText"></param>
        /// <returns></returns>
        Task<MessageBoxResult> ShowMessageBoxAsync(string title, string message, MessageBoxButtonEnum messageBoxButtonEnum = MessageBoxButtonEnum.Ok, IPage owner = null, string negativeText = "", string positiveText = "");

        /// <summary>
        /// 获取已缓存好的页面的ViewModel
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        T GetPageViewModel<T>() where T : IPageViewModel;

        /// <summary>
        /// 根据页面类型获取缓存的页面
        /// </summary>
        /// <param name="pageType"></param>
        /// <returns></returns>
        IPage GetCachedPage(Type pageType);

        /// <summary>
        /// 清除缓存的所有页面
        /// </summary>
        void ClearCachePages();
        /// <summary>
        /// 移除指定的缓存页面
        /// </summary>
        /// <param name="viewModel"></param>
        void RemoveCachePage(IPageViewModel viewModel);

        /// <summary>
        /// 用于页面堆栈后退最后的收尾工作
        /// </summary>
        /// <param name="currentViewModel"></param>
        /// <param name="lastPage"></param>
        void PopPage(IPageViewModel currentViewModel, IPage lastPage);
    }
}
