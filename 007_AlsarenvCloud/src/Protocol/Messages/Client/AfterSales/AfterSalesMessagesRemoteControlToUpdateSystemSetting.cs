/*
 * Declares the after-sales message classes of the client protocol: remote control, removal of
 * patches and printer drivers, maintenance scripts, terminal records and status, forced
 * disconnection, and update requests with their notifications. Each class is tied to an
 * AfterSalesTagId through MessageClass. Each property is tied to a tag through MessageMember, or
 * to a list tag plus an item tag through MessageListMember. Every class has a static Convert that
 * passes a received Message to the generic ConvertToMessage with its own type. Many tags are
 * reused across classes, so one tag carries the same field wherever it appears, and changing a tag
 * in AfterSalesTagId affects every class that uses it.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    /// <summary>
    /// 远程控制终端
    /// </summary>
    [MessageClass(AfterSalesTagId.RemoteControlNotification)]
    internal class RemoteControlNotification : DictionaryMessage
    {
        /// <summary>
        /// The payload is kept as raw bytes under the Parameters tag; nothing in this class reads
        /// or checks its layout, so callers get exactly the bytes the message held.
        /// </summary>
        [MessageMember(AfterSalesTagId.Parameters)]
        public byte[] Parameters { get; set; }

        /// <summary>
        /// Holds a single terminal id; RemoteControlRequest carries a list instead, and the items
        /// of that list use this same TerminalId tag.
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// Builds the typed notification by calling the inherited ConvertToMessage with this class
        /// as the type argument; the call needs no qualifier because the class itself derives from
        /// DictionaryMessage.
        /// </summary>
        public static RemoteControlNotification Convert(Message message)
        {
            return ConvertToMessage<RemoteControlNotification>(message);
        }
    }

    /// <summary>
    /// Request form of remote control, derived from ClientRequestMessage; it reuses the Parameters
    /// tag of RemoteControlNotification, so the byte payload sits under one tag in both messages.
    /// </summary>
    [MessageClass(AfterSalesTagId.RemoteControlRequest)]
    internal class RemoteControlRequest : ClientRequestMessage
    {
        [MessageMember(AfterSalesTagId.Parameters)]
        public byte[] Parameters { get; set; }

        /// <summary>
        /// The first tag names the list and the second its items, which share the TerminalId tag
        /// with the notification's single id; the IReadOnlyList type lets callers read the ids but
        /// not change the list through this property.
        /// </summary>
        [MessageListMember(AfterSalesTagId.TerminalIds, AfterSalesTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        /// <summary>
        /// Calls DictionaryMessage.ConvertToMessage by its full name with this type; the members
        /// filled are the ones tagged in this class.
        /// </summary>
        public static RemoteControlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoteControlRequest>(message);
        }
    }

    /// <summary>
    /// 移除补丁
    /// </summary>
    [MessageClass(AfterSalesTagId.RemovePatch)]
    internal class RemovePatchRequest : ClientRequestMessage
    {
        /// <summary>
        /// Patch ids go in a list tagged PatchIds whose items use the PatchId tag, the same tag
        /// UpdatePatchInfoRequest puts on its single Id.
        /// </summary>
        [MessageListMember(AfterSalesTagId.PatchIds, AfterSalesTagId.PatchId)]
        public IReadOnlyList<string> PatchIds { get; set; }

        /// <summary>
        /// Converts through DictionaryMessage.ConvertToMessage, the same path every request class
        /// here uses.
        /// </summary>
        public static RemovePatchRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemovePatchRequest>(message);
        }
    }

    /// <summary>
    /// 移除打印机驱动
    /// </summary>
    [MessageClass(AfterSalesTagId.RemovePrinterDriveRequest)]
    internal class RemovePrinterDriveRequest : ClientRequestMessage
    {
        /// <summary>
        /// Holds only one driver id, unlike RemovePatchRequest, which carries a list of patch ids.
        /// </summary>
        [MessageMember(AfterSalesTagId.PrinterDriveId)]
        public string PrinterDriveId { get; set; }

        /// <summary>
        /// Produces the typed request from the received Message with the same generic conversion.
        /// </summary>
        public static RemovePrinterDriveRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemovePrinterDriveRequest>(message);
        }
    }

    /// <summary>
    /// 远程维护脚本通知
    /// </summary>
    [MessageClass(AfterSalesTagId.RunScriptNotification)]
    public class RunScriptNotification : DictionaryMessage
    {
        /// <summary>
        /// ScriptName, ScriptVersion and FileToken use the same tags as ScriptInfoMessage and
        /// UpdateScriptRequest, so a script's name, version and token keep one tag across the
        /// notification, the info record and the update request.
        /// </summary>
        [MessageMember(AfterSalesTagId.ScriptName)]
        public string ScriptName { get; set; }

        [MessageMember(AfterSalesTagId.ScriptVersion)]
        public string ScriptVersion { get; set; }

        /// <summary>
        /// FileToken is an opaque string; this class never turns it into file content.
        /// </summary>
        [MessageMember(AfterSalesTagId.FileToken)]
        public string FileToken { get; set; }
        /// <summary>
        /// The list tag AdditionParameters holds items tagged AdditionParameterMessage; IEnumerable
        /// gives callers enumeration only, and the property starts as null on a new instance until
        /// something assigns it.
        /// </summary>
        [MessageListMember(AfterSalesTagId.AdditionParameters, AfterSalesTagId.AdditionParameterMessage)]
        public IEnumerable<AdditionParameterMessage> Parameters { get; set; }

        /// <summary>
        /// Converts with this class as the type argument; the result carries whichever tagged
        /// members the conversion filled.
        /// </summary>
        public static RunScriptNotification Convert(Message message)
        {
            return ConvertToMessage<RunScriptNotification>(message);
        }
    }

    /// <summary>
    /// 运行脚本请求
    /// </summary>
    [MessageClass(AfterSalesTagId.RunScriptRequest)]
    public class RunScriptRequest : ClientRequestMessage
    {
        /// <summary>
        /// Unlike RunScriptNotification, the request names the script only by version, with no
        /// ScriptName or FileToken, and adds one target TerminalId plus a maintenance type.
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId { get; set; }
        [MessageMember(AfterSalesTagId.ScriptVersion)]
        public string ScriptVersion { get; set; }
        /// <summary>
        /// Enum-typed member; a new instance holds the enum's default value until it is assigned.
        /// </summary>
        [MessageMember(AfterSalesTagId.RemoteMaintenanceType)]
        public RemoteMaintenanceType RemoteMaintenanceType { get; set; }
        /// <summary>
        /// Declared with the same list and item tags as RunScriptNotification.Parameters, so both
        /// classes describe the additional parameters the same way.
        /// </summary>
        [MessageListMember(AfterSalesTagId.AdditionParameters, AfterSalesTagId.AdditionParameterMessage)]
        public IEnumerable<AdditionParameterMessage> Parameters { get; set; }

        /// <summary>
        /// Same generic conversion, reached through the DictionaryMessage name.
        /// </summary>
        public static RunScriptRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RunScriptRequest>(message);
        }
    }

    /// <summary>
    /// 脚本信息
    /// </summary>
    [MessageClass(AfterSalesTagId.ScriptInfo)]
    public class ScriptInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// ScriptId is the identifier tag shared with ScriptReturnRequest, TestCreateNewRequqst and
        /// UpdateScriptRequest.
        /// </summary>
        [MessageMember(AfterSalesTagId.ScriptId)]
        public string ScriptId { get; set; }

        [MessageMember(AfterSalesTagId.ScriptName)]
        public string ScriptName { get; set; }

        [MessageMember(AfterSalesTagId.ScriptVersion)]
        public string ScriptVersion { get; set; }

        [MessageMember(AfterSalesTagId.FileToken)]
        public string FileToken { get; set; }

        /// <summary>
        /// The property is named Description but is bound to the ScriptDescription tag, not the
        /// Description tag the terminal messages use, so the two descriptions never share a tag.
        /// </summary>
        [MessageMember(AfterSalesTagId.ScriptDescription)]
        public string Description { get; set; }

        /// <summary>
        /// Builds the script record from a Message with the generic conversion.
        /// </summary>
        public static ScriptInfoMessage Convert(Message message)
        {
            return ConvertToMessage<ScriptInfoMessage>(message);
        }
    }

    /// <summary>
    /// 返回脚本请求
    /// </summary>
    [MessageClass(AfterSalesTagId.ScriptReturnRequest)]
    public class ScriptReturnRequest : ClientRequestMessage
    {
        /// <summary>
        /// Identifies the script by both name and id, and by no other member.
        /// </summary>
        [MessageMember(AfterSalesTagId.ScriptName)]
        public string ScriptName { get; set; }
        [MessageMember(AfterSalesTagId.ScriptId)]
        public string ScriptId { get; set; }

        /// <summary>
        /// Converts through DictionaryMessage.ConvertToMessage with this type.
        /// </summary>
        public static ScriptReturnRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ScriptReturnRequest>(message);
        }
    }

    /// <summary>
    /// 终端强制断开通知
    /// </summary>
    [MessageClass(AfterSalesTagId.TerminalForceDisconnectNotification)]
    public class TerminalForceDisconnectNotification : DictionaryMessage
    {
        /// <summary>
        /// TerminalId names the terminal being disconnected; the Type member below is bound to the
        /// DisconnectType tag and typed by the DisconnectType enum.
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(AfterSalesTagId.DisconnectType)]
        public DisconnectType Type { get; set; }

        /// <summary>
        /// Produces the typed notification with the generic conversion.
        /// </summary>
        public static TerminalForceDisconnectNotification Convert(Message message)
        {
            return ConvertToMessage<TerminalForceDisconnectNotification>(message);
        }
    }

    /// <summary>
    /// 终端强制断开请求
    /// </summary>
    [MessageClass(AfterSalesTagId.TerminalForceDisconnectRequest)]
    public class TerminalForceDisconnectRequest : DictionaryMessage
    {
        /// <summary>
        /// The class declares no members, so only its class tag sets it apart; unlike most requests
        /// here it derives from DictionaryMessage rather than ClientRequestMessage, and Convert
        /// still goes through ConvertToMessage.
        /// </summary>
        public static TerminalForceDisconnectRequest Convert(Message message)
        {
            return ConvertToMessage<TerminalForceDisconnectRequest>(message);
        }
    }

    /// <summary>
    /// Free-text remark record for a terminal, made only of strings; TerminalMessage3 embeds it as
    /// RemarkInfo, and the TerminalRemarkMessage tag is both this class's tag and that member's
    /// tag.
    /// </summary>
    [MessageClass(AfterSalesTagId.TerminalRemarkMessage)]
    public class TerminalRemarkMessage : DictionaryMessage
    {
        [MessageMember(AfterSalesTagId.Country)]
        public string Country { get; set; }
        [MessageMember(AfterSalesTagId.Province)]
        public string Province { get; set; }
        [MessageMember(AfterSalesTagId.AgentName)]
        public string AgentName { get; set; }
        [MessageMember(AfterSalesTagId.HospitalName)]
        public string HospitalName { get; set; }
        [MessageMember(AfterSalesTagId.OtherRemark)]
        public string OtherRemark { get; set; }
        /// <summary>
        /// Converts a standalone remark Message; the same class is also the member type of
        /// TerminalMessage3.RemarkInfo.
        /// </summary>
        public static TerminalRemarkMessage Convert(Message message)
        {
            return ConvertToMessage<TerminalRemarkMessage>(message);
        }
    }
    /// <summary>
    /// 终端消息
    /// </summary>
    [MessageClass(AfterSalesTagId.TerminalMessage3)]
    public class TerminalMessage3 : DictionaryMessage
    {
        /// <summary>
        /// Id, Name and OrganizationDescription are bound to TerminalId, TerminalName and
        /// OrganizationName, so property names and tag names differ here; match fields by tag, not
        /// by property name.
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string Id { get; set; }

        [MessageMember(AfterSalesTagId.TerminalName)]
        public string Name { get; set; }

        [MessageMember(AfterSalesTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// Holds the after-sales state enum under the TerminalState tag, the tag
        /// TerminalStatusMessage also uses.
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalState)]
        public TerminalAfterSalesState TerminalState { get; set; }

        [MessageMember(AfterSalesTagId.OrganizationName)]
        public string OrganizationDescription { get; set; }

        [MessageMember(AfterSalesTagId.SoftwareVersion)]
        public string SoftwareVersion { get; set; }

        [MessageMember(AfterSalesTagId.TerminalModel)]
        public string Model { get; set; }

        [MessageMember(AfterSalesTagId.Capability)]
        public string Capability { get; set; }
        [MessageMember(AfterSalesTagId.SerialNumber)]
        public string SerialNumber { get; set; }
        /// <summary>
        /// A plain bool; a new instance starts with false until it is assigned.
        /// </summary>
        [MessageMember(AfterSalesTagId.IsSonopost)]
        public bool IsSonopost { get; set; }
        /// <summary>
        /// The remark is a whole DictionaryMessage subclass held as one member; this member is the
        /// only one TerminalMessage2 lacks.
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalRemarkMessage)]
        public TerminalRemarkMessage RemarkInfo { get; set; }

        /// <summary>
        /// Converts with TerminalMessage3 as the type argument, so RemarkInfo is filled only if the
        /// conversion handles the nested message.
        /// </summary>
        public static TerminalMessage3 Convert(Message message)
        {
            return ConvertToMessage<TerminalMessage3>(message);
        }
    }
    /// <summary>
    /// Same members and tags as TerminalMessage3 except RemarkInfo, under its own class tag
    /// TerminalMessage2.
    /// </summary>
    [MessageClass(AfterSalesTagId.TerminalMessage2)]
    public class TerminalMessage2 : DictionaryMessage
    {
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string Id { get; set; }

        [MessageMember(AfterSalesTagId.TerminalName)]
        public string Name { get; set; }

        [MessageMember(AfterSalesTagId.Description)]
        public string Description { get; set; }

        [MessageMember(AfterSalesTagId.TerminalState)]
        public TerminalAfterSalesState TerminalState { get; set; }

        [MessageMember(AfterSalesTagId.OrganizationName)]
        public string OrganizationDescription { get; set; }

        [MessageMember(AfterSalesTagId.SoftwareVersion)]
        public string SoftwareVersion { get; set; }

        [MessageMember(AfterSalesTagId.TerminalModel)]
        public string Model { get; set; }

        [MessageMember(AfterSalesTagId.Capability)]
        public string Capability { get; set; }
        [MessageMember(AfterSalesTagId.SerialNumber)]
        public string SerialNumber { get; set; }
        /// <summary>
        /// IsSonopost is what TerminalMessage2 has over TerminalMessage; the tag is also used by
        /// UpdatePatchInfoRequest.
        /// </summary>
        [MessageMember(AfterSalesTagId.IsSonopost)]
        public bool IsSonopost { get; set; }

        /// <summary>
        /// Builds the second terminal record form with the generic conversion.
        /// </summary>
        public static TerminalMessage2 Convert(Message message)
        {
            return ConvertToMessage<TerminalMessage2>(message);
        }
    }

    /// <summary>
    /// The smallest terminal record: the tags of TerminalMessage2 without IsSonopost, with the
    /// class tag TerminalInfo, which does not follow the class name.
    /// </summary>
    [MessageClass(AfterSalesTagId.TerminalInfo)]
    public class TerminalMessage : DictionaryMessage
    {
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string Id { get; set; }

        [MessageMember(AfterSalesTagId.TerminalName)]
        public string Name { get; set; }

        [MessageMember(AfterSalesTagId.Description)]
        public string Description { get; set; }

        [MessageMember(AfterSalesTagId.TerminalState)]
        public TerminalAfterSalesState TerminalState { get; set; }

        [MessageMember(AfterSalesTagId.OrganizationName)]
        public string OrganizationDescription { get; set; }

        [MessageMember(AfterSalesTagId.SoftwareVersion)]
        public string SoftwareVersion { get; set; }

        [MessageMember(AfterSalesTagId.TerminalModel)]
        public string Model { get; set; }

        [MessageMember(AfterSalesTagId.Capability)]
        public string Capability { get; set; }
        [MessageMember(AfterSalesTagId.SerialNumber)]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Converts with TerminalMessage as the type argument.
        /// </summary>
        public static TerminalMessage Convert(Message message)
        {
            return ConvertToMessage<TerminalMessage>(message);
        }
    }

    /// <summary>
    /// 终端没找到
    /// </summary>
    [MessageClass(AfterSalesTagId.TerminalNotFound)]
    internal class TerminalNotFoundResult : DictionaryMessage
    {
        /// <summary>
        /// Carries only the id of the terminal that was not found.
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId { get; set; }

        public static TerminalNotFoundResult Convert(Message message)
        {
            return ConvertToMessage<TerminalNotFoundResult>(message);
        }
    }

    /// <summary>
    /// 终端状态
    /// </summary>
    [MessageClass(AfterSalesTagId.TerminalStatusMessage)]
    internal class TerminalStatusMessage : DictionaryMessage
    {
        /// <summary>
        /// TerminalId and TerminalState reuse the tags of the terminal records, so a status update
        /// names the terminal and state with the same tags.
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId { get; set; }
        [MessageMember(AfterSalesTagId.TerminalState)]
        public TerminalAfterSalesState TerminalState { get; set; }

        public static TerminalStatusMessage Convert(Message message)
        {
            return ConvertToMessage<TerminalStatusMessage>(message);
        }
    }

    /// <summary>
    /// 创建新测试请求
    /// </summary>
    [MessageClass(AfterSalesTagId.TestCreateNewRequqst)]
    public class TestCreateNewRequqst : ClientRequestMessage
    {
        /// <summary>
        /// Besides the script name and id, the request carries two generic strings under the
        /// TestProperty1 and TestProperty2 tags.
        /// </summary>
        [MessageMember(AfterSalesTagId.ScriptName)]
        public string ScriptName { get; set; }
        [MessageMember(AfterSalesTagId.ScriptId)]
        public string ScriptId { get; set; }
        [MessageMember(AfterSalesTagId.TestProperty1)]
        public string TestProperty1 { get; set; }
        [MessageMember(AfterSalesTagId.TestProperty2)]
        public string TestProperty2 { get; set; }

        /// <summary>
        /// Converts through DictionaryMessage.ConvertToMessage like the other requests.
        /// </summary>
        public static TestCreateNewRequqst Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TestCreateNewRequqst>(message);
        }
    }
    /// <summary>
    /// 更新API通知
    /// </summary>
    [MessageClass(AfterSalesTagId.UpdateApiNotification)]
    public class UpdateApiNotification : DictionaryMessage
    {
        /// <summary>
        /// 终端Id
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [MessageMember(AfterSalesTagId.ApiContent)]
        public string ApiContent { get; set; }

        /// <summary>
        /// 是否失败
        /// </summary>
        [MessageMember(AfterSalesTagId.Failed)]
        public bool Failed { get; set; }

        /// <summary>
        /// Notification side of the API update, identifying the terminal by TerminalId where
        /// UpdateApiRequest uses TargetId; both put the payload under ApiContent instead of
        /// Content.
        /// </summary>
        public static UpdateApiNotification Convert(Message message)
        {
            return ConvertToMessage<UpdateApiNotification>(message);
        }
    }

    /// <summary>
    /// 更新API请求
    /// </summary>
    [MessageClass(AfterSalesTagId.UpdateApiRequest)]
    public class UpdateApiRequest : DictionaryMessage
    {
        /// <summary>
        /// 更新目标，可能是服务器、备用服务器、终端
        /// </summary>
        [MessageMember(AfterSalesTagId.TargetId)]
        public string TargetId { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [MessageMember(AfterSalesTagId.ApiContent)]
        public string ApiContent { get; set; }

        /// <summary>
        /// 是否失败
        /// </summary>
        [MessageMember(AfterSalesTagId.Failed)]
        public bool Failed { get; set; }

        /// <summary>
        /// Request side of the API update; it derives from DictionaryMessage and converts with the
        /// generic method.
        /// </summary>
        public static UpdateApiRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateApiRequest>(message);
        }
    }

    /// <summary>
    /// 更新补丁信息请求
    /// </summary>
    [MessageClass(AfterSalesTagId.UpdatePatchInfoRequest)]
    internal class UpdatePatchInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// Id is bound to the PatchId tag, the item tag of RemovePatchRequest.PatchIds, so the same
        /// tag names a patch in both requests.
        /// </summary>
        [MessageMember(AfterSalesTagId.PatchId)]
        public string Id { get; set; }
        [MessageMember(AfterSalesTagId.PatchName)]
        public string PatchName { get; set; }
        /// <summary>
        /// MinVersion and MaxVersion are plain strings; no parsing or ordering check of the two
        /// happens here.
        /// </summary>
        [MessageMember(AfterSalesTagId.MinVersion)]
        public string MinVersion { get; set; }
        [MessageMember(AfterSalesTagId.MaxVersion)]
        public string MaxVersion { get; set; }
        [MessageMember(AfterSalesTagId.Description)]
        public string Description { get; set; }
        [MessageMember(AfterSalesTagId.IsSonopost)]
        public bool IsSonopost { get; set; }

        /// <summary>
        /// Converts through DictionaryMessage.ConvertToMessage with this type.
        /// </summary>
        public static UpdatePatchInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdatePatchInfoRequest>(message);
        }
    }

    /// <summary>
    /// 更新探针应用程序通知
    /// </summary>
    [MessageClass(AfterSalesTagId.UpdateProbeApplicationNotification)]
    public class UpdateProbeApplicationNotification : DictionaryMessage
    {
        /// <summary>
        /// 终端Id
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [MessageMember(AfterSalesTagId.Content)]
        public string Content { get; set; }

        /// <summary>
        /// 是否失败
        /// </summary>
        [MessageMember(AfterSalesTagId.Failed)]
        public bool Failed { get; set; }

        /// <summary>
        /// Probe application notification; it has the same TerminalId, Content and Failed tags as
        /// the probe setting and system setting notifications.
        /// </summary>
        public static UpdateProbeApplicationNotification Convert(Message message)
        {
            return ConvertToMessage<UpdateProbeApplicationNotification>(message);
        }
    }

    /// <summary>
    /// 更新探针应用程序请求
    /// </summary>
    [MessageClass(AfterSalesTagId.UpdateProbeApplicationRequest)]
    public class UpdateProbeApplicationRequest : DictionaryMessage
    {
        /// <summary>
        /// 更新目标，可能是服务器、备用服务器、终端
        /// </summary>
        [MessageMember(AfterSalesTagId.TargetId)]
        public string TargetId { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [MessageMember(AfterSalesTagId.Content)]
        public string Content { get; set; }

        /// <summary>
        /// 是否失败
        /// </summary>
        [MessageMember(AfterSalesTagId.Failed)]
        public bool Failed { get; set; }

        /// <summary>
        /// Request side, naming its target through TargetId rather than TerminalId.
        /// </summary>
        public static UpdateProbeApplicationRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateProbeApplicationRequest>(message);
        }
    }

    /// <summary>
    /// 更新终端探针应用设置通知
    /// </summary>
    [MessageClass(AfterSalesTagId.UpdateProbeApplicationSettingNotification)]
    public class UpdateProbeApplicationSettingNotification : DictionaryMessage
    {
        /// <summary>
        /// 终端Id
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [MessageMember(AfterSalesTagId.Content)]
        public string Content { get; set; }

        /// <summary>
        /// 是否失败
        /// </summary>
        [MessageMember(AfterSalesTagId.Failed)]
        public bool Failed { get; set; }

        /// <summary>
        /// Converts the probe setting notification; only the class tag separates it from the probe
        /// application notification.
        /// </summary>
        public static UpdateProbeApplicationSettingNotification Convert(Message message)
        {
            return ConvertToMessage<UpdateProbeApplicationSettingNotification>(message);
        }
    }

    /// <summary>
    /// 更新终端探针应用设置请求
    /// </summary>
    [MessageClass(AfterSalesTagId.UpdateProbeApplicationSettingRequest)]
    public class UpdateProbeApplicationSettingRequest : DictionaryMessage
    {
        /// <summary>
        /// 更新目标，可能是服务器、备用服务器、终端
        /// </summary>
        [MessageMember(AfterSalesTagId.TargetId)]
        public string TargetId { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [MessageMember(AfterSalesTagId.Content)]
        public string Content { get; set; }

        /// <summary>
        /// 是否失败
        /// </summary>
        [MessageMember(AfterSalesTagId.Failed)]
        public bool Failed { get; set; }

        /// <summary>
        /// Converts the probe setting request with the generic method.
        /// </summary>
        public static UpdateProbeApplicationSettingRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateProbeApplicationSettingRequest>(message);
        }
    }

    /// <summary>
    /// 更新远程维护结果通知
    /// </summary>
    [MessageClass(AfterSalesTagId.UpdateRemoteMaintenanceResultNotification)]
    public class UpdateRemoteMaintenanceResultNotification : DictionaryMessage
    {
        /// <summary>
        /// 终端Id
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [MessageMember(AfterSalesTagId.Content)]
        public string Content { get; set; }

        /// <summary>
        /// 是否失败
        /// </summary>
        [MessageMember(AfterSalesTagId.Failed)]
        public bool Failed { get; set; }

        /// <summary>
        /// 远程维护动作类型
        /// </summary>
        [MessageMember(AfterSalesTagId.RemoteMaintenanceActionType)]
        public string RemoteMaintenanceActionType { get; set; }

        /// <summary>
        /// Unlike the other update notifications it adds RemoteMaintenanceActionType, a string,
        /// while RunScriptRequest uses the enum-typed RemoteMaintenanceType under a different tag.
        /// </summary>
        public static UpdateRemoteMaintenanceResultNotification Convert(Message message)
        {
            return ConvertToMessage<UpdateRemoteMaintenanceResultNotification>(message);
        }
    }

    /// <summary>
    /// 更新远程维护结果请求
    /// </summary>
    [MessageClass(AfterSalesTagId.UpdateRemoteMaintenanceResultRequest)]
    public class UpdateRemoteMaintenanceResultRequest : DictionaryMessage
    {
        /// <summary>
        /// 更新目标，可能是服务器、备用服务器、终端
        /// </summary>
        [MessageMember(AfterSalesTagId.TargetId)]
        public string TargetId { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [MessageMember(AfterSalesTagId.Content)]
        public string Content { get; set; }

        /// <summary>
        /// 是否失败
        /// </summary>
        [MessageMember(AfterSalesTagId.Failed)]
        public bool Failed { get; set; }

        /// <summary>
        /// 远程维护动作类型
        /// </summary>
        [MessageMember(AfterSalesTagId.RemoteMaintenanceActionType)]
        public string RemoteMaintenanceActionType { get; set; }

        /// <summary>
        /// Request side of the remote maintenance result, with TargetId in place of TerminalId.
        /// </summary>
        public static UpdateRemoteMaintenanceResultRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateRemoteMaintenanceResultRequest>(message);
        }
    }

    #region UpdateScript API更新脚本

    /// <summary>
    /// 更新脚本请求
    /// </summary>
    [MessageClass(AfterSalesTagId.UpdateScriptRequest)]
    public class UpdateScriptRequest : ClientRequestMessage
    {
        /// <summary>
        /// The five tags ScriptId, ScriptName, ScriptVersion, ScriptDescription and FileToken match
        /// ScriptInfoMessage exactly; the classes differ only in base type and class tag.
        /// </summary>
        [MessageMember(AfterSalesTagId.ScriptId)]
        public string ScriptId { get; set; }
        [MessageMember(AfterSalesTagId.ScriptName)]
        public string ScriptName { get; set; }
        [MessageMember(AfterSalesTagId.ScriptVersion)]
        public string ScriptVersion { get; set; }
        [MessageMember(AfterSalesTagId.ScriptDescription)]
        public string Description { get; set; }
        [MessageMember(AfterSalesTagId.FileToken)]
        public string FileToken { get; set; }

        /// <summary>
        /// Converts through DictionaryMessage.ConvertToMessage with this type.
        /// </summary>
        public static UpdateScriptRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateScriptRequest>(message);
        }
    }

    #endregion

    /// <summary>
    /// 更新系统设置通知
    /// </summary>
    [MessageClass(AfterSalesTagId.UpdateSystemSettingNotification)]
    public class UpdateSystemSettingNotification : DictionaryMessage
    {
        /// <summary>
        /// 终端Id
        /// </summary>
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [MessageMember(AfterSalesTagId.Content)]
        public string Content { get; set; }

        /// <summary>
        /// 是否失败
        /// </summary>
        [MessageMember(AfterSalesTagId.Failed)]
        public bool Failed { get; set; }

        /// <summary>
        /// Same TerminalId, Content and Failed tags as the other update notifications; only the
        /// class tag UpdateSystemSettingNotification sets it apart.
        /// </summary>
        public static UpdateSystemSettingNotification Convert(Message message)
        {
            return ConvertToMessage<UpdateSystemSettingNotification>(message);
        }
    }
}
