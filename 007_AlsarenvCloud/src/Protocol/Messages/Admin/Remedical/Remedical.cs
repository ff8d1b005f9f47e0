/*
 * Defines request and reply message classes for admin lookups: share records and mappings,
 * data-push configs and push history, diagnosis items and packages, expert accounts, poster
 * configs and poster reports, and storage servers. Each class carries a MessageClass tag, tags
 * each property with a MessageMember or MessageListMember attribute, and has a static Convert that
 * passes a generic Message to DictionaryMessage.ConvertToMessage with its own type as the type
 * argument. Requests derive from FindPagedCollectionRequest or ClientRequestMessage, and replies
 * derive from DictionaryMessage. Replies hold either one item or a list, and most list replies add
 * a TotalCount. The classes hold no shared state, so an incoming Message only needs converting
 * before its properties are read.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 获取共享记录数据请求
    /// </summary>
    [MessageClass(AdminTagId.FindAdminShareMappingsRequest)]
    class FindAdminShareMappingsRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// 是否加载全部数据（True查询全部数据，False分页查询）
        /// </summary>
        [MessageMember(RemedicalTagId.LoadAll)]
        public bool LoadAll { get; set; }


        /// <summary>
        /// 将可序列化的对象转换成获取共享记录数据请求
        /// </summary>
        /// <param name="message">被转换成获取共享记录数据请求的对象</param>
        /// <returns>获取共享记录数据请求</returns>
        new public static FindAdminShareMappingsRequest Convert(Message message)
        {
            // The type argument fixes the return type, so the caller gets LoadAll without a cast.
            // LoadAll is the only member declared here, and it is tagged with RemedicalTagId
            // rather than AdminTagId. A new instance has LoadAll false, which the property's doc
            // comment reads as paged querying. The method is static and marked new, so it runs
            // only when the call names this class; a call made through FindPagedCollectionRequest
            // reaches that class's own Convert instead.
            return DictionaryMessage.ConvertToMessage<FindAdminShareMappingsRequest>(message);
        }
    }

    /// <summary>
    /// 获取共享记录信息
    /// </summary>
    [MessageClass(AdminTagId.FindAdminShareMappingsResult)]
    class FindAdminShareMappingsResult : DictionaryMessage
    {
        /// <summary>
        /// 符合条件的共享记录数量
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// 获取共享记录消息列表
        /// </summary>
        [MessageListMember(AdminTagId.AdminShareMappings, AdminTagId.AdminShareMapping)]
        public IReadOnlyList<AdminShareMappingInfoMessage> AdminShareMappings { get; set; }
        

        /// <summary>
        /// 将可序列化的对象转换成共享记录消息
        /// </summary>
        /// <param name="message">被转换成共享记录消息的对象</param>
        /// <returns>共享记录消息</returns>
        new public static FindAdminShareMappingsResult Convert(Message message)
        {
            // The reply comes back typed, with TotalCount and AdminShareMappings readable at once.
            // The list attribute names two tags: AdminShareMappings for the collection and
            // AdminShareMapping for each element. TotalCount is a separate member, and nothing in
            // this class keeps it equal to AdminShareMappings.Count. If the list is never set it
            // stays null, as reference-typed properties do by default.
            return DictionaryMessage.ConvertToMessage<FindAdminShareMappingsResult>(message);
        }
    }

    /// <summary>
    /// 获取共享记录请求
    /// </summary>
    [MessageClass(AdminTagId.FindAdminShare)]
    class FindAdminShareRequest : ClientRequestMessage
    {
        /// <summary>
        /// 共享记录ID
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public String AdminShareId { get; set; }
        
        /// <summary>
        /// 将可序列化的对象转换成获取共享记录请求
        /// </summary>
        /// <param name="message">被转换成获取共享记录请求的对象</param>
        /// <returns>获取共享记录请求</returns>
        new public static FindAdminShareRequest Convert(Message message)
        {
            // AdminShareId travels under the generic AdminTagId.Id tag. Several other single-item
            // requests here reuse that same tag for their own identifiers, so the property name
            // and the tag differ, and renaming the property does not change what goes on the wire.
            // The request derives from ClientRequestMessage, so it has no paging members.
            return DictionaryMessage.ConvertToMessage<FindAdminShareRequest>(message);
        }
    }

    /// <summary>
    /// 定义获取共享记录请求回应格式。
    /// </summary>
    [MessageClass(AdminTagId.FindAdminShareResult)]
    class FindAdminShareResult : DictionaryMessage
    {

        /// <summary>
        /// 共享记录
        /// </summary>
        [MessageMember(AdminTagId.AdminShare)]
        public AdminShareInfoMessage AdminShare { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成共享记录消息
        /// </summary>
        /// <param name="message">被转换成共享记录消息的对象</param>
        /// <returns>共享记录消息</returns>
        new public static FindAdminShareResult Convert(Message message)
        {
            // The single AdminShareInfoMessage sits under AdminTagId.AdminShare.
            // FindAdminSharesResult uses that same tag as its per-element tag, so an element of
            // that list and this reply's AdminShare have the same type and tag. A change to one of
            // the two tags should be made to both.
            return DictionaryMessage.ConvertToMessage<FindAdminShareResult>(message);
        }
    }

    /// <summary>
    /// 获取共享记录数据请求
    /// </summary>
    [MessageClass(AdminTagId.FindAdminSharesRequest)]
    class FindAdminSharesRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// 共享医生
        /// </summary>
        [MessageMember(AdminTagId.ShareAdminId)]
        public String ShareAdminId { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成获取共享记录数据请求
        /// </summary>
        /// <param name="message">被转换成获取共享记录数据请求的对象</param>
        /// <returns>获取共享记录数据请求</returns>
        new public static FindAdminSharesRequest Convert(Message message)
        {
            // Paging comes from FindPagedCollectionRequest, and this class adds only ShareAdminId,
            // which filters by the sharing admin. The same ShareAdminId tag appears in
            // FindShareRecordsRequest and FindRecordsByReceiveAdminRequest, so those three
            // requests share one key for this filter.
            return DictionaryMessage.ConvertToMessage<FindAdminSharesRequest>(message);
        }
    }

    /// <summary>
    /// 获取共享记录信息
    /// </summary>
    [MessageClass(AdminTagId.FindAdminSharesResult)]
    class FindAdminSharesResult : DictionaryMessage
    {
        /// <summary>
        /// 符合条件的共享记录数量
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// 获取共享记录消息列表
        /// </summary>
        [MessageListMember(AdminTagId.AdminShares, AdminTagId.AdminShare)]
        public IReadOnlyList<AdminShareInfoMessage> AdminShares { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成共享记录消息
        /// </summary>
        /// <param name="message">被转换成共享记录消息的对象</param>
        /// <returns>共享记录消息</returns>
        new public static FindAdminSharesResult Convert(Message message)
        {
            // The list attribute pairs AdminShares (the collection tag) with AdminShare (the
            // element tag), and the element type is AdminShareInfoMessage, the same as in
            // FindAdminShareResult. TotalCount is declared and set separately from the list. A
            // caller working out how many pages there are must use TotalCount, not the list
            // length.
            return DictionaryMessage.ConvertToMessage<FindAdminSharesResult>(message);
        }
    }


    /// <summary>
    /// 根据接收医生ID，共享医生ID查询该共享医生分享给接收医生的记录
    /// </summary>
    [MessageClass(AdminTagId.FindAssignedTerminalRecords)]
    class FindAssignedRecordsRequest : ClientRequestMessage
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        [MessageMember(AdminTagId.UserId)]
        public String UserId { get; set; }

        /// <summary>
        /// 接收医生ID
        /// </summary>
        [MessageMember(AdminTagId.ReceiveAdminId)]
        public String ReceiveAdminId { get; set; }
        

        /// <summary>
        /// 将可序列化的对象转换成根据接收医生ID，共享医生ID查询该共享医生分享给接收医生的记录请求
        /// </summary>
        /// <param name="message">被转换成根据接收医生ID，共享医生ID查询该共享医生分享给接收医生的记录请求的对象</param>
        /// <returns>根据接收医生ID，共享医生ID查询该共享医生分享给接收医生的记录请求</returns>
        new public static FindAssignedRecordsRequest Convert(Message message)
        {
            // The class is registered under AdminTagId.FindAssignedTerminalRecords, so that tag
            // name does not match the class name. It derives from ClientRequestMessage rather than
            // the paged base, so it carries only UserId and ReceiveAdminId and no page index or
            // page size. Both identifiers are strings that stay null unless set.
            return DictionaryMessage.ConvertToMessage<FindAssignedRecordsRequest>(message);
        }
    }

    /// <summary>
    /// 公开解析获取共享给接收医生的记录响应回应格式
    /// </summary>
    [MessageClass(AdminTagId.FindAssignedRecordsSuccess)]
    class FindAssignedRecordsSuccess : DictionaryMessage
    {
        /// <summary>
        /// 共享医生共享给接收医生记录对象集合
        /// </summary>
        [MessageListMember(AdminTagId.ShareRecords, AdminTagId.AdminShareTerminalRecord)]
        public IReadOnlyList<AdminShareTerminalRecordMessage> AssignedTerminalRecords { get; set; }

        /// <summary>
        /// 符合条件的记录数量
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成共享给接收医生的记录响应
        /// </summary>
        /// <param name="message">被转换成共享给接收医生记录记录响应格式的对象</param>
        /// <returns>共享给接收医生记录记录响应格式</returns>
        new public static FindAssignedRecordsSuccess Convert(Message message)
        {
            // The list uses the ShareRecords collection tag, the AdminShareTerminalRecord element
            // tag and the AdminShareTerminalRecordMessage element type, all three the same as
            // FindShareRecordsSuccess. The two replies therefore carry records of the same shape.
            // TotalCount is independent of AssignedTerminalRecords.Count.
            return DictionaryMessage.ConvertToMessage<FindAssignedRecordsSuccess>(message);
        }
    }

    /// <summary>
    /// 获取数据推送配置(异步)
    /// </summary>
    [MessageClass(AdminTagId.FindDataPushConfigRequest)]
    class FindDataPushConfigRequest : ClientRequestMessage
    {
        /// <summary>
        /// 配置ID
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public String Id { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成获取数据推送配置(异步)
        /// </summary>
        /// <param name="message">被转换成获取数据推送配置(异步)的对象</param>
        /// <returns>获取数据推送配置(异步)</returns>
        new public static FindDataPushConfigRequest Convert(Message message)
        {
            // The single Id string is sent under AdminTagId.Id, which here happens to match the
            // property name. The request has no paging or filter fields. A new instance leaves Id
            // null, so a caller building this request must set Id before sending it.
            return DictionaryMessage.ConvertToMessage<FindDataPushConfigRequest>(message);
        }
    }

    /// <summary>
    /// 公开解析获取数据推送配置(异步)回应
    /// </summary>
    [MessageClass(AdminTagId.FindDataPushConfigResult)]
    class FindDataPushConfigResult : DictionaryMessage
    {
        /// <summary>
        /// 配置信息
        /// </summary>
        [MessageMember(AdminTagId.DataPushConfig)]
        public DataPushConfigMessage DataPushConfigMessage { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成获取数据推送配置(异步)
        /// </summary>
        /// <param name="message">被转换成获取数据推送配置(异步)回应的对象</param>
        /// <returns>获取数据推送配置(异步)回应</returns>
        new public static FindDataPushConfigResult Convert(Message message)
        {
            // The property is named DataPushConfigMessage, the same as its type, but it travels
            // under AdminTagId.DataPushConfig. That tag is also the element tag in
            // FindDataPushConfigsResult's list, so single and list replies hold their configs
            // under the same tag.
            return DictionaryMessage.ConvertToMessage<FindDataPushConfigResult>(message);
        }
    }

    /// <summary>
    /// 获取数据推送配置列表
    /// </summary>
    [MessageClass(AdminTagId.FindDataPushConfigsRequest)]
    class FindDataPushConfigsRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// 后台管理用户Id
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public String AdminId { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成获取获取数据推送配置列表
        /// </summary>
        /// <param name="message">被转换成获取数据推送配置列表的对象</param>
        /// <returns>获取数据推送配置列表</returns>
        new public static FindDataPushConfigsRequest Convert(Message message)
        {
            // Paging comes from the base class, and AdminId narrows the results to one admin user.
            // The member set matches FindPosterConfigsRequest. Unlike the diagnosis item and
            // package list requests, this request has no LoadAll flag, so there is no option here
            // to ask for everything at once.
            return DictionaryMessage.ConvertToMessage<FindDataPushConfigsRequest>(message);
        }
    }

    /// <summary>
    /// 公开解析数据推送配置列表回应
    /// </summary>
    [MessageClass(AdminTagId.FindDataPushConfigsResult)]
    class FindDataPushConfigsResult : DictionaryMessage
    {
        /// <summary>
        /// 配置列表
        /// </summary>
        [MessageListMember(AdminTagId.DataPushConfigs, AdminTagId.DataPushConfig)]
        public IReadOnlyList<DataPushConfigMessage> DataPushConfigs { get; set; }

        /// <summary>
        /// 符合条件的配置信息的数量
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成数据推送配置列表回应
        /// </summary>
        /// <param name="message">被转换成数据推送配置列表回应的对象</param>
        /// <returns>数据推送配置列表回应</returns>
        new public static FindDataPushConfigsResult Convert(Message message)
        {
            // The list attribute gives DataPushConfigs as the collection tag and DataPushConfig as
            // the element tag. TotalCount is declared after the list but is otherwise unrelated to
            // it in this class; it holds the matching-config count the property's doc comment
            // describes.
            return DictionaryMessage.ConvertToMessage<FindDataPushConfigsResult>(message);
        }
    }

    /// <summary>
    /// 定义查找数据推送历史记录请求格式。
    /// </summary>
    [MessageClass(AdminTagId.FindDataPushHistoryRequest)]
    class FindDataPushHistoryRequest : ClientRequestMessage
    {
        /// <summary>
        /// 获取页码
        /// </summary>
        [MessageMember(AdminTagId.PageIndex)]
        public Int32 PageIndex { get; set; }

        /// <summary>
        /// 获取每页数据的条目数
        /// </summary>
        [MessageMember(AdminTagId.PageSize)]
        public Int32 PageSize { get; set; }

        /// <summary>
        /// 后台管理用户Id
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public String CreateAdminId { get; set; }

        /// <summary>
        /// 患者Id
        /// </summary>
        [MessageMember(AdminTagId.PatientId)]
        public String PatientId { get; set; }

        /// <summary>
        /// 病人名
        /// </summary>
        [MessageMember(AdminTagId.PatientFirstName)]
        public String PatientFirstName { get; set; }

        /// <summary>
        /// 患者姓名
        /// </summary>
        [MessageMember(AdminTagId.PatientLastName)]
        public String PatientLastName { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        [MessageMember(AdminTagId.StartDate)]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        [MessageMember(AdminTagId.EndDate)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [MessageMember(AdminTagId.State)]
        public int State { get; set; }

        /// <summary>
        /// 数据推送配置名称
        /// </summary>
        [MessageMember(AdminTagId.Name)]
        public String ConfigName { get; set; }

        /// <summary>
        /// 终端名称
        /// </summary>
        [MessageMember(AdminTagId.TerminalName)]
        public String TerminalName { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成查找数据推送历史记录请求
        /// </summary>
        /// <param name="message">被转换成查找数据推送历史记录请求格式的消息信息</param>
        /// <returns>查找数据推送历史记录请求格式</returns>
        new public static FindDataPushHistoryRequest Convert(Message message)
        {
            // The request derives from ClientRequestMessage and declares PageIndex and PageSize
            // itself instead of inheriting paging. Two names differ from their tags: CreateAdminId
            // goes under AdminId and ConfigName goes under Name. StartDate and EndDate are
            // non-nullable, so an unset date holds DateTime.MinValue, and an unset State holds 0.
            // Those defaults cannot be told apart from explicitly sent values of MinValue or 0.
            return DictionaryMessage.ConvertToMessage<FindDataPushHistoryRequest>(message);
        }
    }

    /// <summary>
    /// 公开解析获取查找数据推送历史记录结果回应
    /// </summary>
    [MessageClass(AdminTagId.FindDataPushHistoryResult)]
    class FindDataPushHistoryResult : DictionaryMessage
    {
        /// <summary>
        /// 数据推送历史记录列表
        /// </summary>
        [MessageListMember(AdminTagId.DataPushHistories, AdminTagId.DataPushHistory)]
        public IReadOnlyList<DataPushHistoryInfoMessage> DataPushHistories { get; set; }

        /// <summary>
        /// 符合条件的数据推送历史记录的数量
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成查找数据推送历史记录结果回应
        /// </summary>
        /// <param name="message">被转换成公开解析获取查找数据推送历史记录结果回应的对象</param>
        /// <returns>查找数据推送历史记录结果回应</returns>
        new public static FindDataPushHistoryResult Convert(Message message)
        {
            // The reply comes back typed, exposing DataPushHistories with collection tag
            // DataPushHistories and element tag DataPushHistory, plus a TotalCount set separately
            // from the list. If the list was not set, DataPushHistories is null rather than empty,
            // so callers should check for null before counting it.
            return DictionaryMessage.ConvertToMessage<FindDataPushHistoryResult>(message);
        }
    }

    /// <summary>
    /// 获取诊断分项请求
    /// </summary>
    [MessageClass(AdminTagId.FindDiagnosisItem)]
    public class FindDiagnosisItemRequest : ClientRequestMessage
    {
        /// <summary>
        /// 诊断分项ID 
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public String ItemId { get; set; }


        /// <summary>
        /// 将可序列化的对象转换成获取诊断分项请求
        /// </summary>
        /// <param name="message">被转换成获取诊断分项请求的对象</param>
        /// <returns>获取诊断分项请求</returns>
        new public static FindDiagnosisItemRequest Convert(Message message)
        {
            // This class and FindDiagnosisPackageRequest are declared public; the other classes
            // here have no modifier and so are internal to their assembly. ItemId is sent under
            // the shared AdminTagId.Id tag, so the wire key does not carry the property's name.
            return DictionaryMessage.ConvertToMessage<FindDiagnosisItemRequest>(message);
        }

    }

    /// <summary>
    /// 获取诊断分项列表请求
    /// </summary>
    [MessageClass(AdminTagId.FindDiagnosisItems)]
    class FindDiagnosisItemsRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// 后台管理用户Id 
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public String AdminId { get; set; }

        /// <summary>
        /// 是否加载全部数据（True查询全部数据，False分页查询）
        /// </summary>
        [MessageMember(RemedicalTagId.LoadAll)]
        public bool LoadAll { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成获取诊断分项列表请求
        /// </summary>
        /// <param name="message">被转换成获取诊断分项列表请求的对象</param>
        /// <returns>获取诊断分项列表请求</returns>
        new public static FindDiagnosisItemsRequest Convert(Message message)
        {
            // The request combines the paged base with AdminId and a LoadAll flag tagged
            // RemedicalTagId.LoadAll, the same pair FindDiagnosisPackagesRequest declares. LoadAll
            // defaults to false on a new instance, which the doc comment describes as paged
            // querying. The caller must set it to true to ask for all items.
            return DictionaryMessage.ConvertToMessage<FindDiagnosisItemsRequest>(message);
        }

    }

    /// <summary>
    /// 获取诊断分项列表请求回应
    /// </summary>
    [MessageClass(AdminTagId.FindDiagnosisItemsSuccess)]
    class FindDiagnosisItemsSuccess : DictionaryMessage
    {
        /// <summary>
        /// 符合条件的诊断分项的数量
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// 诊断分项列表 
        /// </summary>
        [MessageListMember(AdminTagId.DiagnosisItems, AdminTagId.DiagnosisItem)]
        public IReadOnlyList<DiagnosisItemMessage> DiagnosisItems { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成诊断分项列表请求回应
        /// </summary>
        /// <param name="message">被转换成诊断分项列表请求回应的对象</param>
        /// <returns>诊断分项列表请求回应</returns>
        new public static FindDiagnosisItemsSuccess Convert(Message message)
        {
            // The list attribute pairs DiagnosisItems with the element tag DiagnosisItem.
            // FindDiagnosisItemSuccess uses DiagnosisItem as its single-property tag, so list
            // elements and the single reply share both the tag and the type. TotalCount is a
            // separate count from the list's length.
            return DictionaryMessage.ConvertToMessage<FindDiagnosisItemsSuccess>(message);
        }

    }


    /// <summary>
    /// 获取诊断分项请求回应
    /// </summary>
    [MessageClass(AdminTagId.FindDiagnosisItemSuccess)]
    class FindDiagnosisItemSuccess: DictionaryMessage
    {
        /// <summary>
        /// 诊断分项
        /// </summary>
        [MessageMember(AdminTagId.DiagnosisItem)]
        public DiagnosisItemMessage DiagnosisItem { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成诊断分项请求回应
        /// </summary>
        /// <param name="message">被转换成诊断分项请求回应的对象</param>
        /// <returns>诊断分项请求回应</returns>
        new public static FindDiagnosisItemSuccess Convert(Message message)
        {
            // The reply holds a single DiagnosisItemMessage under AdminTagId.DiagnosisItem. Its
            // own registration tag is FindDiagnosisItemSuccess, while the list reply uses
            // FindDiagnosisItemsSuccess; the two names differ only by the plural "s".
            return DictionaryMessage.ConvertToMessage<FindDiagnosisItemSuccess>(message);
        }
    }


    /// <summary>
    /// 获取诊断套餐请求
    /// </summary>
    [MessageClass(AdminTagId.FindDiagnosisPackage)]
    public class FindDiagnosisPackageRequest : ClientRequestMessage
    {
        /// <summary>
        /// 诊断套餐ID 
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public String DiagnosisPackageId { get; set; }


        /// <summary>
        /// 将可序列化的对象转换成获取诊断套餐请求
        /// </summary>
        /// <param name="message">被转换成获取诊断套餐请求的对象</param>
        /// <returns>获取诊断套餐请求</returns>
        new public static FindDiagnosisPackageRequest Convert(Message message)
        {
            // DiagnosisPackageId travels under AdminTagId.Id, and the class is public like
            // FindDiagnosisItemRequest. It has no paging or filter members, so a caller builds it
            // by setting the package identifier alone.
            return DictionaryMessage.ConvertToMessage<FindDiagnosisPackageRequest>(message);
        }
    }

    /// <summary>
    /// 获取诊断套餐列表请求回应
    /// </summary>
    [MessageClass(AdminTagId.FindDiagnosisPackagesSuccess)]
    class FindDiagnosisPackagesSuccess: DictionaryMessage
    {
        /// <summary>
        /// 符合条件的诊断套餐的数量
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// 诊断套餐列表 
        /// </summary>
        [MessageListMember(AdminTagId.DiagnosisPackages, AdminTagId.DiagnosisPackage)]
        public IReadOnlyList<DiagnosisPackageMessage> DiagnosisPackages { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成诊断套餐列表请求回应
        /// </summary>
        /// <param name="message">被转换成诊断套餐列表请求回应的对象</param>
        /// <returns>诊断套餐列表请求回应</returns>
        new public static FindDiagnosisPackagesSuccess Convert(Message message)
        {
            // DiagnosisPackages uses the DiagnosisPackages collection tag and the DiagnosisPackage
            // element tag. The element tag is the same one FindDiagnosisPackageSuccess uses for
            // its single package. TotalCount sits alongside the list and is assigned independently
            // of it.
            return DictionaryMessage.ConvertToMessage<FindDiagnosisPackagesSuccess>(message);
        }

    }

    /// <summary>
    /// 获取诊断套餐列表请求
    /// </summary>
    [MessageClass(AdminTagId.FindDiagnosisPackages)]
    class FindDiagnosisPackagesRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// 后台管理用户Id 
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public String AdminId { get; set; }

        /// <summary>
        /// 是否加载全部数据（True查询全部数据，False分页查询）
        /// </summary>
        [MessageMember(RemedicalTagId.LoadAll)]
        public bool LoadAll { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成获取诊断套餐列表请求
        /// </summary>
        /// <param name="message">被转换成获取诊断套餐列表请求的对象</param>
        /// <returns>获取诊断套餐列表请求</returns>
        new public static FindDiagnosisPackagesRequest Convert(Message message)
        {
            // The members are the same as FindDiagnosisItemsRequest: paging from the base class,
            // AdminId, and LoadAll under RemedicalTagId.LoadAll. LoadAll is false on a new
            // instance, so paged behaviour applies unless a caller sets it.
            return DictionaryMessage.ConvertToMessage<FindDiagnosisPackagesRequest>(message);
        }
    }

    /// <summary>
    /// 获取诊断套餐请求回应
    /// </summary>
    [MessageClass(AdminTagId.FindDiagnosisPackage)]
    class FindDiagnosisPackageSuccess: DictionaryMessage
    {
        /// <summary>
        /// 诊断套餐
        /// </summary>
        [MessageMember(AdminTagId.DiagnosisPackage)]
        public DiagnosisPackageMessage DiagnosisPackage { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成诊断套餐请求回应
        /// </summary>
        /// <param name="message">被转换成诊断套餐请求回应的对象</param>
        /// <returns>诊断套餐请求回应</returns>
        new public static FindDiagnosisPackageSuccess Convert(Message message)
        {
            // The reply holds one DiagnosisPackageMessage under AdminTagId.DiagnosisPackage, the
            // same element tag the package list reply uses. The method is static and marked new,
            // so the call must name FindDiagnosisPackageSuccess to get this typed result.
            return DictionaryMessage.ConvertToMessage<FindDiagnosisPackageSuccess>(message);
        }
    }

    /// <summary>
    /// 获取(vCloud)专家Echo账户请求
    /// </summary>
    [MessageClass(AdminTagId.FindExpertUserInfo)]
    class FindExpertUsersRequest : ClientRequestMessage
    {
        /// <summary>
        /// 账号Id，登陆时唯一值
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public String AccountId { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成获取专家账户请求
        /// </summary>
        /// <param name="message">被转换成获取专家账户请求的对象</param>
        /// <returns>获取专家账户请求</returns>
        new public static FindExpertUsersRequest Convert(Message message)
        {
            // AccountId travels under AdminTagId.AdminId, and the request is registered under
            // AdminTagId.FindExpertUserInfo. Despite the plural class name, it carries one account
            // identifier and no paging fields, and it derives from ClientRequestMessage.
            return DictionaryMessage.ConvertToMessage<FindExpertUsersRequest>(message);
        }
    }
    /// <summary>
    /// 定专家账户请求格式
    /// </summary>
    [MessageClass(AdminTagId.FindExpertUserInfoResult)]
    class FindExpertUsersResult : DictionaryMessage
    {
        /// <summary>
        /// 专家账户User对象集合
        /// </summary>
        [MessageListMember(AdminTagId.UserInfoes,AdminTagId.ExpertUserInfo)]
        public IReadOnlyList<ExpertUserMessage> ExpertUserMessages { get; set; }

        /// <summary>
        /// Like every Convert here, the method is static and marked new, so it is chosen by the
        /// class named at the call site rather than through the base type.
        /// </summary>
        new public static FindExpertUsersResult Convert(Message message)
        {
            // Passing FindExpertUsersResult as the type argument returns the reply typed and
            // exposes ExpertUserMessages, whose list tags are UserInfoes and ExpertUserInfo. This
            // reply declares no TotalCount, so the list's own length is the only count it
            // provides.
            return DictionaryMessage.ConvertToMessage<FindExpertUsersResult>(message);
        }
    }

    /// <summary>
    /// 查找海报配置请求格式
    /// </summary>
    [MessageClass(AdminTagId.FindPosterConfig)]
    class FindPosterConfigRequest : ClientRequestMessage
    {
        /// <summary>
        /// 海报ID  海报主键
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public String Id { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成查找海报配置请求格式
        /// </summary>
        /// <param name="message">被转换成查找海报配置请求格式的对象</param>
        /// <returns>查找海报配置请求格式</returns>
        new public static FindPosterConfigRequest Convert(Message message)
        {
            // Id is sent under the shared AdminTagId.Id tag and is the only member. The request
            // derives from ClientRequestMessage, so a caller sets the poster's key and nothing
            // else.
            return DictionaryMessage.ConvertToMessage<FindPosterConfigRequest>(message);
        }
    }

    /// <summary>
    /// 查找海报配置回应
    /// </summary>
    [MessageClass(AdminTagId.FindPosterConfigResult)]
    class FindPosterConfigResult : DictionaryMessage
    {
        /// <summary>
        /// 海报配置
        /// </summary>
        [MessageMember(AdminTagId.PosterConfig)]
        public PosterConfigMessage PosterConfigMessage { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成查找海报配置回应
        /// </summary>
        /// <param name="message">被转换成查找海报配置回应的对象</param>
        /// <returns>查找海报配置回应</returns>
        new public static FindPosterConfigResult Convert(Message message)
        {
            // The property is named PosterConfigMessage, after its type, but it is tagged
            // AdminTagId.PosterConfig. That tag is also the element tag of
            // FindPosterConfigsResult's list, so single and list replies agree on it.
            return DictionaryMessage.ConvertToMessage<FindPosterConfigResult>(message);
        }
    }

    /// <summary>
    /// 查找海报配置列表请求格式
    /// </summary>
    [MessageClass(AdminTagId.FindPosterConfigs)]
    class FindPosterConfigsRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// 后台管理用户Id
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public String AdminId { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成查找海报配置列表请求格式
        /// </summary>
        /// <param name="message">被转换成查找海报配置列表请求格式的对象</param>
        /// <returns>查找海报配置列表请求格式</returns>
        new public static FindPosterConfigsRequest Convert(Message message)
        {
            // Paging comes from FindPagedCollectionRequest, plus AdminId under AdminTagId.AdminId.
            // This is the same member set as FindDataPushConfigsRequest. There is no LoadAll flag,
            // so results are always requested by page.
            return DictionaryMessage.ConvertToMessage<FindPosterConfigsRequest>(message);
        }
    }

    /// <summary> 
    /// 查找海报配置，分页
    /// </summary>
    [MessageClass(AdminTagId.FindPosterConfigsResult)]
    class FindPosterConfigsResult : DictionaryMessage
    {
        /// <summary>
        /// 海报配置列表
        /// </summary>
        [MessageListMember(AdminTagId.PosterConfigs, AdminTagId.PosterConfig)]
        public IReadOnlyList<PosterConfigMessage> PosterConfigs { get; set; }


        /// <summary>
        /// 符合条件的配置信息的数量
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成查找海报配置列表
        /// </summary>
        /// <param name="message">被转换成查找海报配置列表的对象</param>
        /// <returns>查找海报配置列表</returns>
        new public static FindPosterConfigsResult Convert(Message message)
        {
            // PosterConfigs pairs the PosterConfigs collection tag with the PosterConfig element
            // tag. TotalCount is set independently of the list. A caller paging through configs
            // divides TotalCount by the page size; for example, 45 matches at 20 per page gives 3
            // pages.
            return DictionaryMessage.ConvertToMessage<FindPosterConfigsResult>(message);
        }
    }

    /// <summary>
    /// 获取开海报历史记录列表请求格式
    /// </summary>
    [MessageClass(AdminTagId.FindPosterReportInfoes)]
    class FindPosterReportInfoesRequest : ClientRequestMessage
    {
        /// <summary>
        /// 获取页码
        /// </summary>
        [MessageMember(AdminTagId.PageIndex)]
        public Int32 PageIndex { get; set; }
        /// <summary>
        /// 获取每页数据的条目数
        /// </summary>
        [MessageMember(AdminTagId.PageSize)]
        public Int32 PageSize { get; set; }

        /// <summary>
        /// 后台管理用户Id
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public String CreateAdminId { get; set; }

        /// <summary>
        /// 患者Id
        /// </summary>
        [MessageMember(AdminTagId.PatientId)]
        public String PatientId { get; set; }

        /// <summary>
        /// 病人名
        /// </summary>
        [MessageMember(AdminTagId.PatientFirstName)]
        public String PatientFirstName { get; set; }

        /// <summary>
        /// 患者姓名
        /// </summary>
        [MessageMember(AdminTagId.PatientLastName)]
        public String PatientLastName { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        [MessageMember(AdminTagId.StartDate)]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        [MessageMember(AdminTagId.EndDate)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [MessageMember(AdminTagId.State)]
        public int State { get; set; }


        /// <summary>
        /// 海报配置名称
        /// </summary>
        [MessageMember(AdminTagId.Name)]
        public String ConfigName { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成开海报历史记录列表请求
        /// </summary>
        /// <param name="message">被转换成开海报历史记录列表请求格式的消息信息</param>
        /// <returns>开海报历史记列表请求格式</returns>
        new public static FindPosterReportInfoesRequest Convert(Message message)
        {
            // The members mirror FindDataPushHistoryRequest without TerminalName: its own
            // PageIndex and PageSize, CreateAdminId under the AdminId tag, ConfigName under the
            // Name tag, and patient, date and state filters. The unset defaults are
            // DateTime.MinValue for the dates and 0 for State.
            return DictionaryMessage.ConvertToMessage<FindPosterReportInfoesRequest>(message);
        }
    }

    /// <summary>
    /// 获取海报历史记录列表结果回应
    /// </summary>
    [MessageClass(AdminTagId.FindPosterReportInfoResult)]
    class FindPosterReportInfoesResult : DictionaryMessage
    {
        /// <summary>
        /// 开海报历史记录列表
        /// </summary>
        [MessageListMember(AdminTagId.PosterReportInfoes, AdminTagId.PosterReportInfo)]
        public IReadOnlyList<PosterReportInfoMessage> PosterReportInfoes { get; set; }

        /// <summary>
        /// 符合条件的开海报历史记录的数量
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成获取海报历史记录结果回应
        /// </summary>
        /// <param name="message">被转换成获取海报历史记录结果回应的对象</param>
        /// <returns>开海报历史记录结果回应</returns>
        new public static FindPosterReportInfoesResult Convert(Message message)
        {
            // PosterReportInfoes uses the collection tag PosterReportInfoes and the element tag
            // PosterReportInfo, with element type PosterReportInfoMessage. TotalCount is carried
            // separately from the list, and the list is null if it was never set.
            return DictionaryMessage.ConvertToMessage<FindPosterReportInfoesResult>(message);
        }
    }

    /// <summary>
    /// 获取单个海报历史记录请求格式
    /// </summary>
    [MessageClass(AdminTagId.FindPosterReportInfo)]
    class FindPosterReportInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// 获取海报ID
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public String Id { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成单个开海报历史记录请求
        /// </summary>
        /// <param name="message">被转换成获取单个开海报记录请求格式的消息信息</param>
        /// <returns>单个开海报历史记录请求格式</returns>
        new public static FindPosterReportInfoRequest Convert(Message message)
        {
            // The single Id string travels under AdminTagId.Id. Although the doc comment calls it
            // a poster ID, it is whatever identifier the caller places in that one field. There is
            // no paging on this request.
            return DictionaryMessage.ConvertToMessage<FindPosterReportInfoRequest>(message);
        }
    }

    /// <summary>
    /// 查找单条海报记录对应的结果
    /// </summary>
    [MessageClass(AdminTagId.FindPosterReportInfoResult)]
    class FindPosterReportInfoResult : DictionaryMessage
    {
        /// <summary>
        /// 海报历史记录
        /// </summary>
        [MessageMember(AdminTagId.PosterReportInfo)]
        public PosterReportInfoMessage PosterReportInfo { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成单个海报历史记录结果
        /// </summary>
        /// <param name="message">被转换成单个海报历史记录结果的对象</param>
        /// <returns>单个海报历史记录结果</returns>
        new public static FindPosterReportInfoResult Convert(Message message)
        {
            // The reply holds a single PosterReportInfoMessage under AdminTagId.PosterReportInfo,
            // the same tag the list reply uses for each element. The type argument returns it
            // already typed, so callers read PosterReportInfo directly.
            return DictionaryMessage.ConvertToMessage<FindPosterReportInfoResult>(message);
        }
    }

    /// <summary>
    /// 获取接收医生浏览的共享医生共享的记录请求
    /// </summary>
    [MessageClass(AdminTagId.FindRecordsByReceiveAdmin)]
    class FindRecordsByReceiveAdminRequest : ClientRequestMessage
    {
        /// <summary>
        /// 共享医生
        /// </summary>
        [MessageMember(AdminTagId.ShareAdminId)]
        public String ShareAdminId { get; set; }

        /// <summary>
        /// 接收医生
        /// </summary>
        [MessageMember(AdminTagId.ReceiveAdminId)]
        public String ReceiveAdminId { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成获取共享给接收医生的记录请求
        /// </summary>
        /// <param name="message">被转换成获取共享给接收医生的记录请求的对象</param>
        /// <returns>获取共享给接收医生的记录请求</returns>
        new public static FindRecordsByReceiveAdminRequest Convert(Message message)
        {
            // The request carries two admin identifiers: ShareAdminId under its own tag and
            // ReceiveAdminId under its own tag. It derives from ClientRequestMessage, so unlike
            // FindShareRecordsRequest it has no page index or page size.
            return DictionaryMessage.ConvertToMessage<FindRecordsByReceiveAdminRequest>(message);
        }
    }
    
    /// <summary>
    /// 获取共享记录数据详细信息
    /// </summary>
    [MessageClass(AdminTagId.FindShareRecords)]
    class FindShareRecordsRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// 共享医生
        /// </summary>
        [MessageMember(AdminTagId.ShareAdminId)]
        public String ShareAdminId { get; set; }
        
        /// <summary>
        /// 将可序列化的对象转换成获取共享记录数据详细信息
        /// </summary>
        /// <param name="message">被转换成获取共享记录数据详细信息的对象</param>
        /// <returns>获取共享记录数据详细信息</returns>
        new public static FindShareRecordsRequest Convert(Message message)
        {
            // Paging comes from the base class, plus ShareAdminId, which is the same member and
            // tag FindAdminSharesRequest declares. The two requests differ only in their
            // MessageClass tag and in the type their Convert returns.
            return DictionaryMessage.ConvertToMessage<FindShareRecordsRequest>(message);
        }
    }

    /// <summary>
    /// 获取共享记录信息
    /// </summary>
    [MessageClass(AdminTagId.FindShareRecordsSuccess)]
    class FindShareRecordsSuccess : DictionaryMessage
    {
        /// <summary>
        /// 共享记录
        /// </summary>
        [MessageListMember(AdminTagId.ShareRecords, AdminTagId.AdminShareTerminalRecord)]
        public IReadOnlyList<AdminShareTerminalRecordMessage> AdminShareTerminalRecords { get; set; }

        /// <summary>
        /// 符合条件的共享记录数量
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }
        
        /// <summary>
        /// 将可序列化的对象转换成共享记录
        /// </summary>
        /// <param name="message">被转换成共享记录的对象</param>
        /// <returns>共享记录</returns>
        new public static FindShareRecordsSuccess Convert(Message message)
        {
            // AdminShareTerminalRecords uses the ShareRecords collection tag and the
            // AdminShareTerminalRecord element tag, the same pair FindAssignedRecordsSuccess uses.
            // TotalCount is assigned on its own and does not have to equal the list's length.
            return DictionaryMessage.ConvertToMessage<FindShareRecordsSuccess>(message);
        }
    }


    /// <summary>
    /// 查找存储服务器请求
    /// </summary>
    [MessageClass(AdminTagId.FindStorageServer)]
    class FindStorageServerRequest : ClientRequestMessage
    {
        /// <summary>
        /// 服务节点Id
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public String ServerId { get; set; }
        
        /// <summary>
        /// 将可序列化的对象转换成查找存储服务器请求
        /// </summary>
        /// <param name="message">被转换成查找存储服务器请求的对象</param>
        /// <returns>查找存储服务器请求</returns>
        new public static FindStorageServerRequest Convert(Message message)
        {
            // ServerId travels under the shared AdminTagId.Id tag, so the property name and the
            // wire key differ. The request derives from ClientRequestMessage and carries nothing
            // but that identifier.
            return DictionaryMessage.ConvertToMessage<FindStorageServerRequest>(message);
        }
    }

    /// <summary>
    /// 查找存储服务器回应
    /// </summary>
    [MessageClass(AdminTagId.FindStorageServerResult)]
    class FindStorageServerResult : DictionaryMessage
    {

        /// <summary>
        /// 服务器信息
        /// </summary>
        [MessageMember(AdminTagId.StorageServer)]
        public StorageServerInfoMessage StorageServer { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成查找存储服务器回应
        /// </summary>
        /// <param name="message">被转换成查找存储服务器回应的对象</param>
        /// <returns>查找存储服务器回应</returns>
        new public static FindStorageServerResult Convert(Message message)
        {
            // The reply holds one StorageServerInfoMessage under AdminTagId.StorageServer, the
            // same tag FindStorageServersResult uses for each element of its list. It comes back
            // typed through the type argument.
            return DictionaryMessage.ConvertToMessage<FindStorageServerResult>(message);
        }
    }

    /// <summary>
    /// 查找存储服务器列表请求
    /// </summary>
    [MessageClass(AdminTagId.FindStorageServers)]
    class FindStorageServersRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// 将可序列化的对象转换成查找存储服务器请求
        /// </summary>
        /// <param name="message">被转换成查找存储服务器请求的对象</param>
        /// <returns>查找存储服务器请求</returns>
        new public static FindStorageServersRequest Convert(Message message)
        {
            // The class declares no properties of its own; page index and size come from
            // FindPagedCollectionRequest. What it adds is the FindStorageServers tag and a Convert
            // that returns this type instead of the base type.
            return DictionaryMessage.ConvertToMessage<FindStorageServersRequest>(message);
        }
    }

    /// <summary>
    /// 查找存储服务器回应
    /// </summary>
    [MessageClass(AdminTagId.FindStorageServersResult)]
    class FindStorageServersResult : DictionaryMessage
    {
        /// <summary>
        /// 符合条件的配置信息的数量
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// 服务器信息列表
        /// </summary>
        [MessageListMember(AdminTagId.StorageServers, AdminTagId.StorageServer)]
        public IReadOnlyList<StorageServerInfoMessage> StorageServers { get; set; }

        /// <summary>
        /// 将可序列化的对象转换成查找存储服务器回应
        /// </summary>
        /// <param name="message">被转换成查找存储服务器回应的对象</param>
        /// <returns>查找存储服务器回应</returns>
        new public static FindStorageServersResult Convert(Message message)
        {
            // StorageServers pairs the StorageServers collection tag with the StorageServer
            // element tag. TotalCount is declared before the list but is set independently of it.
            // Callers paging through servers should rely on TotalCount rather than the list
            // length.
            return DictionaryMessage.ConvertToMessage<FindStorageServersResult>(message);
        }
    }
}
