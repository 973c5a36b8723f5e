/*
 * A push message carries either a multi-language id, 0, or literal text, 1.
 */
namespace Welvavex.Logic.NetWork
{
	public enum EPushMessageType
	{
		eMultiLangID = 0,
		eText = 1,
	}
}
