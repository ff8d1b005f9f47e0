/*
 * Defines the request and reply messages of the upgrade protocol. They cover fetching an upgrade
 * URL, the upgrade version and its description, raw upgrade file data by block or by resume
 * position, compressed files either whole or from a position, and a comparison of file versions.
 * Each class is bound to one tag by MessageClass and each property to a member tag by
 * MessageMember, so fields that reuse a tag across classes travel under the same key. Every
 * Convert hides the inherited static Convert with new and hands the incoming Message to
 * ConvertToMessage with its own type, giving callers a typed instance. Version-bearing messages
 * keep the tagged value as a string and expose a System.Version view that parses it on each read.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.IO;

namespace Alsaren.vCloud.Protocol.Messages.Upgrade
{
	/// <summary>
	/// 获取升级Url请求消息
	/// </summary>
	[MessageClass(CommonTagId.GetUpgradeUrlRequest)]
	internal class GetUpgradeUrlRequest : ClientRequestMessage
	{
		/// <summary>
		/// 将Message转换为GetUpgradeUrlRequest。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>GetUpgradeUrlRequest实例，转换失败则返回null。</returns>
		public new static GetUpgradeUrlRequest Convert(Message message)
		{
			// This request declares no members of its own, so it carries only its class tag and
			// whatever ClientRequestMessage adds.
			return ConvertToMessage<GetUpgradeUrlRequest>(message);
		}
	}

	/// <summary>
	/// 获取升级Url回复消息
	/// </summary>
	[MessageClass(CommonTagId.GetUpgradeUrlResult)]
	internal class GetUpgradeUrlResult : DictionaryMessage
	{
		/// <summary>
		/// 升级Url
		/// </summary>
		[MessageMember(CommonTagId.UpgradeUrl)]
		public string UpgradeUrl
		{
			// Tagged with CommonTagId.UpgradeUrl, whereas GetUpgradeVersionResult.UpgradeUrl uses
			// UpgradeTagId.UpgradeUrl, so the two replies carry their URL under tags from
			// different enums.
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为GetUpgradeUrlResult。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>GetUpgradeUrlResult实例，转换失败则返回null。</returns>
		public new static GetUpgradeUrlResult Convert(Message message)
		{
			return ConvertToMessage<GetUpgradeUrlResult>(message);
		}
	}

	/// <summary>
	/// 断点续传升级文件请求消息
	/// </summary>
	[MessageClass(UpgradeTagId.BreakpointDownloadUpgradeFileData)]
	internal class BreakpointDownloadUpgradeFileDataRequest : DictionaryMessage
	{
		/// <summary>
		/// 升级平台（区分升级组件，重要）
		/// </summary>
		[MessageMember(UpgradeTagId.UpgradePlatform)]
		public UpgradePlatform Platform
		{
			// The same UpgradePlatform tag appears on four requests here: this one,
			// GetUpgradeFileDataRequest, GetUpgradeVersionRequest and
			// GetVersionDescriptionRequest. A platform value is therefore keyed identically in
			// each.
			get;
			set;
		}

		/// <summary>
		/// 升级类别（不管大小类，都会提取升级包放在一个目录内，重要）
		/// </summary>
		[MessageMember(UpgradeTagId.UpgradeType)]
		public UpgradeType Type
		{
			// Paired with Platform in those same four requests; the two fields travel together
			// under the shared UpgradePlatform and UpgradeType tags.
			get;
			set;
		}

		/// <summary>
		/// 文件位置
		/// </summary>
		[MessageMember(UpgradeTagId.FilePosition)]
		public int FilePosition
		{
			// An int, so the resume offset tops out at 2,147,483,647 bytes (just under 2 GiB); the
			// compressed-file request uses a long position instead.
			get;
			set;
		}


		/// <summary>
		/// 将Message转换为BreakpointDownloadUpgradeFileDataRequest。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>BreakpointDownloadUpgradeFileDataRequest实例，转换失败则返回null。</returns>
		public new static BreakpointDownloadUpgradeFileDataRequest Convert(Message message)
		{
			return ConvertToMessage<BreakpointDownloadUpgradeFileDataRequest>(message);
		}
	}

	/// <summary>
	/// 断点续传升级文件回复消息
	/// </summary>
	[MessageClass(UpgradeTagId.BreakpointDownloadUpgradeFileDataResult)]
	internal class BreakpointDownloadUpgradeFileDataResult : DictionaryMessage
	{
		/// <summary>
		/// 文件数据
		/// </summary>
		[MessageMember(UpgradeTagId.FileData)]
		public IBuffer FileData
		{
			// Holds the returned bytes as an IBuffer; the same UpgradeTagId.FileData tag is used
			// by GetUpgradeFileDataResult.FileData.
			get;
			set;
		}

		/// <summary>
		/// 文件大小
		/// </summary>
		[MessageMember(UpgradeTagId.FileSize)]
		public int FileSize
		{
			// Sent under its own tag apart from the data buffer and typed int, so it shares the
			// 2,147,483,647 ceiling of the request's FilePosition.
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为BreakpointDownloadUpgradeFileDataResult。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>BreakpointDownloadUpgradeFileDataResult实例，转换失败则返回null。</returns>
		public new static BreakpointDownloadUpgradeFileDataResult Convert(Message message)
		{
			return ConvertToMessage<BreakpointDownloadUpgradeFileDataResult>(message);
		}
	}

	/// <summary>
	/// 获取断点压缩文件请求消息
	/// </summary>
	[MessageClass(UpgradeTagId.GetBreakpointCompressedFile)]
	internal class GetBreakpointCompressedFileRequest : DictionaryMessage
	{
		/// <summary>
		/// 压缩文件相对路径
		/// </summary>
		[MessageMember(UpgradeTagId.CompressedFilePath)]
		public string CompressedFilePath
		{
			// Both compressed-file requests name the file under the same CompressedFilePath tag.
			// This breakpoint form adds a starting position, while GetCompressedFileRequest
			// carries the path alone.
			get;
			set;
		}

		/// <summary>
		/// 文件位置
		/// </summary>
		[MessageMember(UpgradeTagId.CompressedFilePosition)]
		public long CompressedFilePosition
		{
			// A long, so resume points past the int limit still fit: an offset of 3,000,000,000 is
			// valid here but would overflow the int FilePosition above.
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为GetBreakpointCompressedFileRequest。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>GetBreakpointCompressedFileRequest实例，转换失败则返回null。</returns>
		public new static GetBreakpointCompressedFileRequest Convert(Message message)
		{
			return ConvertToMessage<GetBreakpointCompressedFileRequest>(message);
		}
	}

	/// <summary>
	/// 获取压缩文件请求消息
	/// </summary>
	[MessageClass(UpgradeTagId.GetCompressedFile)]
	internal class GetCompressedFileRequest : DictionaryMessage
	{
		/// <summary>
		/// 压缩文件相对路径
		/// </summary>
		[MessageMember(UpgradeTagId.CompressedFilePath)]
		public string CompressedFilePath
		{
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为GetCompressedFileRequest。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>GetCompressedFileRequest实例，转换失败则返回null。</returns>
		public new static GetCompressedFileRequest Convert(Message message)
		{
			return ConvertToMessage<GetCompressedFileRequest>(message);
		}
	}

	/// <summary>
	/// 比较文件版本请求消息
	/// </summary>
	[MessageClass(UpgradeTagId.CompareFileVersions)]
	internal class CompareFileVersionsRequest : DictionaryMessage
	{
		/// <summary>
		/// 版本文件数据
		/// </summary>
		[MessageMember(UpgradeTagId.CompareRequestData)]
		public string CompareRequestData
		{
			// The version data is carried as one string; this class only transports it and does no
			// parsing of its contents.
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为CompareFileVersionsRequest。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>CompareFileVersionsRequest实例，转换失败则返回null。</returns>
		public new static CompareFileVersionsRequest Convert(Message message)
		{
			return ConvertToMessage<CompareFileVersionsRequest>(message);
		}
	}

	/// <summary>
	/// 获取断点压缩文件回复消息
	/// </summary>
	[MessageClass(UpgradeTagId.GetBreakpointCompressedFileResult)]
	internal class GetBreakpointCompressedFileResult : DictionaryMessage
	{
		/// <summary>
		/// 压缩文件数据
		/// </summary>
		[MessageMember(UpgradeTagId.CompressedFileData)]
		public IBuffer CompressedFileData
		{
			// Same CompressedFileData tag as GetCompressedFileResult, so both replies put the
			// bytes under one key; this reply adds a size and an end flag around them.
			get;
			set;
		}

		/// <summary>
		/// 压缩文件大小
		/// </summary>
		[MessageMember(UpgradeTagId.CompressedFileSize)]
		public long CompressedFileSize
		{
			// A long, matching the long CompressedFilePosition of
			// GetBreakpointCompressedFileRequest.
			get;
			set;
		}

		/// <summary>
		/// 压缩文件IsEnd
		/// </summary>
		[MessageMember(UpgradeTagId.CompressedFileIsEnd)]
		public bool CompressedFileIsEnd
		{
			// Only this breakpoint reply carries an end flag; GetCompressedFileResult has the data
			// alone.
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为GetBreakpointCompressedFileResult。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>GetBreakpointCompressedFileResult实例，转换失败则返回null。</returns>
		public new static GetBreakpointCompressedFileResult Convert(Message message)
		{
			return ConvertToMessage<GetBreakpointCompressedFileResult>(message);
		}
	}

	/// <summary>
	/// 获取压缩文件回复消息
	/// </summary>
	[MessageClass(UpgradeTagId.GetCompressedFileResult)]
	internal class GetCompressedFileResult : DictionaryMessage
	{
		/// <summary>
		/// 压缩文件数据
		/// </summary>
		[MessageMember(UpgradeTagId.CompressedFileData)]
		public IBuffer CompressedFileData
		{
			// The whole-file reply carries no size, position or end flag, only the data under the
			// shared CompressedFileData tag.
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为GetCompressedFileResult。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>GetCompressedFileResult实例，转换失败则返回null。</returns>
		public new static GetCompressedFileResult Convert(Message message)
		{
			return ConvertToMessage<GetCompressedFileResult>(message);
		}
	}

	/// <summary>
	/// 获取升级文件数据请求消息
	/// </summary>
	[MessageClass(UpgradeTagId.GetUpgradeFileData)]
	internal class GetUpgradeFileDataRequest : DictionaryMessage
	{
		/// <summary>
		/// 升级平台（区分升级组件，重要）
		/// </summary>
		[MessageMember(UpgradeTagId.UpgradePlatform)]
		public UpgradePlatform Platform
		{
			get;
			set;
		}

		/// <summary>
		/// 升级类别（不管大小类，都会提取升级包放在一个目录内，重要）
		/// </summary>
		[MessageMember(UpgradeTagId.UpgradeType)] 
		public UpgradeType Type
		{
			get;
			set;
		}

		/// <summary>
		/// 块大小（目前按每块进行MD5校验）
		/// </summary>
		[MessageMember(UpgradeTagId.BlockSize)]
		public int BlockSize
		{
			// An int block size next to a long StartPos: one block is limited to 2,147,483,647
			// bytes, while the start offset can exceed that.
			get;
			set;
		}

		/// <summary>
		/// 起始位置
		/// </summary>
		[MessageMember(UpgradeTagId.StartPos)]
		public long StartPos
		{
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为GetUpgradeFileDataRequest。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>GetUpgradeFileDataRequest实例，转换失败则返回null。</returns>
		public new static GetUpgradeFileDataRequest Convert(Message message)
		{
			return ConvertToMessage<GetUpgradeFileDataRequest>(message);
		}
	}

	/// <summary>
	/// 比较文件版本回复消息
	/// </summary>
	[MessageClass(UpgradeTagId.CompareFileVersionsResult)]
	internal class CompareFileVersionsResult : DictionaryMessage
	{
		/// <summary>
		/// 版本结果数据
		/// </summary>
		[MessageMember(UpgradeTagId.CompareResultData)]
		public string CompareResultData
		{
			// Counterpart of CompareRequestData: the comparison result also comes back as a single
			// string.
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为CompareFileVersionsResult。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>CompareFileVersionsResult实例，转换失败则返回null。</returns>
		public new static CompareFileVersionsResult Convert(Message message)
		{
			return ConvertToMessage<CompareFileVersionsResult>(message);
		}
	}

	/// <summary>
	/// 获取升级文件数据回复消息
	/// </summary>
	[MessageClass(UpgradeTagId.GetUpgradeFileDataResult)]
	internal class GetUpgradeFileDataResult : DictionaryMessage
	{
		/// <summary>
		/// 文件数据
		/// </summary>
		[MessageMember(UpgradeTagId.FileData)]
		public IBuffer FileData
		{
			// Shares the UpgradeTagId.FileData tag with BreakpointDownloadUpgradeFileDataResult,
			// but this reply carries no FileSize field.
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为GetUpgradeFileDataResult。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>GetUpgradeFileDataResult实例，转换失败则返回null。</returns>
		public new static GetUpgradeFileDataResult Convert(Message message)
		{
			return ConvertToMessage<GetUpgradeFileDataResult>(message);
		}
	}

	/// <summary>
	/// 获取升级版本请求消息
	/// </summary>
	[MessageClass(UpgradeTagId.GetUpgradeVersion)]
	internal class GetUpgradeVersionRequest : ClientRequestMessage
	{
		/// <summary>
		/// 升级平台（区分升级组件，重要）
		/// </summary>
		[MessageMember(UpgradeTagId.UpgradePlatform)]
		public UpgradePlatform Platform
		{
			// This request, GetVersionDescriptionRequest and GetUpgradeUrlRequest derive from
			// ClientRequestMessage; the other requests in this set are plain DictionaryMessage
			// types.
			get;
			set;
		}

		/// <summary>
		/// 升级类别（不管大小类，都会提取升级包放在一个目录内，重要）
		/// </summary>
		[MessageMember(UpgradeTagId.UpgradeType)]
		public UpgradeType Type
		{
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为GetUpgradeVersionRequest。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>GetUpgradeVersionRequest实例，转换失败则返回null。</returns>
		public new static GetUpgradeVersionRequest Convert(Message message)
		{
			return ConvertToMessage<GetUpgradeVersionRequest>(message);
		}
	}

	/// <summary>
	/// 获取升级版本回复消息
	/// </summary>
	[MessageClass(UpgradeTagId.GetUpgradeVersionResult)]
	internal class GetUpgradeVersionResult : DictionaryMessage
	{
		/// <summary>
		/// 版本更新下载包的URL，可以在此地址直接下载更新包
		/// </summary>
		[MessageMember(UpgradeTagId.UpgradeUrl)]
		public string UpgradeUrl
		{
			get;
			set;
		}

		/// <summary>
		/// 升级版本
		/// </summary>
		[MessageMember(UpgradeTagId.Version)]
		public string VersionStr
		{
			// The string is the tagged form of the version; the Version property below has no
			// MessageMember attribute and only converts to and from it.
			get;
			set;
		}

		public Version Version
		{
			get { return Version.Parse(VersionStr); }
			// Writing new Version(2, 1) stores "2.1", since ToString prints only the components
			// that were set. Writing null clears VersionStr, after which reading Version throws.
			set { VersionStr = value != null ? value.ToString() : null; }
		}

		/// <summary>
		/// 更新包的MD5值
		/// </summary>
		[MessageMember(UpgradeTagId.FileMD5)]
		public IBuffer FileMD5
		{
			// The MD5 value is kept as an IBuffer rather than as text, so it is handled as bytes.
			get;
			set;
		}

		/// <summary>
		/// 服务器时间。
		/// </summary>
		[MessageMember(UpgradeTagId.ServerTime)]
		public DateTime ServerTime
		{
			get; set;
		}

		/// <summary>
		/// 将Message转换为GetUpgradeVersionResult。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>GetUpgradeVersionResult实例，转换失败则返回null。</returns>
		public new static GetUpgradeVersionResult Convert(Message message)
		{
			return ConvertToMessage<GetUpgradeVersionResult>(message);
		}
	}

	/// <summary>
	/// 获取版本描述请求消息
	/// </summary>
	[MessageClass(UpgradeTagId.GetVersionDescription)]
	internal class GetVersionDescriptionRequest : ClientRequestMessage
	{
		/// <summary>
		/// 升级平台（区分升级组件，重要）
		/// </summary>
		[MessageMember(UpgradeTagId.UpgradePlatform)] 
		public UpgradePlatform Platform
		{
			// Same Platform and Type tags as GetUpgradeVersionRequest, plus a version string, so
			// one request names both the component and the version whose description is wanted.
			get;
			set;
		}

		/// <summary>
		/// 升级类别（不管大小类，都会提取升级包放在一个目录内，重要）
		/// </summary>
		[MessageMember(UpgradeTagId.UpgradeType)]
		public UpgradeType Type
		{
			get;
			set;
		}

		/// <summary>
		/// 升级版本
		/// </summary>
		[MessageMember(UpgradeTagId.Version)]
		public string VersionStr
		{
			get;
			set;
		}

		public Version Version
		{
			// Same parse rules as GetUpgradeVersionResult.Version: a null or malformed VersionStr
			// makes this getter throw.
			get { return Version.Parse(VersionStr); }
			// Round-trips through VersionStr, so setting a Version and then reading it returns an
			// equal but distinct Version object.
			set { VersionStr = value != null ? value.ToString() : null; }
		}

		/// <summary>
		/// 将Message转换为GetVersionDescriptionRequest。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>GetVersionDescriptionRequest实例，转换失败则返回null。</returns>
		public new static GetVersionDescriptionRequest Convert(Message message)
		{
			return ConvertToMessage<GetVersionDescriptionRequest>(message);
		}
	}

	/// <summary>
	/// 获取版本描述回复消息
	/// </summary>
	[MessageClass(UpgradeTagId.GetVersionDescriptionResult)]
	internal class GetVersionDescriptionResult : DictionaryMessage
	{
		/// <summary>
		/// 版本更新描述（更新公告）
		/// </summary>
		[MessageMember(UpgradeTagId.VersionDescription)]
		public string Description
		{
			// The reply carries only this string; it does not repeat the platform, type or version
			// that the request named.
			get;
			set;
		}

		/// <summary>
		/// 将Message转换为GetVersionDescriptionResult。
		/// </summary>
		/// <param name="message">消息实例。</param>
		/// <returns>GetVersionDescriptionResult实例，转换失败则返回null。</returns>
		public new static GetVersionDescriptionResult Convert(Message message)
		{
			return ConvertToMessage<GetVersionDescriptionResult>(message);
		}
	}
}
