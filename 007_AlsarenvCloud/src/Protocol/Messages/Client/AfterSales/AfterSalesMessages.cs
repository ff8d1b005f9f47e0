/*
 * Declares the after-sales protocol messages as plain property bags with no logic of their own.
 * MessageClass binds each class to an AfterSalesTagId, and MessageMember or MessageListMember
 * binds each property to a tag. Client requests derive from ClientRequestMessage, while the
 * notifications, the parameter message and the duplicate results derive from DictionaryMessage.
 * Every class has a static Convert, declared new to hide the inherited one, that passes the
 * incoming Message to ConvertToMessage with its own type, so callers get a typed instance. Several
 * tags are reused across classes, such as TerminalId, Path, Arg and Loops, so changing a tag
 * reaches every class that names it.
 */
namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    using System.Collections.Generic;
    using Alsaren.IUS.Common.Transfer;
    
    /// <summary>
    /// Carries one named parameter as three strings. ParameterValue travels as text and is not
    /// converted here according to ParameterType.
    /// </summary>
    [MessageClass(AfterSalesTagId.AdditionParameterMessage)]
    public class AdditionParameterMessage : DictionaryMessage
    {
        [MessageMember(AfterSalesTagId.ParameterName)]
        public string ParameterName
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.ParameterType)]
        public string ParameterType
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.ParameterValue)]
        public string ParameterValue
        {
            get;
            set;
        }

        public static new AdditionParameterMessage Convert(Message message)
        {
            return ConvertToMessage<AdditionParameterMessage>(message);
        }
    }

    /// <summary>
    /// Wraps one nested ScriptInfoMessage as a whole object under the ScriptInfo tag, not as flat
    /// fields. It is null on a new instance until assigned.
    /// </summary>
    [MessageClass(AfterSalesTagId.AddScriptRequest)]
    public class AddScriptRequest : ClientRequestMessage
    {
        [MessageMember(AfterSalesTagId.ScriptInfo)]
        public ScriptInfoMessage ScriptInfo
        {
            get;
            set;
        }

        public static new AddScriptRequest Convert(Message message)
        {
            return ConvertToMessage<AddScriptRequest>(message);
        }
    }

    
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly. It carries only PatchName.
    /// </summary>
    [MessageClass(AfterSalesTagId.CheckPatchNameRequest)]
    class CheckPatchNameRequest : ClientRequestMessage
    {
        [MessageMember(AfterSalesTagId.PatchName)]
        public string PatchName
        {
            get;
            set;
        }

        public static new CheckPatchNameRequest Convert(Message message)
        {
            return ConvertToMessage<CheckPatchNameRequest>(message);
        }

    }



    /// <summary>
    /// Holds the same Name, Manufacturer, Version and SupportedPrinterModels members as
    /// CreatePrinterDriveRequest, under the same tags, but has no FileToken or Size.
    /// </summary>
    [MessageClass(AfterSalesTagId.CheckPrinterDriveNameRequest)]
    class CheckPrinterDriveRequest : ClientRequestMessage
    {

        [MessageMember(AfterSalesTagId.Name)]
        public string Name
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.Manufacturer)]
        public string Manufacturer
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.Version)]
        public string Version
        {
            get;
            set;
        }

        /// <summary>
        /// The list member also names AfterSalesTagId.Name, the tag the Name property above uses,
        /// so changing that tag affects both members.
        /// </summary>
        [MessageListMember(AfterSalesTagId.SupportedPrinterModels, AfterSalesTagId.Name)]
        public IEnumerable<string> SupportedPrinterModels
        {
            get;
            set;
        }

        public static new CheckPrinterDriveRequest Convert(Message message)
        {
            return ConvertToMessage<CheckPrinterDriveRequest>(message);
        }
    }
    
    /// <summary>
    /// Identifies a user by UserId and UserName, both strings, and derives from DictionaryMessage
    /// like the other notifications here.
    /// </summary>
    [MessageClass(AfterSalesTagId.ConnectNotification)]
    public class ConnectNotification : DictionaryMessage
    {

        [MessageMember(AfterSalesTagId.UserId)]
        public string UserId
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.UserName)]
        public string UserName
        {
            get;
            set;
        }

        public static new ConnectNotification Convert(Message message)
        {
            return ConvertToMessage<ConnectNotification>(message);
        }
    }

    /// <summary>
    /// Carries only TerminalId; DisconnectRequest and ExcuteApiRequest use the same TerminalId tag.
    /// </summary>
    [MessageClass(AfterSalesTagId.ConnectRequest)]
    public class ConnectRequest : ClientRequestMessage
    {

        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId
        {
            get;
            set;
        }
        
        public static new ConnectRequest Convert(Message message)
        {
            return ConvertToMessage<ConnectRequest>(message);
        }
    }

    /// <summary>
    /// Adds FileToken and Size to the members that CheckPrinterDriveRequest carries.
    /// </summary>
    [MessageClass(AfterSalesTagId.CreatePrinterDriveRequest)]
    class CreatePrinterDriveRequest : ClientRequestMessage
    {

        [MessageMember(AfterSalesTagId.Name)]
        public string Name
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.FileToken)]
        public string FileToken
        {
            get;
            set;
        }

        /// <summary>
        /// Size is an int, so a new instance holds 0 until it is set, and a value above
        /// int.MaxValue cannot be held.
        /// </summary>
        [MessageMember(AfterSalesTagId.Size)]
        public int Size
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.Manufacturer)]
        public string Manufacturer
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.Version)]
        public string Version
        {
            get;
            set;
        }

        [MessageListMember(AfterSalesTagId.SupportedPrinterModels, AfterSalesTagId.Name)]
        public IEnumerable<string> SupportedPrinterModels
        {
            get;
            set;
        }

        public static new CreatePrinterDriveRequest Convert(Message message)
        {
            return ConvertToMessage<CreatePrinterDriveRequest>(message);
        }
    }

    /// <summary>
    /// Has every member of CreatePrinterDriveRequest under the same tags, plus SupportedPlatform.
    /// It is bound to its own class tag, so the two are distinct message types.
    /// </summary>
    [MessageClass(AfterSalesTagId.CreatePrinterDriveRequest1)]
    class CreatePrinterDriveRequest1 : ClientRequestMessage
    {

        [MessageMember(AfterSalesTagId.Name)]
        public string Name
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.FileToken)]
        public string FileToken
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.Size)]
        public int Size
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.Manufacturer)]
        public string Manufacturer
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.Version)]
        public string Version
        {
            get;
            set;
        }

        [MessageListMember(AfterSalesTagId.SupportedPrinterModels, AfterSalesTagId.Name)]
        public IEnumerable<string> SupportedPrinterModels
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.SupportedPlatform)]
        public string SupportedPlatform
        {
            get;
            set;
        }

        public static new CreatePrinterDriveRequest1 Convert(Message message)
        {
            return ConvertToMessage<CreatePrinterDriveRequest1>(message);
        }
    }

    /// <summary>
    /// Names the script by its string ScriptId alone.
    /// </summary>
    [MessageClass(AfterSalesTagId.DeleteScriptRequest)]
    public class DeleteScriptRequest : ClientRequestMessage
    {
        [MessageMember(AfterSalesTagId.ScriptId)]
        public string ScriptId
        {
            get;
            set;
        }

        public static new DeleteScriptRequest Convert(Message message)
        {
            return ConvertToMessage<DeleteScriptRequest>(message);
        }
    }
    
    /// <summary>
    /// Declares no members, so only its class tag distinguishes it from other messages.
    /// </summary>
    [MessageClass(AfterSalesTagId.DisconnectNotification)]
    public class DisconnectNotification : DictionaryMessage
    {
        public static new DisconnectNotification Convert(Message message)
        {
            return ConvertToMessage<DisconnectNotification>(message);
        }
    }

    /// <summary>
    /// Mirrors ConnectRequest, carrying only TerminalId, but is bound to the DisconnectRequest
    /// class tag.
    /// </summary>
    [MessageClass(AfterSalesTagId.DisconnectRequest)]
    public class DisconnectRequest : ClientRequestMessage
    {

        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId
        {
            get;
            set;
        }
        
        public static new DisconnectRequest Convert(Message message)
        {
            return ConvertToMessage<DisconnectRequest>(message);
        }
    }

    /// <summary>
    /// Declares no members, so its content is just its class tag; DuplicatedPrinterModelsResult
    /// below has the same shape.
    /// </summary>
    [MessageClass(AfterSalesTagId.DuplicatedNameResult)]
    class DuplicatedNameResult : DictionaryMessage
    {
        public static new DuplicatedNameResult Convert(Message message)
        {
            return ConvertToMessage<DuplicatedNameResult>(message);
        }
    }
    
    [MessageClass(AfterSalesTagId.DuplicatedPrinterModelsResult)]
    class DuplicatedPrinterModelsResult : DictionaryMessage
    {
        public static new DuplicatedPrinterModelsResult Convert(Message message)
        {
            return ConvertToMessage<DuplicatedPrinterModelsResult>(message);
        }
    }

    /// <summary>
    /// Carries Path, Arg and Loops; ExcuteApiRequest repeats them under the same tags and adds
    /// TerminalId.
    /// </summary>
    [MessageClass(AfterSalesTagId.ExcuteApiNotification)]
    public class ExcuteApiNotification : DictionaryMessage
    {

        [MessageMember(AfterSalesTagId.Path)]
        public string Path
        {
            get;
            set;
        }

        /// <summary>
        /// Arg and Loops are ints, so a new instance starts with both at 0 until they are set.
        /// </summary>
        [MessageMember(AfterSalesTagId.Arg)]
        public int Arg
        {
            get;
            set;
        }
        
        [MessageMember(AfterSalesTagId.Loops)]
        public int Loops
        {
            get;
            set;
        }

        public static new ExcuteApiNotification Convert(Message message)
        {
            return ConvertToMessage<ExcuteApiNotification>(message);
        }
    }

    [MessageClass(AfterSalesTagId.ExcuteApiRequest)]
    public class ExcuteApiRequest : ClientRequestMessage
    {

        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.Path)]
        public string Path
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.Arg)]
        public int Arg
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.Loops)]
        public int Loops
        {
            get;
            set;
        }

        public static new ExcuteApiRequest Convert(Message message)
        {
            return ConvertToMessage<ExcuteApiRequest>(message);
        }
    }
}
