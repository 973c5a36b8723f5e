/*
 * Shows the tip panel for a single daily gift, built from the DailyTip prefab that is loaded
 * asynchronously and set as root when instantiated. MakeGift draws the gift item, fills its tip,
 * name and description labels, and then calls ShowGiftNum. For card items, ShowGiftNum shows the
 * player's current fragment count against the number needed. This frame listens for
 * eCloseGiftFrame rather than eCloseGetGift, and closing calls ReleaseAllModal on the frame
 * manager instead of deactivating this frame by id.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Welvavex.Base.Res;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame
{
	public class GiftFrame : GUIFrameDefaultImpl
	{
		public GiftFrame(int id) : base(id)
		{
			
		}
		
		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[GUIFrameEventID.eCloseGiftFrame] += OnClose;
		}
		
		public override void OnDeactive()
		{
			base.OnDeactive();
			GUIEventMgr.funcs[GUIFrameEventID.eCloseGiftFrame] -= OnClose;
		}
		
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/DailyTip.prefab",this,"OnLoadFinished");
		}
		
		private void OnLoadFinished(string name,AssetRef asset)
		{
			asset.AddRef();
			GameObject panelGo = GameObject.Instantiate(asset.Asset,Vector3.zero,Quaternion.identity) as GameObject;
			SetRoot(panelGo);
		}
		
		public void MakeGift(DailyGift dg)
		{
			int giftId = dg.data.item;
			int giftNum = dg.data.num;
			EIDType giftType = Formula_cs.GetIdType(giftId);
			// The item is drawn under the top-level DailyGift node, not under main, and its own
			// count display is then turned off.
			GameObject copyOfGift = UICommonUtil.DrawGiftByType(giftType, giftId, giftNum, GetRoot().transform.Find("DailyGift").gameObject);
			UICommonUtil.DisenableSquareCardNum(copyOfGift);
			// The tip text is the localized string with id des, given the gift's count as its only
			// argument.
			GetRoot().transform.Find("main/tips").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(dg.data.des, new string[]{dg.data.count.ToString()});
			GetRoot().transform.Find("main/name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(giftType, giftId);
			GetRoot().transform.Find("main/des").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftDes(giftType, giftId);
			ShowGiftNum(giftType, giftId);
		}

		/**显示卡牌的当前碎片数和激活所需碎片数*/
		private void ShowGiftNum(EIDType id_type, int id)
		{
			// The label starts hidden and is shown again only for card items whose card_type is 1
			// or 2.
			GetRoot().transform.Find("main/num").gameObject.GetComponent<UILabel>().enabled = false;
			if(id_type == EIDType.eIDTypeCard)
			{
				all_cards_info.all_cards_info_data card_data = Formula_cs.GetAllCardsInfoById(id);
				int type_tmp = card_data.card_type;
				if(type_tmp == 1 || type_tmp == 2)
				{
					GetRoot().transform.Find("main/num").gameObject.GetComponent<UILabel>().enabled = true;
				}
				//card_id
				int card_type = 0;
				// card_type 1 takes card_id and card_type 2 takes whole_card_id. Any other type
				// leaves the id at 0, and the text is still computed even though the label stays
				// hidden.
				if(type_tmp == 1)
				{
					card_type = card_data.card_id;
				}
				if(type_tmp == 2)
				{
					card_type = card_data.whole_card_id;
				}
				//遍历role_datas
				RoleData find_role = null;
				bool founded = false;
				// Linear scan of the player's roles that stops at the first role whose card_id
				// matches the chosen id.
				foreach(RoleData role in LocalUserData.GetInstance().roleDatas)
				{
					if(role.cardListData.card_id == card_type)
					{
						find_role = role;
						founded = true;
						break;
					}
				}
				int soul_num = 0;
				int need_num = 0;
				if(founded)
				{
					soul_num = find_role.cardListData.soul_num;
					// An owned entry with has_card 0 needs the base amount for quality 1, grade 0.
					// Otherwise quality and grade are passed by ref to Evolve, and the need is
					// looked up for the values it writes back.
					if(find_role.cardListData.has_card == 0)
					{
						need_num = Formula_cs.RuneEvolveNeed(card_type, 1, 0);
					}else{
						int quality = find_role.cardListData.quality;
						int grade = find_role.cardListData.grade;
						Formula_cs.Evolve(ref quality, ref grade);
						need_num = Formula_cs.RuneEvolveNeed(card_type, quality, grade);
					}
				}else{
					// No matching role counts as zero fragments and the base requirement.
					soul_num = 0;
					need_num = Formula_cs.RuneEvolveNeed(card_type, 1, 0);
				}
				// Renders as "(have/need)"; for example, soul_num 3 and need_num 10 give "(3/10)".
				GetRoot().transform.Find("main/num").gameObject.GetComponent<UILabel>().text = "("+soul_num+"/"+need_num+")";
			}
		}

		void OnClose(GameObject go, UnityEngine.Object obj, string command)
		{
			// Releases every modal frame through the manager; this frame is not deactivated by its
			// own id.
			GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
		}
	}
}
