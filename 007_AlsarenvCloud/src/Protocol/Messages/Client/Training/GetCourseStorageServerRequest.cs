/*
 * Client request with no fields of its own; its class tag alone identifies it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
	/// <summary>
	/// 获取文件服务器地址的请求
	/// </summary>
	[MessageClass(TrainingTagId.GetCourseStorageServerRequest)]
	class GetCourseStorageServerRequest : ClientRequestMessage
	{
		/// <summary>
		/// Delegates to ConvertToMessage.
		/// </summary>
		public static GetCourseStorageServerRequest Convert(Message message)
		{
			return ConvertToMessage<GetCourseStorageServerRequest>(message);
		}
	}
}
