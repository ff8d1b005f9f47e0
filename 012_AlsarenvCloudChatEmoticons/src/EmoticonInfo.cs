/*
 * Describes one emoticon and loads its image bytes from an embedded resource at construction.
 * Static methods map codes to bracketed chat messages and back, searching
 * ChatEmoticonHelper.AllEmoticons.
 */
using System;
using System.Linq;

namespace Alsaren.vCloud.Chat.Emoticons
{
	public class EmoticonInfo
	{
		public string Code { get; }
		public string Tip { get; }
		public byte[] ImageBytes { get; }

		public EmoticonInfo(string code, string fileName, string tip = null)
		{
			this.Code = code;
			this.Tip = tip;

			var type = this.GetType();
			// The assembly name loses ".Core", so an assembly "A.Core" with "Ok.png" gives
			// "A.Emoticons.Ok.png".
			var resourceName = type.Assembly.GetName().Name.Replace(".Core", "") + ".Emoticons." + fileName;

			using (var stream = type.Assembly.GetManifestResourceStream(resourceName))
			{
				ImageBytes = new byte[stream.Length];
				stream.Read(ImageBytes, 0, ImageBytes.Length);
			}
		}

		public string ToMessage()
		{
			return "[" + Code + "]";
		}

		public static bool TryCodeToMessage(string code, out string message)
		{
			// Succeeds only for a listed code.
			var res = ChatEmoticonHelper.AllEmoticons.FirstOrDefault(x => x.Code == code);
			if (res != null)
			{
				message = "[" + code + "]";
				return true;
			}
			message = string.Empty;
			return false;
		}

		public static bool TryParse(string chatMessage, out EmoticonInfo emoticonInfo)
		{
			// Length above 2 rejects "[]"; "[Ok]" yields code "Ok".
			if (chatMessage.StartsWith("[") && chatMessage.EndsWith("]") && chatMessage.Length > 2)
			{
				var code = chatMessage.Substring(1, chatMessage.Length - 2);
				var emoticon = ChatEmoticonHelper.AllEmoticons.FirstOrDefault(x => x.Code == code);
				if (emoticon != null)
				{
					emoticonInfo = emoticon;
					return true;
				}
			}
			emoticonInfo = null;
			return false;
		}
	}
}
