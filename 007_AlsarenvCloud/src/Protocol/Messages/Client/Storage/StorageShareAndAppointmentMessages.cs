/*
 * Defines the tagged message types for file storage transfer, sharing, class and exam edits, and
 * remote-diagnosis appointments. Each type is a dictionary-backed message: a MessageClass
 * attribute gives the type's tag, and MessageMember binds a single property to a tag key.
 * MessageListMember binds a collection under a list tag, with each element under an item tag.
 * Every type has a static Convert that hides the inherited one and passes the received Message to
 * DictionaryMessage.ConvertToMessage for that concrete type. Some types nest others by tag, as the
 * upload request and result do with ClientUploadStorageFileInfoMessage. Only
 * AppointmentsFilterMessage does more than that one call, filling a missing sort flag and building
 * itself from any IConsultationRecordFilter.
 */
using System;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.IO;
using Alsaren.vCloud.Protocol.Infrastructures;
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using Alsaren.vCloud.Protocol.Messages.Client.Share;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.Teaching;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;
using Alsaren.vCloud.Protocol.Messages;
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
	/// <summary>
	/// Used both as a message of its own and as a nested value. UploadStoreFileRequest and
	/// UploadStoreFileResult bind a property of this type under the same
	/// UploadStorageFileInfoMessage tag that names the class here, so changing this tag changes the
	/// key in both of those messages too.
	/// </summary>
	[MessageClass (StorageTagId.UploadStorageFileInfoMessage)]
	class ClientUploadStorageFileInfoMessage: DictionaryMessage 
	{
		/// <summary>
		/// The FileData tag is also the key for the buffer in DownloadStorageFileResult,
		/// GetFileSuccess and StoreFileRequest, and for each element of GetFilesSuccess.FileDatas,
		/// so all of them read and write the same key.
		/// </summary>
		[MessageMember(StorageTagId.FileData)]
		public IBuffer FileData{ get; set; }
		[MessageMember(StorageTagId.FileMd5)]
		public string FileMd5 { get; set; }
		[MessageMember(StorageTagId.AccountId)]
		public string AccountId { get; set; }
		/// <summary>
		/// FileSize and FilePosition are int, so neither can express a value above int.MaxValue
		/// (2,147,483,647). A 3,000,000,000-byte file, or an offset that far into one, does not fit
		/// in either field.
		/// </summary>
		[MessageMember(StorageTagId.FileSize)]
		public int FileSize { get; set; }
		[MessageMember(StorageTagId.FilePosition)]
		public int FilePosition { get; set; }
		[MessageMember(StorageTagId.FileToken)]
		public string FileToken { get; set; }
		[MessageMember(StorageTagId.CacheFileName)]
		public string CacheFileName { get; set; }
		[MessageMember(StorageTagId.Id)]
		public string Id { get; set; }
		/// <summary>
		/// Static methods are not virtual, so this method hides the base Convert rather than
		/// overriding it. A call made through a DictionaryMessage-typed name reaches the base
		/// method, so this one runs only when the caller names this type. Every other Convert in
		/// this file follows the same rule and differs only in the type it requests from
		/// ConvertToMessage.
		/// </summary>
		public new static ClientUploadStorageFileInfoMessage Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<ClientUploadStorageFileInfoMessage>(message);
		}
	}

}
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
	/// <summary>
	/// Derives from ClientRequestMessage rather than directly from DictionaryMessage, so it
	/// inherits whatever that base adds. DownloadStorageFileRequest, UploadStoreFileRequest and the
	/// class, exam and appointment requests below do the same. GetFileRequest, GetFilesRequest,
	/// StoreFileRequest and the share requests do not.
	/// </summary>
	[MessageClass(StorageTagId.DownloadStorageFileByExamDataIdRequest)]
	class DownloadStorageFileByExamDataIdRequest :ClientRequestMessage
	{
		#region Members,Fields and Constructors
		/// <summary>
		/// The only field of its own; the request names the data to fetch by this single id and by
		/// no token or offset.
		/// </summary>
		[MessageMember(StorageTagId.ExamDataId)]
		public string ExamDataId { get; set; }
		#endregion

		#region Method
		public new static DownloadStorageFileByExamDataIdRequest Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<DownloadStorageFileByExamDataIdRequest>(message);
		}
		#endregion
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
	[MessageClass(StorageTagId.DownloadStorageFileRequest)]
	class DownloadStorageFileRequest :ClientRequestMessage
	{
		#region Members,Fields and Constructors

		/// <summary>
		/// The property is named BlockSize but is bound to the FileSize tag. On the wire it
		/// therefore uses the same key as FileSize in DownloadStorageFileResult and
		/// ClientUploadStorageFileInfoMessage. Renaming the property does not change the key; only
		/// changing the tag does.
		/// </summary>
		[MessageMember(StorageTagId.FileSize)]
		public int BlockSize { get; set; }
		/// <summary>
		/// Like the upload offsets, this is an int, so a read position cannot go past int.MaxValue.
		/// </summary>
		[MessageMember(StorageTagId.FilePosition)]
		public int FilePosition { get; set; }
		[MessageMember(StorageTagId.FileToken)]
		public string FileToken { get; set; }
		#endregion

		#region Method
		/// <summary>
		/// Converts Message To DownloadStorageFileRequest
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		public new static DownloadStorageFileRequest Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<DownloadStorageFileRequest>(message);
		}
		#endregion
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
	/// <summary>
	/// Uses the same FileData, FileToken and FileSize tags as ClientUploadStorageFileInfoMessage.
	/// Code that reads one of these types by tag will find the same keys in the other.
	/// </summary>
	[MessageClass(StorageTagId.DownloadStorageFileResult)]
	class DownloadStorageFileResult : DictionaryMessage 
	{
		[MessageMember(StorageTagId.FileData)]
		public IBuffer FileData{ get; set; }
		[MessageMember(StorageTagId.FileToken)]
		public string FileToken { get; set; }
		[MessageMember(StorageTagId.FileSize)]
		public int FileSize { get; set; }
		public new static DownloadStorageFileResult Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<DownloadStorageFileResult>(message);
		}
	}

}
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
	/// <summary>
	/// The plural counterpart of GetFileRequest. Each token in the list is stored under the
	/// FileToken item tag, the key GetFileRequest uses for its single token, inside a FileTokens
	/// list entry.
	/// </summary>
	[MessageClass(StorageTagId.GetFiles)]
	class GetFilesRequest :DictionaryMessage
	{
		#region Members,Fields and Constructors
		/// <summary>
		/// 获取图片文件列表
		/// </summary>
		[MessageListMember(StorageTagId.FileTokens,StorageTagId.FileToken)]
		public IEnumerable<string> FileTokens { get; set; }
		#endregion

		#region Method
		/// <summary>
		/// FileTokens is an IEnumerable, so a caller can assign any sequence, including a lazily
		/// evaluated one. It is enumerated only when something reads it.
		/// </summary>
		public new static GetFilesRequest Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<GetFilesRequest>(message);
		}
		#endregion
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
	/// <summary>
	/// Asks for one file by the token alone; the FileToken value returned by StoreFileSuccess
	/// travels under this same key.
	/// </summary>
	[MessageClass(StorageTagId.GetFile)]
	class GetFileRequest : DictionaryMessage
	{
		#region Properties
		[MessageMember(StorageTagId.FileToken)]
		public string FileToken { get; set; }
		#endregion

		#region Methods
		/// <summary>
		/// Converts
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		public new static GetFileRequest Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<GetFileRequest>(message);
		}
		#endregion
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
	/// <summary>
	/// The reply shape for GetFilesRequest. Its buffers are listed under FileDatas with each item
	/// keyed as FileData, matching the single buffer in GetFileSuccess.
	/// </summary>
	[MessageClass(StorageTagId.GetFilesSuccess)]
	class GetFilesSuccess :DictionaryMessage
	{
		#region Members,Fields and Constructors
		/// <summary>
		/// 获取图片
		/// </summary>
		[MessageListMember(StorageTagId.FileDatas,StorageTagId.FileData)]
		public IReadOnlyList<IBuffer> FileDatas { get; set; }
		#endregion

		#region Method
		public new static GetFilesSuccess Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<GetFilesSuccess>(message);
		}
		#endregion
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
	/// <summary>
	/// Holds one buffer under the FileData tag and nothing else, so no token or size comes back
	/// with it.
	/// </summary>
	[MessageClass(StorageTagId.GetFileSuccess)]
	class GetFileSuccess : DictionaryMessage
	{
		#region Properties
		[MessageMember(StorageTagId.FileData)]
		public IBuffer FileData { get; set; }
		#endregion

		#region Methods
		/// <summary>
		/// Converts
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		public new static GetFileSuccess Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<GetFileSuccess>(message);
		}
		#endregion
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
	/// <summary>
	/// Sends a buffer together with two plain ints. Neither value is checked in this class, so any
	/// rule tying Index to Count, such as Index staying below Count, is left to the code that
	/// builds or handles the message.
	/// </summary>
	[MessageClass(StorageTagId.StoreFile)]
	class StoreFileRequest : DictionaryMessage
	{
		#region Properties
		[MessageMember(StorageTagId.FileData)]
		public IBuffer FileData { get; set; }
		[MessageMember(StorageTagId.Index)]
		public int Index{ get; set; }
		[MessageMember(StorageTagId.Count)]
		public int Count { get; set; }
		#endregion

		#region Methods
		/// <summary>
		/// Converts
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		public new static StoreFileRequest Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<StoreFileRequest>(message);
		}
		#endregion
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
	/// <summary>
	/// Returns only the token, under the FileToken tag. That is the same key GetFileRequest and
	/// each GetFilesRequest item use, so a token stored here can be sent back unchanged.
	/// </summary>
	[MessageClass(StorageTagId.StoreFileSuccess)]
	class StoreFileSuccess : DictionaryMessage
	{
		#region Properties
		[MessageMember(StorageTagId.FileToken)]
		public string FileToken { get; set; }
		#endregion

		#region Methods
		/// <summary>
		/// Converts
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		public new static StoreFileSuccess Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<StoreFileSuccess>(message);
		}
		#endregion
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
	/// <summary>
	/// Carries the whole upload description as one nested member rather than as flat fields. A
	/// reader must first take ClientUploadStorageFileInfoMessage from it and then read FileData,
	/// FilePosition and the other fields from that.
	/// </summary>
	[MessageClass(StorageTagId.UploadStoreFileRequest)]
	class UploadStoreFileRequest : ClientRequestMessage
	{
		#region Members,Fields and Constructors
		
		[MessageMember(StorageTagId.UploadStorageFileInfoMessage)]
		public ClientUploadStorageFileInfoMessage ClientUploadStorageFileInfoMessage { get; set; } 
		#endregion
		#region Method
		public new static UploadStoreFileRequest Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<UploadStoreFileRequest>(message);
		}
		#endregion
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Storage
{
	/// <summary>
	/// Mirrors UploadStoreFileRequest with the same single nested member under the same tag, so the
	/// result reuses the request's shape.
	/// </summary>
	[MessageClass(StorageTagId.UploadStoreFileResult)]
	class UploadStoreFileResult : DictionaryMessage
	{
		[MessageMember(StorageTagId.UploadStorageFileInfoMessage)]
		public ClientUploadStorageFileInfoMessage ClientUploadStorageFileInfoMessage { get; set; }
		#region Method
		public new static UploadStoreFileResult Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<UploadStoreFileResult>(message);
		}
		#endregion
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Share
{
	/// <summary>
	/// The type is named for share info, but its tag is GetShareUrlRequest. Message lookup goes by
	/// tag, so a sender must use that tag name to reach this type.
	/// </summary>
	[MessageClass(ShareTagId.GetShareUrlRequest)]
	class GetShareInfoRequest:DictionaryMessage
	{
		/// <summary>
		/// 分享类型。
		/// </summary>
		[MessageMember(ShareTagId.ShareType)]
		public ShareType ShareType { get; set; }
		/// <summary>
		/// 要分享的项的唯一标识，比如用户标识、群标识、报告标识、病历标识等。
		/// </summary>
		[MessageMember(ShareTagId.PrimaryKey)]
		public string PrimaryKey { get; set; }
		/// <summary>
		/// 指定的语言，比如zh-CN、en-US。
		/// </summary>
		[MessageMember(ShareTagId.Language)]
		public string Language { get; set; }
		/// <summary>
		/// Nullable, so the sender can leave it unset, which is distinct from an explicit false.
		/// Code reading it must handle null.
		/// </summary>
		[MessageMember(ShareTagId.IsShortLink)]
		public bool? IsShortLink { get; set; }

		/// <summary>
		/// No default is applied here: an unset IsShortLink stays null after conversion.
		/// AppointmentsFilterMessage, by contrast, fills in its nullable flag.
		/// </summary>
		public new static GetShareInfoRequest Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<GetShareInfoRequest>(message);
		}
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Share
{
	/// <summary>
	/// Public, unlike the request it pairs with, and bound to the GetShareUrlSuccess tag. Its four
	/// strings are bound independently, so any of them can be null if the sender leaves it out.
	/// </summary>
	[MessageClass (ShareTagId.GetShareUrlSuccess)]
	public class GetShareInfoSuccess:DictionaryMessage
	{
		/// <summary>
		/// shareUrl
		/// </summary>
		[MessageMember(ShareTagId.Url)]
		public string Url { get; set; }
		/// <summary>
		/// 标题
		/// </summary>
		[MessageMember(ShareTagId.Title)]
		public string Title { get; set; }
		/// <summary>
		/// 描述
		/// </summary>
		[MessageMember(ShareTagId.Text)]
		public string Text { get; set; }
		/// <summary>
		/// 图片Url
		/// </summary>
		[MessageMember(ShareTagId.ImageUrl)]
		public string ImageUrl { get; set; }
		public new static GetShareInfoSuccess Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<GetShareInfoSuccess>(message);
		}
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Share
{
	/// <summary>
	/// Has no members: the tag alone identifies the request, and the Convert below yields an
	/// instance that carries no fields of its own.
	/// </summary>
	[MessageClass(ShareTagId.GetShareSettingRequest)]
	class GetShareSettingRequest : DictionaryMessage
	{
		public new static GetShareSettingRequest Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<GetShareSettingRequest>(message);
		}
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Share
{
	/// <summary>
	/// Reuses the ShareType, PrimaryKey and Language tags of GetShareInfoRequest, and adds a list
	/// of numbers stored under MobileNumbers with each item keyed as MobileNumber.
	/// </summary>
	[MessageClass(ShareTagId.SendMessagesRequest)]
	class SendMessagesRequest:DictionaryMessage
	{
		/// <summary>
		/// 接收短信的手机号码列表
		/// </summary>
		[MessageListMember(ShareTagId.MobileNumbers,ShareTagId.MobileNumber)]
		public IEnumerable<string> MobileNumbers { get; set; }
		/// <summary>
		/// 分享类型。
		/// </summary>
		[MessageMember(ShareTagId.ShareType)]
		public ShareType ShareType { get; set; }
		/// <summary>
		/// 要分享的项的唯一标识，比如用户标识、群标识、报告标识、病历标识等。
		/// </summary>
		[MessageMember(ShareTagId.PrimaryKey)]
		public string PrimaryKey { get; set; }
		/// <summary>
		/// 指定的语言，比如zh-CN、en-US。
		/// </summary>
		[MessageMember(ShareTagId.Language)]
		public string Language { get; set; }

		/// <summary>
		/// MobileNumbers is an IEnumerable, so an empty sequence is a valid value here; nothing in
		/// this type requires at least one number.
		/// </summary>
		public new static SendMessagesRequest Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<SendMessagesRequest>(message);
		}
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Share
{
	/// <summary>
	/// GetShareSettingResult The class.
	/// </summary>
	[MessageClass(ShareTagId.GetShareSettingResult)]
	public class GetShareSettingResult : DictionaryMessage
	{
		/// <summary>
		/// 是否允许短信分享设置
		/// </summary>
		[MessageMember(ShareTagId.IsAllowTexting)]
		public bool IsAllowTexting { get; set; }
		/// <summary>
		/// Convert the Message instance to GetShareSettingResult。
		/// </summary>
		/// <param name="message">Message instance。</param>
		/// <returns>GetShareSettingResult instance。</returns>
		public new static GetShareSettingResult Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<GetShareSettingResult>(message);
		}	
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Share
{
	/// <summary>
	/// SendMessageResult The class.
	/// </summary>
	[MessageClass(ShareTagId.SendMessageResult)]
	public class SendMessagesResult : DictionaryMessage
	{
		/// <summary>
		/// 短信发送状态
		/// </summary>
		[MessageMember(ShareTagId.Status)]
		public SendMessageStatus Status { get; set; }
		/// <summary>
		/// 短信发送结果码
		/// </summary>
		[MessageMember(ShareTagId.StatusCode)]
		public int ResultCode { get; set; }
		/// <summary>
		/// Convert the Message instance to SendMessagesResult。
		/// </summary>
		/// <param name="message">Message instance。</param>
		/// <returns>SendMessagesResult instance。</returns>
		public new static SendMessagesResult Convert(Message message)
		{
			// In this type, ResultCode is bound to the StatusCode tag, and the class tag is
			// SendMessageResult, singular. Both keys differ from the member and class names, so a
			// sender must use the tag names.
			return DictionaryMessage.ConvertToMessage<SendMessagesResult>(message);
		}	
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
	/// <summary>
	/// Edit classInfo request.
	/// </summary>
	[MessageClass(TeachingTagId.EditClassInfoRequest)]
	public class EditClassInfoRequest : ClientRequestMessage
	{
		/// <summary>
		/// 班级Id
		/// </summary>
		[MessageMember(TeachingTagId.Id)]
		public string Id { get; set; }
		/// <summary>
		/// 班级名字
		/// </summary>
		[MessageMember (TeachingTagId.Name)]
		public string Name{ get; set; }
		/// <summary>
		/// 班级老师Id
		/// </summary>
		[MessageMember (TeachingTagId.TeacherId)]
		public string TeacherId{ get; set;}
		/// <summary>
		/// Convert the Message instance to EditClassInfoRequest。
		/// </summary>
		/// <param name="message">Message instance。</param>
		/// <returns>EditClassInfoRequest instance。</returns>
		public new static EditClassInfoRequest Convert(Message message)
		{
			// The class is found by the EditClassInfoRequest tag, with Id, Name and TeacherId read
			// from TeachingTagId keys. None of them is checked here, so empty or null values pass
			// through conversion.
			return DictionaryMessage.ConvertToMessage<EditClassInfoRequest>(message);
		}	
	}

}
namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
	/// <summary>
	/// The update exam request.
	/// </summary>
	[MessageClass(TeachingTagId.UpdateExamRequest)]
	public class UpdateExamRequest : ClientRequestMessage
	{
		/// <summary>
		/// Gets or sets .
		/// </summary>
		/// <value>The Id.</value>
		[MessageMember(TeachingTagId.Id)]
		public string Id { get; set; }

		/// <summary>
		/// Gets or sets .
		/// </summary>
		/// <value>The name.</value>
		[MessageMember(TeachingTagId.Name)]
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets .
		/// </summary>
		/// <value>The IsExercises.</value>
		[MessageMember(TeachingTagId.IsExercises)]
		public bool IsExercises{ get; set; }

		/// <summary>
		/// Gets or sets .
		/// </summary>
		/// <value>The examSubject.</value>
		[MessageListMember(TeachingTagId.ExamSubjects,TeachingTagId.ExamSubjectMessage)]
		public List<ExamSubjectMessage> ExamSubjects{ get; set; }

		/// <summary>
		/// Converts the specified message.
		/// </summary>
		/// <param name="message">Message.</param>
		public new static UpdateExamRequest Convert (Message message)
		{
			
			// ExamSubjects is a List of ExamSubjectMessage entries stored under the ExamSubjects
			// list tag, with each entry keyed as ExamSubjectMessage. Being a List, it can be
			// changed in place after conversion.
			return DictionaryMessage.ConvertToMessage<UpdateExamRequest> (message);
		}

	}

}
namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
	/// <summary>
	/// Carries only an Id under the RemoteDiagnosisTagsId.Id key, the same key
	/// DeleteAppointmentRequest and AppointmentMessage use for their ids.
	/// </summary>
	[MessageClass(RemoteDiagnosisTagsId.AddConsultationResult)]
	class AddConsultationResult : DictionaryMessage
	{
		[MessageMember(RemoteDiagnosisTagsId.Id)]
		public string Id { get; set; }
		public new static AddConsultationResult Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<AddConsultationResult>(message);
		}
	}
}
namespace  Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
	/// <summary>
	/// The class tag is ConsultationPatientInfoMessage, and AppointmentMessage.PatientInfo is bound
	/// under that same tag. Renaming the tag moves both the type and the nested member. Age is a
	/// string, while Birthday is a DateTime that is not nullable.
	/// </summary>
	[MessageClass (RemoteDiagnosisTagsId.ConsultationPatientInfoMessage)]
	public class AppointmentPatientInfoMessage: DictionaryMessage
	{
		/// <summary>
		/// 姓名
		/// </summary>
		[MessageMember (RemoteDiagnosisTagsId.Name)]
		public string Name{ get; set; }

		/// <summary>
		/// 性别
		/// </summary>
		[MessageMember (RemoteDiagnosisTagsId.GenderType)]
		public GenderType GenderType{ get; set; }

		/// <summary>
		/// 年龄
		/// </summary>
		[MessageMember (RemoteDiagnosisTagsId.Age)]
		public string Age{ get; set; }
		/// <summary>
		/// Id
		/// </summary>
		[MessageMember (RemoteDiagnosisTagsId.Id)]
		public string ID{ get; set; }
		/// <summary>
		/// 联系方式
		/// </summary>
		[MessageMember (RemoteDiagnosisTagsId.ContactInfo)]
		public string ContactInfo{ get; set; }
		/// <summary>
		/// 病史
		/// </summary>
		[MessageMember (RemoteDiagnosisTagsId.PastHistory)]
		public string PastHistory{ get; set; }
		/// <summary>
		/// 诊断
		/// </summary>
		[MessageMember (RemoteDiagnosisTagsId.Diagnosis)]
		public string Diagnosis{ get; set; }
		/// <summary>
		/// 出生日期
		/// </summary>
		[MessageMember (RemoteDiagnosisTagsId.Birthday)]
		public DateTime Birthday{ get; set; }

		/// <summary>
		/// Conversion adds no defaults, so a missing Birthday is left at whatever value
		/// ConvertToMessage assigns, and GenderType likewise.
		/// </summary>
		public new static AppointmentPatientInfoMessage Convert (Message message)
		{
			return DictionaryMessage.ConvertToMessage<AppointmentPatientInfoMessage> (message);
		}
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
	/// <summary>
	/// AppointmentsFilterMessage The class.
	/// </summary>
	[MessageClass(RemoteDiagnosisTagsId.AppointmentsFilterMessage)]
	public class AppointmentsFilterMessage:DictionaryMessage, IConsultationRecordFilter
	{
		/// <summary>
		/// 开始日期
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.StartDateTime)]
		public DateTime StartDateTime { get; set; }
		/// <summary>
		/// 结束日期
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.EndDateTime)]
		public DateTime EndDateTime { get; set; }
		/// <summary>
		/// 搜索关键字
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.Keyword)]
		public string Keyword { get; set; }
		/// <summary>
		/// 上级医院Id
		/// </summary>
		[MessageListMember(RemoteDiagnosisTagsId.SuperiorHospitalIds,RemoteDiagnosisTagsId.HospitalId)]
		public IReadOnlyList<string> SuperiorHospitalIds { get; set; }
		/// <summary>
		/// 下级医院的Id列表。
		/// </summary>
		[MessageListMember(RemoteDiagnosisTagsId.LowerHospitalIds,RemoteDiagnosisTagsId.HospitalId)]
		public IReadOnlyList<string> LowerHospitalIds { get; set; }
		/// <summary>
		/// 是否按创建时间降序
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.IsCreateTime)]
		public bool? IsCreateTime { get; set; }

		/// <summary>
		/// Convert the Message instance to AppointmentsFilterMessage。
		/// </summary>
		/// <param name="message">Message instance。</param>
		/// <returns>AppointmentsFilterMessage instance。</returns>
		public new static AppointmentsFilterMessage Convert(Message message)
		{
			// Conversion runs as in the other types, then one flag is normalised before the
			// instance is returned.
			AppointmentsFilterMessage appointmentsFilter = DictionaryMessage.ConvertToMessage<AppointmentsFilterMessage> (message);
			// A missing sort flag becomes false, so code reading a converted filter never sees
			// null in IsCreateTime.
			if (appointmentsFilter.IsCreateTime == null) {
				appointmentsFilter.IsCreateTime = false;
			}
			return appointmentsFilter;
		}
		/// <summary>
		/// Builds a message from any IConsultationRecordFilter by copying its six properties one by
		/// one. The filter must not be null; a null filter throws when its first property is read.
		/// </summary>
		public static AppointmentsFilterMessage ConvertToFilterMessage(IConsultationRecordFilter filter)
		{
			// The hospital id lists are assigned, not copied, so the message and the source filter
			// share the same list objects. IsCreateTime is copied as it stands: unlike Convert,
			// this path keeps a null flag as null.
			AppointmentsFilterMessage appointmentsFilter = new AppointmentsFilterMessage{
				StartDateTime=filter.StartDateTime,
				EndDateTime=filter.EndDateTime,
				Keyword=filter.Keyword,
				SuperiorHospitalIds=filter.SuperiorHospitalIds,
				LowerHospitalIds=filter.LowerHospitalIds,
				IsCreateTime=filter.IsCreateTime,
			};
			// Only the six filter properties are set; every other state of the new message is its
			// construction default.
			return appointmentsFilter;
		}
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
	/// <summary>
	/// AppointmentMessage The class.
	/// </summary>
	[MessageClass(RemoteDiagnosisTagsId.AppointmentMessage)]
	class AppointmentMessage: DictionaryMessage
	{
		/// <summary>
		/// 会诊Id
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.Id)]
		public string Id { get; set; }
		/// <summary>
		/// 会诊病人信息
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.ConsultationPatientInfoMessage)]
		public AppointmentPatientInfoMessage PatientInfo { get; set; }
		/// <summary>
		/// 基层医院Id
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.PrimaryHospitalId)]
		public string PrimaryHospitalId { get; set; }
		/// <summary>
		/// 中心医院Id
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.CentralHospitalId)]
		public string CentralHospitalId { get; set; }
		/// <summary>
		/// 基层医院名称
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.PrimaryHospitalName)]
		public string PrimaryHospitalName { get; set; }
		/// <summary>
		/// 中心医院名称
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.CentralHospitalName)]
		public string CentralHospitalName { get; set; }
		/// <summary>
		/// 申请时间
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.AppointmentTime)]
		public DateTime AppointmentTime { get; set; } 
		/// <summary>
		/// 可以转换为Message的创建时间
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.CreateTime)]
		public DateTime CreateTime { get; set; }
		/// <summary>
		/// 状态
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.State)]
		public ConsultationState State { get; set; }
		/// <summary>
		/// 提交会诊医生信息
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.DoctorInfo)]
		public DoctorMessage DoctorInfo { get; set; }
		/// <summary>
		/// 会诊专家
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.ExpertInfo)]
		public ExpertInfoMessage ExpertInfo{ get; set; } 
		/// <summary>
		/// 检查点
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.CheckPoint)]
		public string CheckPoint{ get; set; }
		/// <summary>
		/// 设备型号
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.DeviceModel)]
		public string DeviceModel{ get; set; }
		/// <summary>
		/// 排队编号
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.QueuingNumber)]
		public string QueuingNumber { get; set; } 
		/// <summary>
		/// 设备相关的信息，比如设备型号等。
		/// </summary>
		[MessageMember(AfterSalesTagId.TerminalInfo)]
		public TerminalMessage TerminalInfo { get; set; }

		/// <summary>
		/// 会诊编号
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.ConsultationNumber)]
		public string ConsultationNumber{ get; set; }
 
		/// <summary>
		/// The nested members above use the same tags their types use as class tags where those
		/// types are shown: PatientInfo under ConsultationPatientInfoMessage and DoctorInfo under
		/// DoctorInfo. TerminalInfo alone takes its key from AfterSalesTagId, which is why that
		/// namespace is imported.
		/// </summary>
		public new static AppointmentMessage Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<AppointmentMessage>(message);
		}
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
	/// <summary>
	/// Derives from ClientRequestMessage. It names the appointment by Id and sets a date and an
	/// expert id.
	/// </summary>
	[MessageClass(RemoteDiagnosisTagsId.ArrangeAppointmentRequest)]
	class ArrangeAppointmentRequest : ClientRequestMessage
	{
		/// <summary>
		/// Shares the RemoteDiagnosisTagsId.Id key with DeleteAppointmentRequest and
		/// AppointmentMessage.Id.
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.Id)]
		public string Id { get; set; }
		/// <summary>
		/// 预约时间
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.AppointDate)]
		public DateTime AppointDate { get; set; }
		/// <summary>
		/// Bound to the ExpertId key that CreateAppointmentRequest also uses.
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.ExpertId)]
		public string ExpertId { get; set; }
		/// <summary>
		/// AppointDate here is a plain DateTime, so unlike CreateAppointmentRequest.AppointDate it
		/// cannot be null.
		/// </summary>
		public new static ArrangeAppointmentRequest Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<ArrangeAppointmentRequest>(message);
		}
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
	/// <summary>
	/// Create appointment message.
	/// </summary>
	[MessageClass(RemoteDiagnosisTagsId.CreateAppointmentRequest)]
	public class CreateAppointmentRequest : ClientRequestMessage
	{
		/// <summary>
		/// 申请人名称
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.Name)]
		public string Name { get; set; }
		/// <summary>
		/// 会诊创建者
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.CreatorId)]
		public string CreatorId { get; set; }
		/// <summary>
		/// 病人性别
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.Gender)]
		public GenderType Gender { get; set; }
		/// <summary>
		/// 病人年龄
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.Age)]
		public string Age { get; set; }
		/// <summary>
		/// 通过诊断设备创建的预约的Id，会诊上传图像时使用该id
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.Id)]
		public string Id { get; set; }
		/// <summary>
		/// 申请人联系方式
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.ContactInfo)]
		public string ContactInfo { get; set; }
		/// <summary>
		/// 病史
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.History)]
		public string History { get; set; }
		/// <summary>
		/// 初步诊断
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.PrimaryDiagnosis)]
		public string PrimaryDiagnosis { get; set; }
		/// <summary>
		/// 中心医院Id
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.HospitalId)]
		public string HospitalId { get; set; }
		/// <summary>
		/// 可以选中专家Id为null。
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.ExpertId)]
		public string ExpertId { get; set; }
		/// <summary>
		/// 可以为空时为立即预约
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.AppointDate)]
		public DateTime? AppointDate { get; set; }
		/// <summary>
		/// 检查项目,类似Ct、Mri。
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.InspectionItems)]
		public string InspectionItems { get; set; }
		/// <summary>
		/// 设备型号
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.DeviceModel)]
		public string  DeviceModel { get; set; }
		/// <summary>
		/// 终端Id
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.TerminalId)]
		public string  TerminalId { get; set; }
		/// <summary>
		/// 出生日期
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.Birthday)]
		public DateTime Birthday { get; set; }
		/// <summary>
		/// Gender is read from the Gender tag and History from the History tag, while
		/// AppointmentPatientInfoMessage uses GenderType and PastHistory. The same data therefore
		/// travels under different keys in the two types. AppointDate is nullable but Birthday is
		/// not, so an unset Birthday cannot be told apart from DateTime.MinValue.
		/// </summary>
		public new static CreateAppointmentRequest Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<CreateAppointmentRequest>(message);
		}
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
	/// <summary>
	/// Delete appointment request.
	/// </summary>
	[MessageClass (RemoteDiagnosisTagsId.DeleteAppointmentRequest)]
	public class DeleteAppointmentRequest:ClientRequestMessage
	{
		/// <summary>
		/// 会诊Id
		/// </summary>
		[MessageMember (RemoteDiagnosisTagsId.Id)]
		public string Id{ get; set; } 
		
		/// <summary>
		/// Sends only the appointment Id; nothing else in the request picks which appointment is
		/// deleted.
		/// </summary>
		public new static DeleteAppointmentRequest Convert(Message message)
		{
			return DictionaryMessage.ConvertToMessage<DeleteAppointmentRequest>(message);
		}
	}
}
namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
	/// <summary>
	/// 医生信息
	/// </summary>
	[MessageClass(RemoteDiagnosisTagsId.DoctorInfo)]
	public class DoctorMessage:DictionaryMessage
	{
		/// <summary>
		/// id
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.Id)]
		public string Id { get; set; }
		/// <summary>
		/// 姓名
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.Name)]
		public string Name { get; set; }
		/// <summary>
		/// 姓名
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.LastName)]
		public string FullName { get; set; }
		/// <summary>
		/// 姓名
		/// </summary>
		[MessageMember(RemoteDiagnosisTagsId.FirstName)]
		string FirstName { get; set; }
		// Members the newer client reads.
		[MessageMember(RemoteDiagnosisTagsId.ElectronSignUrl)]
		public string ElectronSignUrl { get; set; }

		/// <summary>
		/// Convert the Message instance to DoctorMessage。
		/// </summary>
		/// <param name="message">Message instance。</param>
		/// <returns>DoctorMessage instance。</returns>
		public new static DoctorMessage Convert(Message message)
		{
			// FullName is bound to the LastName tag, not to a full-name key. FirstName has no
			// access modifier, so it is private, and code outside this class can neither read nor
			// set it.
			return DictionaryMessage.ConvertToMessage<DoctorMessage>(message);
		}	
	}
}
