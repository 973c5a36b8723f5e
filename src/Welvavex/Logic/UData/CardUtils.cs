/*
 * Static helpers that turn suit ids, stage levels, colour channels and unit stats into values the
 * game uses.
 */
using UnityEngine;

namespace Welvavex.Logic.UData
{
    public class CardUtils
    {
		
    /// <summary>
    /// Ids 1 to 4 map to Diamond, Club, Heart and Spade. Any other id keeps the starting value,
    /// "Spade".
    /// </summary>
    public static string ConvertSuits4id(int suitsId)
    {
        string suitStr = "Spade";
	        switch (suitsId) {
	        case 4:
	            suitStr = "Spade";
	            break;
	        case 3:
	            suitStr = "Heart";
	            break;
	        case 2:
	            suitStr = "Club";
	            break;
	        case 1:
	            suitStr = "Diamond";
	            break;
	        }
	        return suitStr;
    }
	
	/// <summary>
	/// Ids 1 to 4 map to the gray suit names; any other id returns an empty string.
	/// </summary>
	public static string ConvertSuitsBackground4id(int suitsId)
	{
		string suitStr = string.Empty;
		if(1 == suitsId) {
			suitStr = "dimond_gray";
		} else if (2 == suitsId) {
			suitStr = "club_gray";
		} else if (3 == suitsId) {
			suitStr = "heart_gray";
		} else if (4 == suitsId) {
			suitStr = "spade_gray";
		}
		return suitStr;
	}
		
	/// <summary>
	/// Takes the remainder modulo 6: 14 gives 2 and 12 gives 0. A negative level keeps its sign, so
	/// -1 gives -1.
	/// </summary>
	public static int ConvertStageLevel4fullLevel(int srcLevel)
	{
		int baseValue = 6;
		return srcLevel % baseValue;
	}
	
	/// <summary>
	/// <para>将后台给的颜色值(范围:0-255)转成用来设置Color的颜色值(范围:0-1)</para>
	/// </summary>
	/// <returns>
	/// The color value.
	/// </returns>
	/// <param name='r'>
	/// R.
	/// </param>
	/// <param name='g'>
	/// G.
	/// </param>
	/// <param name='b'>
	/// B.
	/// </param>
	public static Color32 ConvertColorValue(int r,int g,int b,int a)
	{
		// Convert.ToByte throws OverflowException for any channel outside 0 to 255 instead of
		// clamping it; the channels stay as bytes.
		Color32 colorValue = new Color32();
		colorValue.r = System.Convert.ToByte(r);
		colorValue.g = System.Convert.ToByte(g);
		colorValue.b = System.Convert.ToByte(b);
		colorValue.a = System.Convert.ToByte(a);
		return colorValue;
	}
	
	
	/// <summary>
	/// A plain sum: 100, 20 and 5 give 125. C# does unchecked arithmetic by default, so a sum too
	/// large for an int wraps around.
	/// </summary>
	public static int ComplexATK(int health, int attack ,int defense)
	{
		return health + attack + defense;
	}
    }
	
	
}
