/*
 * Reply holding a single URL string, exposed as ServerUrl but carried under the StorageServerUrl
 * tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 获取文件服务器地址之后的响应
	/// </summary>
	[MessageClass(TrainingTagId.GetCourseStorageServerResult)]
	class GetCourseStorageServerResult : DictionaryMessage
	{
		/// <summary>
		/// 服务器地址
		/// </summary>
		[MessageMember(TrainingTagId.StorageServerUrl)]
		public string ServerUrl { get; set; }
		/// <summary>
		/// Builds the typed reply from a raw Message through ConvertToMessage.
		/// </summary>
		public static GetCourseStorageServerResult Convert(Message message)
		{
			return ConvertToMessage<GetCourseStorageServerResult>(message);
		}
	}
}
