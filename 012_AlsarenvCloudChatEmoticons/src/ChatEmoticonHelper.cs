/*
 * Holds a fixed list of ten emoticons, each built from a code and an embedded image file name. The
 * list is filled when the class is first used, so every image is loaded at that point.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Chat.Emoticons
{
	public class ChatEmoticonHelper
	{
		public static readonly List<EmoticonInfo> AllEmoticons = new List<EmoticonInfo>
		{
			new EmoticonInfo("ZiYa", "ZiYa.png"),
			new EmoticonInfo("WuLian", "WuLian.png"),
			new EmoticonInfo("SongHua", "SongHua.png"),
			new EmoticonInfo("GuZhang", "GuZhang.png"),
			new EmoticonInfo("Ok", "Ok.png"),
			new EmoticonInfo("DianZan", "DianZan.png"),
			new EmoticonInfo("DaXiao", "DaXiao.png"),
			new EmoticonInfo("BaoQuan", "BaoQuan.png"),
			new EmoticonInfo("AiXin", "AiXin.png"),
			new EmoticonInfo("666", "666.png"),
		};
	}
}
