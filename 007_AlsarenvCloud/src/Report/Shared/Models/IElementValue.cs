/*
 * ValueType tags what an element value holds, from strings and numbers to images and lists.
 * IElementValue reports that kind and offers an untyped get and set, a string variant tied to
 * ValueChanged, and cloning.
 */
using System;
using System.Runtime.Serialization;
namespace Alsaren.vCloud.Report.Shared.Models
{
	[DataContract(Namespace = "")]
	public enum ValueType
	{
		[EnumMember()]
		String,
		[EnumMember()]
		Integer,
		[EnumMember()]
		Float,
		[EnumMember()]
		Datetime,
		[EnumMember()]
		FileImage,
		[EnumMember()]
		BufferImage,
		[EnumMember()]
		ImageList,
		[EnumMember()]
		StringList,
        [EnumMember()]
        CommentString,
        [EnumMember()]
        CommentStringList
	}

	public interface IElementValue
	{
		event EventHandler ValueChanged;
		ValueType ValueType { get; }

		object GetValue();
		void SetValue(object value);
		void SetValueWithValueChanged(string value);
		IElementValue Clone();
	}
}
