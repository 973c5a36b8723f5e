/*
 * Shows a one-item reward panel by loading the GetDailyGiftFrame1 prefab asynchronously, then
 * instantiating it in OnLoadFinished and making it the frame root. The MakeGift overloads turn
 * quest, mission, daily-mission or list data into id/count pairs and pass them to the
 * eight-argument overload, which fills only slot Gift1 from id1 and num1. That overload reads the
 * root through GetRoot, so it has to run after loading has finished. While active the frame
 * listens for eCloseGetGift, and on that event it refreshes main info and deactivates itself.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Logic.UData;
using Welvavex.Base.Res;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame
{
	public class GetOneGiftFrame : GUIFrameDefaultImpl
	{
		public GetOneGiftFrame(int id) : base(id)
		{
			
		}
		
		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[GUIFrameEventID.eCloseGetGift] += OnClose;
		}
		
		public override void OnDeactive()
		{
			GUIEventMgr.funcs[GUIFrameEventID.eCloseGetGift] -= OnClose;
			// Sets the shared static flag back to false on every close, whatever it held while the
			// panel was up.
			UICommonUtil.PREVENT_ONCLICK = false;
			base.OnDeactive();
		}
		
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/GetDailyGiftFrame1.prefab",this,"OnLoadFinished");
		}
		
		private void OnLoadFinished(string name,AssetRef asset)
		{
			// Takes a reference on the loaded asset before copying it, so the frame holds the
			// asset for as long as that reference lasts.
			asset.AddRef();
			GameObject panelGo = GameObject.Instantiate(asset.Asset,Vector3.zero,Quaternion.identity) as GameObject;
			SetRoot(panelGo);
		}
		
		public void MakeGift(quest_activity_info.quest_activity_info_data _data)
		{
			MakeGift(_data.id1, _data.num1, _data.id2, _data.num2, _data.id3, _data.num3, _data.id4, _data.num4);
		}
		
		public void MakeGift(MissionData _data)
		{
			MakeGift(_data.data.id1, _data.data.num1, _data.data.id2, _data.data.num2, _data.data.id3, _data.data.num3, _data.data.id4, _data.data.num4);
		}
		
		public void MakeGift(DailyMissionData _data)
		{
			// When the daily mission's data id is 30, the shown count is the mission's done value
			// instead of the configured num1; the other fields pass through unchanged.
			int tmp_num1 = _data.data.id == 30 ? _data.mission.done : _data.data.num1;
			MakeGift(_data.data.id1, tmp_num1, _data.data.id2, _data.data.num2, _data.data.id3, _data.data.num3, _data.data.id4, _data.data.num4);
		}
		
		public void MakeGift(List<int> itemList, List<int> itemNumList)
		{
			// A null or empty item list draws nothing and leaves the panel as it was.
			if(itemList == null || itemList.Count <= 0)
			{
				return;
			}
			// Slots past the end of the list get id 0 and count 0; for example, a two-entry list
			// gives maxIndex 1, so slots 3 and 4 receive zeros. itemNumList is indexed at the same
			// positions, so it needs at least as many entries as are read from itemList.
			int maxIndex = itemList.Count - 1;
			MakeGift(
					itemList[0],itemNumList[0],
					(1<=maxIndex) ? itemList[1] : 0, (1<=maxIndex) ? itemNumList[1] : 0, 
					(2<=maxIndex) ? itemList[2] : 0, (2<=maxIndex) ? itemNumList[2] : 0, 
					(3<=maxIndex) ? itemList[3] : 0, (3<=maxIndex) ? itemNumList[3] : 0  );
		}
		
		public void MakeGift(int id1, int num1, int id2, int num2, int id3, int num3, int id4, int num4)
		{
			EIDType type1 = Formula_cs.GetIdType(id1);
			// The item's type, looked up from its id, picks how DrawGiftByType renders it under
			// Gift1. The count on the returned copy is then switched off, so the count appears
			// only in the separate gift_num label.
			GameObject copyOfGift1 = UICommonUtil.DrawGiftByType(type1, id1, num1, GetRoot().transform.Find("main/DailyGift/Gift1").gameObject);
			UICommonUtil.DisenableSquareCardNum(copyOfGift1);
			GetRoot().transform.Find("main/DailyGift/Gift1/gift_num").gameObject.GetComponent<UILabel>().text = num1.ToString();
			GetRoot().transform.Find("main/DailyGift/Gift1/gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(type1, id1);
		}

		void OnClose(GameObject go, UnityEngine.Object obj, string command)
		{
			UICommonUtil.UpdateMainInfo();
			// Closes this panel.
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eGetOneGiftFrame, true);
		}
	}
}
