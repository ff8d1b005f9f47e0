/*
 * Declares the after-sales protocol tags. AfterSalesTag builds a MessageTag from an
 * AfterSalesTagId's integer value and string form plus a TransferType. The static AfterSalesTags
 * class exposes one shared instance per id through properties with private setters. InitializeTags
 * must run before any property is read, because each stays null until then; once the flag is set,
 * repeat calls are ignored. Requests, results, notifications and record-like tags use Dictionary,
 * collections use List, single values use String, Integer or DateTime, and Parameters alone
 * carries Binary data.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Only narrows the constructor to AfterSalesTagId. The base receives (int)id as the number and
    /// id.ToString() as the name, so renaming or renumbering an id member changes both values
    /// passed for that tag.
    /// </summary>
    class AfterSalesTag : MessageTag
    {
        public AfterSalesTag(AfterSalesTagId id, TransferType type)
            : base((int)id,id.ToString(),type)
        {
        }
    }
    /// <summary>
    /// Being static, the class cannot be instantiated; its only state is the flag and the
    /// properties' backing fields, which every caller shares.
    /// </summary>
    static class AfterSalesTags
    {
        /// <summary>
        /// Guards InitializeTags; while it is false every property below returns null.
        /// </summary>
        private static bool _initialized = false;

		/// <summary>
		/// Not every Dictionary tag ends in Request, Result or Notification: GetStorageServer,
		/// NewPatch, RemovePatch, UpdateTerminalInfo, TerminalInfo, TerminalStatusMessage, Patch
		/// and TerminalNotFound are also Dictionary.
		/// </summary>
		public static MessageTag GetStorageServer{get;private set;}
		public static MessageTag GetStorageServerResult{get;private set;}
		public static MessageTag StorageServerUrl{get;private set;}
		public static MessageTag FindTerminalsRequest{get;private set;}
		public static MessageTag FindTerminalsResult{get;private set;}
		public static MessageTag UserId{get;private set;}
		public static MessageTag Terminals{get;private set;}
		public static MessageTag TerminalInfo{get;private set;}
		public static MessageTag TerminalName{get;private set;}
		public static MessageTag OrganizationName{get;private set;}
		public static MessageTag GetTerminalsStatusRequest{get;private set;}
		public static MessageTag TerminalIds{get;private set;}
		public static MessageTag GetTerminalsStatusResult{get;private set;}
		public static MessageTag NewPatch{get;private set;}
		public static MessageTag RemovePatch{get;private set;}
		public static MessageTag PatchName{get;private set;}
		public static MessageTag MinVersion{get;private set;}
		public static MessageTag MaxVersion{get;private set;}
		public static MessageTag Description{get;private set;}
		public static MessageTag FileToken{get;private set;}
		public static MessageTag DuplicatedNameResult{get;private set;}
		public static MessageTag PatchIds{get;private set;}
		public static MessageTag RemoteControlNotification{get;private set;}
		public static MessageTag TerminalId{get;private set;}
		public static MessageTag RemoteControlRequest{get;private set;}
		public static MessageTag PatchId{get;private set;}
		public static MessageTag PushPatchRequest{get;private set;}
		public static MessageTag PushPatchNotification{get;private set;}
		public static MessageTag TerminalsStatus{get;private set;}
		public static MessageTag TerminalState{get;private set;}
		public static MessageTag TerminalStatusMessage{get;private set;}
		public static MessageTag CheckPatchNameRequest{get;private set;}
		public static MessageTag FindPatchesRequest{get;private set;}
		public static MessageTag FindPatchesResult{get;private set;}
		public static MessageTag Patches{get;private set;}
		/// <summary>
		/// CreateTime is the only tag in this class typed DateTime.
		/// </summary>
		public static MessageTag CreateTime{get;private set;}
		public static MessageTag Patch{get;private set;}
		/// <summary>
		/// TotalCount, PageIndex and PageSize are three of the five Integer tags here; the other
		/// two are TerminalState and Size.
		/// </summary>
		public static MessageTag TotalCount{get;private set;}
		public static MessageTag PageIndex{get;private set;}
		public static MessageTag PageSize{get;private set;}
		public static MessageTag Keyword{get;private set;}
		/// <summary>
		/// Version values such as SoftwareVersion, MinVersion and MaxVersion are typed String, not
		/// Integer.
		/// </summary>
		public static MessageTag SoftwareVersion{get;private set;}
		public static MessageTag TerminalModel{get;private set;}
		public static MessageTag Capability{get;private set;}
		public static MessageTag UpdateTerminalInfo{get;private set;}
		public static MessageTag TerminalNotFound{get;private set;}
		public static MessageTag Parameters{get;private set;}
		public static MessageTag FromTerminalNotification{get;private set;}
		public static MessageTag RemoteControlCompleteRequest{get;private set;}
		public static MessageTag FromTerminalRequest{get;private set;}
		public static MessageTag Size{get;private set;}
		public static MessageTag FindUserInfoRequest{get;private set;}
		public static MessageTag FindUserInfoResult{get;private set;}

        /// <summary>
        /// Builds every tag in one pass. _initialized is set only after the last assignment, so an
        /// exception partway leaves it false and the next call rebuilds every tag. A call after
        /// success keeps the existing instances, so references callers already hold stay the same
        /// objects.
        /// </summary>
        internal static void InitializeTags()
        {
            if (!_initialized)
            {
				GetStorageServer = new AfterSalesTag(AfterSalesTagId.GetStorageServer, TransferType.Dictionary);
				GetStorageServerResult = new AfterSalesTag(AfterSalesTagId.GetStorageServerResult, TransferType.Dictionary);
				StorageServerUrl = new AfterSalesTag(AfterSalesTagId.StorageServerUrl, TransferType.String);
				FindTerminalsRequest = new AfterSalesTag(AfterSalesTagId.FindTerminalsRequest, TransferType.Dictionary);
				FindTerminalsResult = new AfterSalesTag(AfterSalesTagId.FindTerminalsResult, TransferType.Dictionary);
				UserId = new AfterSalesTag(AfterSalesTagId.UserId, TransferType.String);
				Terminals = new AfterSalesTag(AfterSalesTagId.Terminals, TransferType.List);
				TerminalInfo = new AfterSalesTag(AfterSalesTagId.TerminalInfo, TransferType.Dictionary);
				TerminalName = new AfterSalesTag(AfterSalesTagId.TerminalName, TransferType.String);
				OrganizationName = new AfterSalesTag(AfterSalesTagId.OrganizationName, TransferType.String);
				GetTerminalsStatusRequest = new AfterSalesTag(AfterSalesTagId.GetTerminalsStatusRequest, TransferType.Dictionary);
				GetTerminalsStatusResult = new AfterSalesTag(AfterSalesTagId.GetTerminalsStatusResult, TransferType.Dictionary);
				// TerminalIds is declared before GetTerminalsStatusResult but assigned after it.
				// Each assignment stands alone, so their order here has no effect.
				TerminalIds = new AfterSalesTag(AfterSalesTagId.TerminalIds, TransferType.List);
				NewPatch = new AfterSalesTag(AfterSalesTagId.NewPatch, TransferType.Dictionary);
				RemovePatch = new AfterSalesTag(AfterSalesTagId.RemovePatch, TransferType.Dictionary);
				PatchName = new AfterSalesTag(AfterSalesTagId.PatchName, TransferType.String);
				MinVersion = new AfterSalesTag(AfterSalesTagId.MinVersion, TransferType.String);
				MaxVersion = new AfterSalesTag(AfterSalesTagId.MaxVersion, TransferType.String);
				Description = new AfterSalesTag(AfterSalesTagId.Description, TransferType.String);
				FileToken = new AfterSalesTag(AfterSalesTagId.FileToken, TransferType.String);
				DuplicatedNameResult = new AfterSalesTag(AfterSalesTagId.DuplicatedNameResult, TransferType.Dictionary);
				PatchIds = new AfterSalesTag(AfterSalesTagId.PatchIds, TransferType.List);
				RemoteControlNotification = new AfterSalesTag(AfterSalesTagId.RemoteControlNotification, TransferType.Dictionary);
				TerminalId = new AfterSalesTag(AfterSalesTagId.TerminalId, TransferType.String);
				RemoteControlRequest = new AfterSalesTag(AfterSalesTagId.RemoteControlRequest, TransferType.Dictionary);
				PatchId = new AfterSalesTag(AfterSalesTagId.PatchId, TransferType.String);
				PushPatchRequest = new AfterSalesTag(AfterSalesTagId.PushPatchRequest, TransferType.Dictionary);
				PushPatchNotification = new AfterSalesTag(AfterSalesTagId.PushPatchNotification, TransferType.Dictionary);
				// TerminalsStatus is a List, while TerminalState, assigned just after it, is a
				// single Integer.
				TerminalsStatus = new AfterSalesTag(AfterSalesTagId.TerminalsStatus, TransferType.List);
				TerminalState = new AfterSalesTag(AfterSalesTagId.TerminalState, TransferType.Integer);
				TerminalStatusMessage = new AfterSalesTag(AfterSalesTagId.TerminalStatusMessage, TransferType.Dictionary);
				CheckPatchNameRequest = new AfterSalesTag(AfterSalesTagId.CheckPatchNameRequest, TransferType.Dictionary);
				FindPatchesRequest = new AfterSalesTag(AfterSalesTagId.FindPatchesRequest, TransferType.Dictionary);
				FindPatchesResult = new AfterSalesTag(AfterSalesTagId.FindPatchesResult, TransferType.Dictionary);
				Patches = new AfterSalesTag(AfterSalesTagId.Patches, TransferType.List);
				CreateTime = new AfterSalesTag(AfterSalesTagId.CreateTime, TransferType.DateTime);
				Patch = new AfterSalesTag(AfterSalesTagId.Patch, TransferType.Dictionary);
				TotalCount = new AfterSalesTag(AfterSalesTagId.TotalCount, TransferType.Integer);
				PageIndex = new AfterSalesTag(AfterSalesTagId.PageIndex, TransferType.Integer);
				PageSize = new AfterSalesTag(AfterSalesTagId.PageSize, TransferType.Integer);
				Keyword = new AfterSalesTag(AfterSalesTagId.Keyword, TransferType.String);
				SoftwareVersion = new AfterSalesTag(AfterSalesTagId.SoftwareVersion, TransferType.String);
				TerminalModel = new AfterSalesTag(AfterSalesTagId.TerminalModel, TransferType.String);
				Capability = new AfterSalesTag(AfterSalesTagId.Capability, TransferType.String);
				UpdateTerminalInfo = new AfterSalesTag(AfterSalesTagId.UpdateTerminalInfo, TransferType.Dictionary);
				TerminalNotFound = new AfterSalesTag(AfterSalesTagId.TerminalNotFound, TransferType.Dictionary);
				// Parameters is the only tag in this file typed Binary.
				Parameters = new AfterSalesTag(AfterSalesTagId.Parameters, TransferType.Binary);
				FromTerminalNotification = new AfterSalesTag(AfterSalesTagId.FromTerminalNotification, TransferType.Dictionary);
				RemoteControlCompleteRequest = new AfterSalesTag(AfterSalesTagId.RemoteControlCompleteRequest, TransferType.Dictionary);
				FromTerminalRequest = new AfterSalesTag(AfterSalesTagId.FromTerminalRequest, TransferType.Dictionary);
				Size = new AfterSalesTag(AfterSalesTagId.Size, TransferType.Integer);
				// FindUserInfoRequest and FindUserInfoResult are the last pair. A new tag needs a
				// property above, an AfterSalesTagId member and an assignment here before
				// _initialized is set; otherwise it stays null.
				FindUserInfoRequest = new AfterSalesTag(AfterSalesTagId.FindUserInfoRequest, TransferType.Dictionary);
				FindUserInfoResult = new AfterSalesTag(AfterSalesTagId.FindUserInfoResult, TransferType.Dictionary);
                _initialized = true;
            }
        }
    }
}
