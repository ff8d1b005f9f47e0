/*
 * Border line styles for shapes and lines, from None through dash and dot patterns to Double.
 */
using System.Runtime.Serialization;
namespace Alsaren.vCloud.Report.Shared.Models
{
	[DataContract(Namespace = "")]
	public enum RTBorderStyle
	{
		[EnumMember()]
		None,
		[EnumMember()]
		Solid,
		[EnumMember()]
		Dash,
		[EnumMember()]
		Dot,
		[EnumMember()]
		DashDot,
		[EnumMember()]
		DashDotDot,
		[EnumMember()]
		Double
	}
}
