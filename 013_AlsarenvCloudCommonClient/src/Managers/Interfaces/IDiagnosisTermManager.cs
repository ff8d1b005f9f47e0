/*
 * Contract for diagnosis-term templates: it holds a template list with a selected and a default
 * name, edits the terms inside templates, and keeps a keyword, a summary and a set of selected
 * term items. Each kind of change has its own event, and the selection is built with add, remove
 * and clear calls next to FinishSelectedTermItem.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.DiagnosisTerm.Args;
using Alsaren.vCloud.DiagnosisTerm.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IDiagnosisTermManager : IClientManager
    {
        string DefaultTemplateName { get; set; }
        IEnumerable<TermTemplate> Templates { get; }
        TermTemplate SelectedTemplate { get; set; }

        void AddTemplate(TermTemplate termTemplate);
        void RemoveTemplate(TermTemplate termTemplate);

        event EventHandler<TermTemplateChangedEventArgs> TermTemplatesChanged;
        event EventHandler<string> SetDefaultTermTemplate;
        void SaveChanged();
        void AddTerm(Term term);
        /// <summary>
        /// Takes the term being replaced and its replacement as two separate values rather than one
        /// edited object.
        /// </summary>
        void UpdateTerm(Term oldTerm, Term newTerm);
        void RemoveTerm(Term term);
        event EventHandler<TermChangedEventArgs> TermChanged;
        string Summary { get; set; }
        event EventHandler<TermItemChangedEventArgs> TermItemChanged;

        string KeyWord { get; set; }
        event EventHandler<TermKeyWordChangedEventArgs> TermKeyWordChanged;
        IEnumerable<string> SignValues { get; }

        event EventHandler<TermKeyBoardArgs> TermKeyBoardClick;
        void SetKeyBoardClick(string keyValue);
        /// <summary>
        /// Takes only a target file name, with no template argument, and reports the outcome as a
        /// bool.
        /// </summary>
        bool ExportTemplate(string fileName);
        event EventHandler SelectedTemplateChanged;

        event EventHandler<DiagnosisTerm.Args.TermSelectedArgs> SelectTermCompleted;
        event EventHandler SelectTermItemsCleared;

        void SelectedTemplateChange();
        void Close();
        void InilizationTemplate();

        void FinishSelectedTermItem();
        void AddSelectedTermItem(TermItem termItem);
        void RemoveSelectedTermItem(TermItem termItem);
        void ClearSelectTermItems();
        /// <summary>
        /// IsEditing, CanSave and IsDescription are settable flags with no change events declared
        /// here, so listeners cannot observe them through this interface.
        /// </summary>
        bool IsEditing { get; set; }

        bool CanSave { get; set; }

        bool IsDescription { get; set; }
    }
}
