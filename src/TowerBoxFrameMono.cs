/*
 * Shows a reward count and picks the icon by finding id in resIds and taking iconSps at the same
 * index; with the defaults, id 9002 at index 1 gives "gem".
 */
using UnityEngine ;
using Welvavex.Logic.UData ;
using Welvavex.Base.Util ;

public class TowerBoxFrameMono : MonoBehaviour
{
	//配置表中的玩家拥有资源id与显示图片的映射
	public int[] resIds = new int[]{9001 , 9002 , 9007};
	public string[] iconSps = new string[]{"gold" ,"gem" , "arena_money"};
	
	//需要更新的内容
	public UISprite iconSpr ;
	
	//奖励个数
	public UILabel resCount;
	
	public void SetResId(int id , int aResCount)
	{
		if(null != resCount)
		{
			resCount.text = aResCount.ToString();
		}
		if(null == iconSpr )
		{
			return ;
		}
		
		int mapIdx = -1 ;
		for(int i=0,imax = resIds.Length ; i<imax; i++)
		{
			if(id == resIds[i] )
			{
				mapIdx = i;
				break;
			}
		}
		
		// The count text is set before this check, so an unknown id still updates the number.
		if(-1 == mapIdx || mapIdx >= iconSps.Length)
		{
			Logger.Assert(false , "id wrong!" + id.ToString());
			return ;
		}
		
		iconSpr.spriteName = iconSps[mapIdx];
		
	}
	
	
}
