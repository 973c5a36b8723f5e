/*
 * Shows a two-item reward panel. The GetDailyGiftFrame2 prefab is loaded asynchronously and
 * becomes the frame root in OnLoadFinished. The MakeGift overloads flatten quest, mission,
 * daily-mission or list data into four id/count pairs for the eight-argument overload, which draws
 * pairs one and two into Gift1 and Gift2. That overload finds its nodes by path under GetRoot, so
 * it depends on the load having finished. The frame is hooked to eCloseGetGift only between
 * OnActive and OnDeactive, and on that event it refreshes main info and deactivates itself by its
 * own frame id.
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
	public class GetTwoGiftFrame : GUIFrameDefaultImpl
	{
		public GetTwoGiftFrame(int id) : base(id)
		{
			
		}
		
		public override void OnActive()
		{
			base.OnActive();
			// Subscribed only while active, so a closed panel ignores later eCloseGetGift events.
			GUIEventMgr.funcs[GUIFrameEventID.eCloseGetGift] += OnClose;
		}
		
		public override void OnDeactive()
		{
			GUIEventMgr.funcs[GUIFrameEventID.eCloseGetGift] -= OnClose;
			// Resets the shared static PREVENT_ONCLICK to false each time this panel closes.
			UICommonUtil.PREVENT_ONCLICK = false;
			base.OnDeactive();
		}
		
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			// Loading is asynchronous, so GetRoot stays unset until OnLoadFinished has run.
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/GetDailyGiftFrame2.prefab",this,"OnLoadFinished");
		}
		
		private void OnLoadFinished(string name,AssetRef asset)
		{
			// The asset reference is raised before the prefab is copied, and the frame keeps that
			// reference.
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
			// num1 goes through as configured; only the one-item panel substitutes the mission's
			// done count.
			MakeGift(_data.data.id1, _data.data.num1, _data.data.id2, _data.data.num2, _data.data.id3, _data.data.num3, _data.data.id4, _data.data.num4);
		}
		
		public void MakeGift(List<int> itemList, List<int> itemNumList)
		{
			// A null or empty item list returns before any slot is touched.
			if(itemList == null || itemList.Count <= 0)
			{
				return;
			}
			// Indexes beyond the list become id 0 and count 0. For example, a single entry gives
			// maxIndex 0, so slot 2 is drawn with id 0 and count 0.
			int maxIndex = itemList.Count - 1;
			MakeGift(
					itemList[0],itemNumList[0],
					(1<=maxIndex) ? itemList[1] : 0, (1<=maxIndex) ? itemNumList[1] : 0, 
					(2<=maxIndex) ? itemList[2] : 0, (2<=maxIndex) ? itemNumList[2] : 0, 
					(3<=maxIndex) ? itemList[3] : 0, (3<=maxIndex) ? itemNumList[3] : 0  );
		}
		
		public void MakeGift(int id1, int num1, int id2, int num2, int id3, int num3, int id4, int num4)
		{
			// Slot 1 resolves the type from id1, draws the item under Gift1, hides the copy's own
			// count and fills the gift_num and gift_name labels.
			EIDType type1 = Formula_cs.GetIdType(id1);
			GameObject copyOfGift1 = UICommonUtil.DrawGiftByType(type1, id1, num1, GetRoot().transform.Find("main/DailyGift/Gift1").gameObject);
			UICommonUtil.DisenableSquareCardNum(copyOfGift1);
			GetRoot().transform.Find("main/DailyGift/Gift1/gift_num").gameObject.GetComponent<UILabel>().text = num1.ToString();
			GetRoot().transform.Find("main/DailyGift/Gift1/gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(type1, id1);
			
			// Slot 2 does the same with id2 and num2 under Gift2; pairs three and four are not
			// shown here.
			EIDType type2 = Formula_cs.GetIdType(id2);
			GameObject copyOfGift2 = UICommonUtil.DrawGiftByType(type2, id2, num2, GetRoot().transform.Find("main/DailyGift/Gift2").gameObject);
			UICommonUtil.DisenableSquareCardNum(copyOfGift2);
			GetRoot().transform.Find("main/DailyGift/Gift2/gift_num").gameObject.GetComponent<UILabel>().text = num2.ToString();
			GetRoot().transform.Find("main/DailyGift/Gift2/gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(type2, id2);
		}

		void OnClose(GameObject go, UnityEngine.Object obj, string command)
		{
			UICommonUtil.UpdateMainInfo();
			// Closes this two-item panel.
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eGetTwoGiftFrame, true);
		}
	}
}
