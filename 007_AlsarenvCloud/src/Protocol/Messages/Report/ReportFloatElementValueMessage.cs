/*
 * Report element value holding one float.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	[MessageClass(ReportTagId.ReportFloatElementValueMessage)]
	internal class ReportFloatElementValueMessage : ReportBaseElementValueMessage
	{
		/// <summary>
		/// Float is a value type, so an unset Value reads as 0, and this property cannot tell that
		/// apart from an explicit zero.
		/// </summary>
		[MessageMember(ReportTagId.ReportFloatElementValue)]
		public float Value { get; set; }
		#region Convert
		public new static ReportFloatElementValueMessage Convert(Message message)
		{
			return ConvertToMessage<ReportFloatElementValueMessage>(message);
		}
		#endregion
	}
}
