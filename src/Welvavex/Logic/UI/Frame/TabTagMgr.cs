/*
 * Manages a strip of tab banners found under a root as Tab/BannerBtn1, Tab/BannerBtn2 and so on,
 * keyed by those numbers. Each banner is wired to send eOperateCard_Tab with its number as the
 * message. Label text comes from ids registered through Add. ChangeTab lets an ITabChange veto a
 * switch before the banners are restyled. SetTagRoot must be called before InitGoDic, and labels
 * added with Add show up on the next ReOrder.
 */
using Welvavex.Base.UI;
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	public class TabTagMgr
	{
		//tabTagRoot
		private GameObject tagRootGo = null;
		private ITabChange itabChange = null;
		/// <summary>
		/// Banner objects by tab number. InitGoDic fills this map, and Release empties it and
		/// destroys the objects.
		/// </summary>
		private Dictionary<int,GameObject> tagGoDic = new Dictionary<int, GameObject>();
		private Dictionary<int,string> tagStrDic = new Dictionary<int,string>();
		/// <summary>
		/// -1 means no tab is selected, in which case GetCurTabTagGo returns null.
		/// </summary>
		private int curTabId = -1;
		private string tabTagCommonPostionStr = @"Tab/BannerBtn";
		public TabTagMgr()
		{
		}
        private static Object unSelectedObj = null;
		
		public void SetTagRoot(GameObject _root)
		{
			tagRootGo = _root;
		}
		public void SetIChangeTab(ITabChange _itabChange)
		{
			itabChange = _itabChange;
		}
		public void Add(int id, string _tag)
		{
			// Dictionary.Add throws ArgumentException if the id is already registered.
			tagStrDic.Add(id, _tag);
		}
		public void InitGoDic()
		{
			GameObject tagBg = null;
			// Walks ids upward from 1 and stops at the first number without a banner, so numbering
			// must be contiguous: banners 1, 2 and 4 register only 1 and 2. If banner 1 is
			// missing, nothing is registered. A second call without Release throws on the
			// duplicate key.
			int id = 1;
            while (true)
		    {
                Transform tagT = tagRootGo.transform.FindChild(tabTagCommonPostionStr + id);
                tagBg = null == tagT ? null : tagT.gameObject;
                if (null == tagBg)
                {
                    Logger.Assert(false, "banner name wrong ! ! ! in Path:)" + tabTagCommonPostionStr + ++id);
                    return;
                }
                tagGoDic.Add(id, tagBg);
		        BtnMonoHandler mono = tagBg.GetComponent<BtnMonoHandler> ();
                if (null == mono)
                {
                    mono = tagBg.AddComponent<BtnMonoHandler>();
                }
                mono.EventMsg = id+"";
                mono.eventID = GUIFrameEventID.eOperateCard_Tab;
		        ++id;
                if (null == tagRootGo.transform.FindChild(tabTagCommonPostionStr + id))
                {
                    break;
                }
            }
		}

		public GameObject GetCurTabTagGo()
		{
			if(tagGoDic.ContainsKey(curTabId))
			{
				return tagGoDic[curTabId];
			}
			return null;
		}

		public  void ReOrder()
		{
			// Resets every banner to unselected, reapplies its label and click wiring, and lets
			// itabChange adjust each one. The current tab's selected look is not restored here.
			if(  null != tagRootGo)
			{
                int id = 0;
                foreach (var item in tagGoDic)
				{
                    GameObject tagBg = item.Value;
                    int i = item.Key;
					UILabel tagLabel = tagBg.GetComponentInChildren<UILabel> ();
                    if (null != tagLabel && tagStrDic.ContainsKey(item.Key))
					{
                        tagLabel.text = tagStrDic[item.Key];
					}
                    Transform tagSelect = tagBg.transform.FindChild("Background_selected");
                    if (null != tagSelect )
					{
                        tagSelect.gameObject.SetActiveRecursively(false);
					}
                    BtnMonoHandler mono = tagBg.GetComponent<BtnMonoHandler> ();
                    if (null == mono)
                    {
                        mono = tagBg.AddComponent<BtnMonoHandler>();
                    }
                    mono.EventMsg = i + "";
                    mono.eventID = GUIFrameEventID.eOperateCard_Tab;
                    if (null != itabChange)
					{
                        itabChange.OnReOrderTag(item.Key, item.Value);
					}
				}
			}
		}
		
		/// <summary>
		/// curTabId is set before the callback and restored when the callback refuses the
		/// switch. _id must be present in tagGoDic, or the lookup throws before the assert.
		/// </summary>
		public void ChangeTab(int _lastId, int _id)
		{
			//interface 回调变化方法
			int prevTabId = curTabId;
			curTabId = _id;
			if(itabChange != null)
			{
				bool canChange = false;
				if (tagGoDic.ContainsKey(_lastId)) {
					canChange = itabChange.OnChangeTab (tagGoDic [_lastId], tagGoDic [_id]);
				} else {
					canChange = itabChange.OnChangeTab (null, tagGoDic [_id]);//_lastId may not in goDic,makes something wrong!
				}
				if(canChange == false)
				{
					curTabId = prevTabId;
					return;
				}
			}
			Welvavex.Base.Util.Logger.Assert(tagGoDic.ContainsKey(_id),"TabTagMgr :: tab id wrong!!");
			// TabSelectedMono sets the look when present. Otherwise the banner must carry a
			// UIButtonScale with a child UISprite and UILabel, which receive button_on or
			// button_off and the selected or unselected colour.
			foreach (var item in tagGoDic)
			{
				if (item.Key != _id)
				{
					TabSelectedMono tabSelect = item.Value.GetComponent(typeof(TabSelectedMono)) as TabSelectedMono;
					if (null != tabSelect)
					{
						tabSelect.Selected(false);
					}else{
                        UIButtonScale button = item.Value.GetComponent(typeof(UIButtonScale)) as UIButtonScale;
                        UISprite sprite = button.GetComponentInChildren(typeof(UISprite)) as UISprite;
                        UILabel label = button.GetComponentInChildren(typeof(UILabel)) as UILabel;
                        sprite.spriteName = "button_off";
                        label.color = UtilForFrame.tabUnSelectedColor;
					}
				}
				else
				{
					TabSelectedMono tabSelect = item.Value.GetComponent(typeof(TabSelectedMono)) as TabSelectedMono;
					if (null != tabSelect)
					{
						tabSelect.Selected(true);
					}else{
                        UIButtonScale button = item.Value.GetComponent(typeof(UIButtonScale)) as UIButtonScale;
                        UISprite sprite = button.GetComponentInChildren(typeof(UISprite)) as UISprite;
                        UILabel label = button.GetComponentInChildren(typeof(UILabel)) as UILabel;
                        sprite.spriteName = "button_on";
                        label.color = UtilForFrame.tabSelectedColor;
					}
				}
			}
		}
		
		public void Release()
		{
			// Values are copied out and the map cleared before destroying, so no entry is left
			// pointing at a destroyed object.
			List<GameObject> objList = new List<GameObject>();
			foreach (var item in tagGoDic.Values)
			{
				objList.Add(item);
			}
			tagGoDic.Clear();
			// The decrement and increment cancel, so i stays 0. Each pass destroys and removes the
			// head of the list until it is empty.
			for (int i = 0; i < objList.Count; --i,++i)
			{
                if (null != objList[i])
                {
                    Object.DestroyImmediate(objList[i]);
                }
                objList.RemoveAt(i);
			}
			objList.Clear();
		}
		public void Destroy()
		{
			// Drops the callback and labels but keeps the banner objects, which Release destroys.
			itabChange = null;
			tagStrDic.Clear();
		}
	}
}
