/*
 * Declares the manager for diagnosis term templates, their terms and a selection of term items,
 * with a separate event for each kind of change. Templates is read-only, so templates are added
 * and removed only through AddTemplate and RemoveTemplate. Term edits go through AddTerm,
 * UpdateTerm and RemoveTerm, and SaveChanged stores the pending changes. The IsEditing contract
 * says a template can't be selected while it is true, so callers that set SelectedTemplate should
 * check it first.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term;
using System;
using System.Collections.Generic;

using Alsaren.vCloud.Common.Client.Shared.Managers.DiagnosisTerm.Args;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IDiagnosisTermManager : IClientManager
    {
        /// <summary>
        /// 获得默认模板的名称
        /// </summary>
        string DefaultTemplateName { get; set; }

        IEnumerable<TermTemplate> Templates { get; }

        /// <summary>
        /// Setting this while IsEditing is true breaks the contract stated on IsEditing.
        /// SelectedTemplateChanged is the parameterless notice that sits next to it.
        /// </summary>
        TermTemplate SelectedTemplate { get; set; }

        /// <summary>
        /// 添加模板
        /// </summary>

        void AddTemplate(TermTemplate termTemplate);

        /// <summary>
        /// 删除模板
        /// </summary>

        void RemoveTemplate(TermTemplate termTemplate);

        event EventHandler<TermTemplateChangedEventArgs> TermTemplatesChanged;

        /// <summary>
        /// The payload is a plain string, the same type as DefaultTemplateName.
        /// </summary>
        event EventHandler<string> SetDefaultTermTemplate;

        /// <summary>
        /// 存储改变
        /// </summary>
        void SaveChanged();

        /// <summary>
        /// 添加术语
        /// </summary>
        void AddTerm(Term term);

        /// <summary>
        /// The term being replaced and its replacement are passed together. Templates have no
        /// matching update call, only add and remove.
        /// </summary>
        void UpdateTerm(Term oldTerm, Term newTerm);

        /// <summary>
        /// 删除术语
        /// </summary>
        void RemoveTerm(Term term);

        event EventHandler<TermChangedEventArgs> TermChanged;

        /// <summary>
        /// 获取或设置术语简介
        /// </summary>
        string Summary { get; set; }

        event EventHandler<TermItemChangedEventArgs> TermItemChanged;

        /// <summary>
        /// 获取或设置术语关键字录入
        /// </summary>
        string KeyWord { get; set; }

        event EventHandler<TermKeyWordChangedEventArgs> TermKeyWordChanged;

        /// <summary>
        /// 获取键盘上的符号集合
        /// </summary>
        IEnumerable<string> SignValues { get; }

        /// <summary>
        /// Declared next to SignValues, the keyboard's symbol strings, and SetKeyBoardClick, which
        /// takes a key value as a string.
        /// </summary>
        event EventHandler<TermKeyBoardArgs> TermKeyBoardClick;

        /// <summary>
        /// 当点击键盘上面的键时
        /// </summary>
        void SetKeyBoardClick(string keyValue);

        /// <summary>
        /// export template
        /// </summary>
        bool ExportTemplate(string fileName);

        /// <summary>
        /// The event has no payload, so handlers read SelectedTemplate to get the new selection.
        /// </summary>
        event EventHandler SelectedTemplateChanged;

        /// <summary>
        /// 当选中一个术语完成时
        /// </summary>
        event EventHandler<TermSelectedArgs> SelectTermCompleted;

        /// <summary>
        /// 术语选择的清空事件
        /// </summary>
        event EventHandler SelectTermItemsCleared;

        void SelectedTemplateChange();


        void Close();

        /// <summary>
        /// 初始化模板
        /// </summary>
        void InilizationTemplate();

        /// <summary>
        /// 结束术语项选择
        /// </summary>
        void FinishSelectedTermItem();

        /// <summary>
        /// Term items are added and removed one at a time. ClearSelectTermItems empties the whole
        /// selection in one call, and FinishSelectedTermItem ends the selection.
        /// </summary>
        void AddSelectedTermItem(TermItem termItem);

        void RemoveSelectedTermItem(TermItem termItem);

        void ClearSelectTermItems();
        /// <summary>
        /// 当前是否处于编辑状态，为true 时，不能执行选择模板的动作
        /// </summary>
        bool IsEditing { get; set; }

        /// <summary>
        /// CanSave and IsDescription are settable flags, and no change event is declared for
        /// either.
        /// </summary>
        bool CanSave { get; set; }

        bool IsDescription { get; set; }
    }
}
