/*
 * Abstract root of the typed report element values; its protected constructor lets only subclasses
 * create instances.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	[MessageClass(ReportTagId.ReportBaseElementValueMessage)]
	/// <summary>
	/// 报告要素值消息
	/// </summary>
	public abstract class ReportBaseElementValueMessage : DictionaryMessage
	{
		#region Constructors
		protected ReportBaseElementValueMessage()
		{ }
		#endregion
	}
}
