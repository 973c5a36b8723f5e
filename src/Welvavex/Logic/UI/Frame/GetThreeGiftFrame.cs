/*
 * Shows a three-item reward panel from the GetDailyGiftFrame3 prefab, which is loaded
 * asynchronously and set as the frame root once it has been instantiated. Every MakeGift overload
 * reduces its input to four id/count pairs and calls the eight-argument overload, which draws the
 * first three pairs into slots Gift1, Gift2 and Gift3. Each slot gets a drawn item, a count label
 * and a name label found by path under the root, so the prefab must contain all three slot paths
 * and MakeGift must run after loading. An eCloseGetGift event refreshes main info and deactivates
 * this frame, and deactivation removes the handler and clears PREVENT_ONCLICK.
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
	public class GetThreeGiftFrame : GUIFrameDefaultImpl
	{
		public GetThreeGiftFrame(int id) : base(id)
		{
			
		}
		
		public override void OnActive()
		{
			base.OnActive();
			// Attached only while active; OnDeactive removes it so a closed panel no longer reacts
			// to eCloseGetGift.
			GUIEventMgr.funcs[GUIFrameEventID.eCloseGetGift] += OnClose;
		}
		
		public override void OnDeactive()
		{
			// The handler is removed before base.OnDeactive runs, so the event cannot reach this
			// frame while it is being torn down.
			GUIEventMgr.funcs[GUIFrameEventID.eCloseGetGift] -= OnClose;
			UICommonUtil.PREVENT_ONCLICK = false;
			base.OnDeactive();
		}
		
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			// OnLoadFinished is named as a string and is called back on this frame when the load
			// completes.
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/GetDailyGiftFrame3.prefab",this,"OnLoadFinished");
		}
		
		private void OnLoadFinished(string name,AssetRef asset)
		{
			// Adds a reference on the loaded asset before it is instantiated, so the frame keeps
			// its own hold on it.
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
			// Unlike the one-item panel, this overload shows num1 as configured, with no special
			// case on the data id.
			MakeGift(_data.data.id1, _data.data.num1, _data.data.id2, _data.data.num2, _data.data.id3, _data.data.num3, _data.data.id4, _data.data.num4);
		}
		
		public void MakeGift(List<int> itemList, List<int> itemNumList)
		{
			// With a null or empty item list nothing is drawn, and all three slots keep whatever
			// the prefab holds.
			if(itemList == null || itemList.Count <= 0)
			{
				return;
			}
			// Missing positions become id 0 and count 0. For example, a one-entry list gives
			// maxIndex 0, so slots 2 to 4 all receive zeros and slots 2 and 3 are still drawn with
			// id 0.
			int maxIndex = itemList.Count - 1;
			MakeGift(
					itemList[0],itemNumList[0],
					(1<=maxIndex) ? itemList[1] : 0, (1<=maxIndex) ? itemNumList[1] : 0, 
					(2<=maxIndex) ? itemList[2] : 0, (2<=maxIndex) ? itemNumList[2] : 0, 
					(3<=maxIndex) ? itemList[3] : 0, (3<=maxIndex) ? itemNumList[3] : 0  );
		}
		
		public void MakeGift(int id1, int num1, int id2, int num2, int id3, int num3, int id4, int num4)
		{
			// Slot 1: the type is resolved from the id, the item is drawn under Gift1, and its
			// built-in count is hidden in favour of the gift_num label.
			EIDType type1 = Formula_cs.GetIdType(id1);
			GameObject copyOfGift1 = UICommonUtil.DrawGiftByType(type1, id1, num1, GetRoot().transform.Find("main/DailyGift/Gift1").gameObject);
			UICommonUtil.DisenableSquareCardNum(copyOfGift1);
			GetRoot().transform.Find("main/DailyGift/Gift1/gift_num").gameObject.GetComponent<UILabel>().text = num1.ToString();
			GetRoot().transform.Find("main/DailyGift/Gift1/gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(type1, id1);
			
			// Slot 2 repeats the same steps under Gift2 with id2 and num2.
			EIDType type2 = Formula_cs.GetIdType(id2);
			GameObject copyOfGift2 = UICommonUtil.DrawGiftByType(type2, id2, num2, GetRoot().transform.Find("main/DailyGift/Gift2").gameObject);
			UICommonUtil.DisenableSquareCardNum(copyOfGift2);
			GetRoot().transform.Find("main/DailyGift/Gift2/gift_num").gameObject.GetComponent<UILabel>().text = num2.ToString();
			GetRoot().transform.Find("main/DailyGift/Gift2/gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(type2, id2);
			
			// Slot 3 repeats them under Gift3; id4 and num4 are not drawn on this panel.
			EIDType type3 = Formula_cs.GetIdType(id3);
			GameObject copyOfGift3 = UICommonUtil.DrawGiftByType(type3, id3, num3, GetRoot().transform.Find("main/DailyGift/Gift3").gameObject);
			UICommonUtil.DisenableSquareCardNum(copyOfGift3);
			GetRoot().transform.Find("main/DailyGift/Gift3/gift_num").gameObject.GetComponent<UILabel>().text = num3.ToString();
			GetRoot().transform.Find("main/DailyGift/Gift3/gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(type3, id3);
		}

		void OnClose(GameObject go, UnityEngine.Object obj, string command)
		{
			UICommonUtil.UpdateMainInfo();
			// Closes this three-item panel.
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eGetThreeGiftFrame, true);
		}
	}
}
