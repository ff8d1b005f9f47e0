/*
 * Builds result messages on ResultMessage. ErrorResult carries a fail code plus an optional
 * description stored under a Description tag, and OKResult uses code 0. ErrorResult.From rebuilds
 * an ErrorResult from a received result only when that tag is present.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Common
{
	/// <summary>
	/// 失败消息
	/// </summary>
	public class ErrorResult : ResultMessage
	{
		/// <summary>
		/// 错误描述
		/// </summary>
		public string Description
		{
			// Get-only, so it is assigned once in a constructor and cannot change afterwards.
			get;
		}

		/// <summary>
		/// 构造器
		/// </summary>
		/// <param name="failCode"></param>
		/// <param name="description"></param>
		public ErrorResult(int failCode, string description = "") : base(failCode)
		{
			Description = description;
			
			// DescriptionTag is null when GetDescriptionTag found the tag already registered, and
			// then the description is kept only in the property.
			if (DescriptionTag != null)
			{
				AddMessage(DescriptionTag, new StringElement(description));
			}
		}

		private ErrorResult(Message message)
			: base(message)
		{
			if (DescriptionTag != null)
			{
				Description = this.GetElement<StringElement>(DescriptionTag).Value;
			}
		}

		/// <summary>
		/// 转换
		/// </summary>
		/// <param name="rm"></param>
		/// <returns></returns>
		public static ErrorResult From(ResultMessage rm)
		{
			if (DescriptionTag != null)
			{
				if (rm.HasTag(DescriptionTag))
				{
					// The HasTag check guarantees that the private constructor finds the element
					// it reads.
					return new ErrorResult(rm);
				}
			}
			return null;
		}

		private static MessageTag DescriptionTag = GetDescriptionTag();

		private static MessageTag GetDescriptionTag()
		{
			var r = MessageTag.GetRegisteredTag((int)CommonTagId.Description);
			if (r == null)
			{
				// Registered during type initialization, as a string-typed tag named after
				// CommonTagId.Description.
				var tag = new MessageTag((int)CommonTagId.Description, CommonTagId.Description.ToString(), TransferType.String);
				MessageTag.RegisterTag(tag);
				return tag;
			}
			return null;
		}
	}

	/// <summary>
	/// 成功结果
	/// </summary>
	public class OKResult : ResultMessage
	{
		/// <summary>
		/// 结果码
		/// </summary>
		public const int Code = 0;

		/// <summary>
		/// 构造器
		/// </summary>
		public OKResult()
			: base(Code)
		{
		}
	}
}
