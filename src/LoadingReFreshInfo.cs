/*
 * Fills a loading screen with a random tip and a random hero portrait. The tip is a text id
 * between minIdx and maxIdx, inclusive, read from the language manager. The portrait comes from
 * card rows with card_type 1 and a nonzero hero_id: one row is picked at random, its role is
 * resolved, and that role's large head icon path is used. An empty query keeps the fallback path
 * in safeIcon.
 */
using UnityEngine ;
using System.Collections.Generic ;
using Welvavex.Base.MLan ;
using Welvavex.Base.Util ;
using Welvavex.Logic.UI.Frame ;
using Welvavex.Logic.UData ;
using static Welvavex.Logic.UData.Formula;
using Welvavex.Base.Db ;
public class LoadingReFreshInfo : MonoBehaviour {
	
	public UILabel tipsContent ;//加载时候的文案
	public UITextureWrap textureWrap;//美术规定到配置文件里去。

	//随机播放的TextID
	public int minIdx = 110001;
	public int maxIdx = 110040;	
	
	//安全的图片
	private string safeIcon = "UI/Textures/Potrait/Icon_C5_L.png";
	
	
	public void RandomFresh()
	{
		FreshTipsContent();
		
		FreshHeadTexture();
	}
	
	
	//更新贴士
	private void FreshTipsContent()
	{
		if(null == tipsContent)	return ;
		
		//随机挑选一条提示文案
		int reIdx = Random.Range(minIdx , maxIdx + 1);
		
		// The int overload of Random.Range excludes its upper bound, hence maxIdx + 1; with the
		// defaults any id from 110001 to 110040 can appear.
		tipsContent.text = MLangMgr.Inst().GetText(reIdx);	
	}
	
	
	//更新英雄头像
	private void FreshHeadTexture()
	{
		if(null == textureWrap)
		{
			return;
		}
		//随机选取一个英雄
		List<Welvavex.Base.Db.all_cards_info.all_cards_info_data> _listAllHeroInfo =  all_cards_info.GetDataByQuery(new string[]{all_cards_info.card_type,all_cards_info.hero_id},new string[]{"=","<>"},new string[]{"1" /** 英雄*/,"0"});
	
		string reIcon = safeIcon ;
		Logger.Assert(null != _listAllHeroInfo && 0 < _listAllHeroInfo.Count, "LoadingReFreshInfo FreshHeadTexture query allCard Info Null!! ") ;
		if(null != _listAllHeroInfo && 0 < _listAllHeroInfo.Count  )
		{
			
			// The upper bound is again excluded, so every index from 0 to Count - 1 can be picked.
			int _randIdx = Random.Range(0,_listAllHeroInfo.Count);
			
			all_cards_info.all_cards_info_data heroData = _listAllHeroInfo[_randIdx];	
			
			Welvavex.Base.Db.role_info.role_info_data roleData = Formula_cs.GetRoleInfo(heroData.hero_id);

			//原图会突破边框
            reIcon = UtilForFrame.GetRoleHeadIconByBasicAvatar(roleData.icon_name, UtilForFrame.EHeadIconSize.eLarge);
		}
		
		textureWrap.textureFileName = reIcon;
		
	}
	
	
}
