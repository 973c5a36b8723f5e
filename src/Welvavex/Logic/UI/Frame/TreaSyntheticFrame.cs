/*
 * Drives the treasure-combining screen. It shows a list of treasures for the current tab and a
 * central panel with the selected treasure's fragments, bonuses and combine button. It also shows
 * a stamina bar. Activation subscribes the GUI event handlers, then calls ReSetTab and RefAll,
 * which fill every part of the screen for the first entry; deactivation removes the same handlers.
 * The field index and tab.mCurTabIndex are shared state: GetTreaInfo reads the list for the
 * current tab, and most methods look up the entry at index. Combining sends a network request, and
 * on success the animator's callbacks into PlayEff redraw the screen in stages.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Base.Res;
using Welvavex.Base.Db;
using Welvavex.Base.MLan;
using Welvavex.Logic.UData;
using Welvavex.Base.NetWork;
using System.Collections.Generic;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame {
	public class TreaSyntheticFrame : GUIFrameDefaultImpl {
		//引用合成动画资源
		private AssetRef syntheticRef = null;
		//引用创建碎片动画资源
		private AssetRef createRef = null;
		//动画播放组件
		private Animator anim;
		//延时播放动画
		private QuickCallAnim callAnim;
		//预制
		private string syntheticEff = "Effect/FX_robtreasureframe001_effect"; //合成动画
		private string createEff = "Effect/FX_robtreasureframe002_effect";//创建碎片动画
		/// <summary>
		/// Loaded in RefList and instantiated once per treasure in the list.
		/// </summary>
		private string treaItme = "UI/Prefab/Layer_Background/RobTreasure/RobTreasureItem";//奇物预制
		//文件名
		private string proLab = "TreasureInfo/Pro";
		/// <summary>
		/// The format takes the slot number, so slot 3 gives cimelia_frag/cimelia_frag3/frag, the
		/// node that HideAll hides and GetShowFrag shows.
		/// </summary>
		private string cimelia_frag = "cimelia_frag/cimelia_frag{0}/frag";
		/// <summary>
		/// The slot number is appended directly: cimelia_frag/cimelia_frag3 holds the slot's
		/// BoxCollider and click handler, and framearound3 is its border.
		/// </summary>
		private string cimelia = "cimelia_frag/cimelia_frag";
		private string framear = "cimelia_frag/framearound";
		//加载奇物资源
		private string texPath = "UI/Textures/EquipmentIcon/";
		//分页标题
		private CommonTab tab = new CommonTab();
		//初始化
		public TreaSyntheticFrame(int id):base(id){
			// The three collections use the same keys; the order of fieldValues fixes the order in
			// which ClickRef numbers the bonus labels.
			fieldValues = new List<string>();
			fieldNames = new Dictionary<string,int>();
			fieldLangId = new Dictionary<string,int>(); 
			// Loaded once per frame object; GetShowFrag and PlayEff instantiate copies of these
			// assets when needed.
			if(null==syntheticRef)
			{
				syntheticRef = IResFact.Inst().LoadAssetImmediately(syntheticEff,true);
			}
			if(null==createRef)
			{
				createRef = IResFact.Inst().LoadAssetImmediately(createEff,true);
			}	
			#region//属性加成
			fieldValues.Add("ph_atk_enhance");
			fieldValues.Add("mg_atk_enhance");
			fieldValues.Add("ph_def_enhance");
			fieldValues.Add("mg_def_enhance");
			fieldValues.Add("hp_enhance");
			fieldValues.Add("skill_enhance");
			
			// These values are replaced by GetTreaAttribute with the selected treasure's bonuses
			// before ClickRef reads them.
			fieldNames.Add("ph_atk_enhance",1);
			fieldNames.Add("mg_atk_enhance",2);
			fieldNames.Add("ph_def_enhance",3);
			fieldNames.Add("mg_def_enhance",4);
			fieldNames.Add("hp_enhance",5);
			fieldNames.Add("skill_enhance",6);
			
			// Language text ids for each bonus caption, read by ClickRef through MLangMgr.
			fieldLangId.Add("ph_atk_enhance",70505);
			fieldLangId.Add("mg_atk_enhance",70506);
			fieldLangId.Add("ph_def_enhance",70507);
			fieldLangId.Add("mg_def_enhance",70508);
			fieldLangId.Add("hp_enhance",70509);
			fieldLangId.Add("skill_enhance",70510);
			#endregion
		}
		//加载碎片合成信息
		public override void OnActive ()
		{
			base.OnActive ();
			// Each += here has a matching -= in OnDeactive; without it, repeated activations would
			// add the handler again and run it more than once per event.
			GUIEventMgr.funcs[(int)GUIEventMgr.Names.SeleTrea]+=SeleTrea;
			GUIEventMgr.funcs[(int)GUIEventMgr.Names.CombineTrea]+=CombineTrea;
			GUIEventMgr.funcs[(int)GUIEventMgr.Names.GetTargetInfo]+=GetTargetInof;
			GUIEventMgr.funcs[(int)GUIEventMgr.Names.TreaBackBtn]+=BackFrame;
			GUIEventMgr.funcs[(int)GUIEventMgr.Names.TabSelected]+=OnSelectedTab;
			// isPlay 1 is the resting value; CombineTrea sets it to 0 to start the combine
			// animation, and the last PlayEff step restores it.
			anim = GetRoot().transform.FindChild("cimelia_frag").GetComponent<Animator>();
			anim.SetInteger("isPlay",1);
			//播放动画组件
			callAnim = GetRoot().transform.FindChild("cimelia_frag").GetComponent<QuickCallAnim>();
			// ReSetTab runs before RefAll because GetTreaInfo, and so every refresh, reads the
			// list for tab.mCurTabIndex.
			ReSetTab();
			RefAll();
		}
		public override void OnDeactive()
		{
			base.OnDeactive ();
			GUIEventMgr.funcs[(int)GUIEventMgr.Names.SeleTrea]-=SeleTrea;
			GUIEventMgr.funcs[(int)GUIEventMgr.Names.CombineTrea]-=CombineTrea;
			GUIEventMgr.funcs[(int)GUIEventMgr.Names.GetTargetInfo]-=GetTargetInof;
			GUIEventMgr.funcs[(int)GUIEventMgr.Names.TreaBackBtn]-=BackFrame;
			GUIEventMgr.funcs[(int)GUIEventMgr.Names.TabSelected]-=OnSelectedTab;
		}

		public override void OnLoadAsset ()
		{
			base.OnLoadAsset ();
			// The root is set only when OnLoadFinished runs with the loaded prefab.
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/RobTreasure/RobTreasureFrame.prefab",this,"OnLoadFinished",true);
		}

		private void OnLoadFinished(string name, Welvavex.Base.Res.AssetRef asset)
		{
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity);
			SetRoot(go);
		}
		//返回按钮
		public void BackFrame(GameObject go, UnityEngine.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}
		//刷新体力
		public void RefFrame()
		{
			// Example: stamina 30 with a maximum of 60 shows 30/60 and a half-full slider; the
			// float cast keeps the division from truncating to 0.
			int curStaMaxNumber = Formula_cs.GetCurStaMina(LocalUserData.GetInstance().userListData.level);
			GetRoot().transform.FindChild("stamina/percent").GetComponent<UILabel>().text = LocalUserData.GetInstance().userListData.stamina+"/"+curStaMaxNumber;
			GetRoot().transform.FindChild("stamina/Progress Bar").GetComponent<UISlider>().sliderValue = (float)LocalUserData.GetInstance().userListData.stamina/curStaMaxNumber;
		}
		//初始化中间合成页面
		public void ClickRef(int num)
		{
			// The panel, the fragment ring and the combine button are shown only when the current
			// tab has treasures; otherwise nothing else is filled.
			GetRoot ().transform.FindChild ("TreasureInfo").gameObject.SetActive (ShowTrea ());
			GetRoot ().transform.FindChild ("cimelia_frag").gameObject.SetActive (ShowTrea ());
			GetRoot ().transform.FindChild ("button/CompoundBtn").gameObject.SetActive (ShowTrea ());
			if (ShowTrea ()) {
				// index records the selection that SeleTrea, GetTargetInof and PlayEff read later.
				index=num;
				HideAllLab();
				GetRoot ().transform.FindChild ("TreasureInfo/text_Treasure").GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (GetTreaInfo () [index].name);
				UITextureWrap tex = GetRoot ().transform.FindChild ("cimelia_frag/main/Portrait").GetComponent<UITextureWrap> ();
				// The combine button carries the treasure id, which CombineTrea parses as its
				// command.
				GetRoot ().transform.FindChild ("button/CompoundBtn").GetComponent<BtnMonoHandler> ().EventMsg = GetTreaInfo () [index].id.ToString ();
				tex.textureFileName = texPath + GetTreaInfo () [index].skill_icon;
				GetRoot ().transform.FindChild ("cimelia_frag/main/around").GetComponent<EquipUnderHandler> ().SetState(GetTreaInfo()[index].quality);
				GetRoot ().transform.FindChild ("cimelia_frag/main/under").GetComponent<EquipUnderHandler> ().SetState(GetTreaInfo()[index].quality);
				GetRoot ().transform.FindChild ("TreasureInfo/explain").GetComponent<UILabel> ().text = MLangMgr.Inst ().GetText (GetTreaInfo () [index].description);
				//属性加成
				GetTreaAttribute(GetTreaInfo()[num].id);
				// Labels are numbered from Pro1, and zero bonuses are skipped: if only
				// mg_atk_enhance and hp_enhance are nonzero, Pro1 shows the magic attack caption
				// and Pro2 the hp one.
				int languages_Num=0;
				for(int i=0;i<fieldNames.Count;i++)
				{
					if(fieldNames[fieldValues[i]]!=0)
					{
						languages_Num++;
						GetRoot ().transform.FindChild (proLab + languages_Num).gameObject.SetActive (true);
						GetRoot ().transform.FindChild (proLab + languages_Num + "/label").GetComponent<UILabel> ().text = MLangMgr.Inst().GetText(fieldLangId[fieldValues[i]]);
						GetRoot ().transform.FindChild (proLab + languages_Num + "/pro").GetComponent<UILabel> ().text = "+"+fieldNames[fieldValues[i]]+"%";
				    }			
				}			
			}
		}
		//初始化Tab标题
		public void ReSetTab()
		{
			if(null==tab)
			{
				tab = new CommonTab();
			}
			//设置tab
			tab.SetTabData(5, new TabParam(TreaCryTab));
			tab.SetTabData(6, new TabParam(TreaBadTab));
			// mCurTabIndex is set to 6 before the count check because GetTreaInfo reads the
			// current tab. The check therefore tests tab 6's list and falls back to tab 5 when it
			// is empty.
			tab.mCurTabIndex = 6;
			if(0>=GetTreaInfo().Count)
			{
				tab.mCurTabIndex=5;
			}
			// Sets the banner buttons to match the chosen tab.
			GetRewardTab(tab.mCurTabIndex);
		}
		//选中标题
		public int GetTabNum()
		{
			return tab.mCurTabIndex;
		}
		//更新尘封之物界面
		public bool TreaCryTab(bool sele)
		{
			// Redraws only when the tab is being selected; otherwise it just returns true.
			if(sele)
			{
				HideAll();
				HideAllLab();
				RefAll();
			}		
			return true;
		}
		//更新奇物碎片界面
		public bool TreaBadTab(bool sele)
		{
			if(sele)
			{
				HideAll();
				HideAllLab();
				RefAll();
			}		
			return true;
		}
		//刷新所有state 体力 ,list列表 ,frag碎片,info信息
		public void RefAll(){
			// ClickRef(0) runs last: it sets index to 0 and fills the info panel for the same
			// entry whose fragments GetShowFrag(0) drew.
			RefFrame();
			RefList();
			GetShowFrag(0,false);
			ClickRef(0);
		}
		public void IsShow()
		{
			GetRoot ().transform.FindChild ("TreasureInfo").gameObject.SetActive (ShowTrea());
			GetRoot ().transform.FindChild ("cimelia_frag").gameObject.SetActive (ShowTrea());
			GetRoot ().transform.FindChild ("button/CompoundBtn").gameObject.SetActive (ShowTrea());
		}
		private bool ShowTrea()
		{
			// Returns false for a null or empty list; ClickRef, RefList and GetShowFrag check it
			// before indexing the list.
			if(null==GetTreaInfo()||0>=GetTreaInfo().Count)
			{
				return false;
			}
			return 0 < GetTreaInfo().Count;
		}
		public void RefList(){
			if(null == GetRoot().transform.FindChild ("Grid/Root"))
			{
				Logger.Assert(false,"erro! Grid/Root is null");
				return;
			}
			// Object.Destroy takes effect at the end of the frame, so the old Root and the new one
			// exist together briefly. The new one is then reached through go, not by path.
			GameObject.Destroy(GetRoot().transform.FindChild ("Grid/Root").gameObject);
			GameObject go = new GameObject("Root");
			go.transform.parent = GetRoot().transform.FindChild ("Grid").transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			// treaList is refilled together with the new grid.
			treaList.Clear();
			go.AddComponent<UIGrid>();
			go.transform.GetComponent<UIGrid>().cellWidth = 90;
			//奇物长度为0不显示列表
			if(!ShowTrea())
			{
				return;
			}
			AssetRef asset = IResFact.Inst().LoadAssetImmediately(treaItme,true);
			asset.AddRef();
			for(int i=0;i<GetTreaInfo().Count;i++)
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity);
				UtilForFrame.AddParent(obj,go.transform);
				treaList.Add(obj.transform.gameObject);
				// EventMsg carries the list position, which SeleTrea parses back into index.
				obj.transform.GetComponent<BtnMonoHandler> ().EventMsg = i.ToString ();
				obj.transform.FindChild ("around").GetComponent<EquipUnderHandler> ().SetState(GetTreaInfo()[i].quality);
				obj.transform.FindChild ("under").GetComponent<EquipUnderHandler> ().SetState(GetTreaInfo()[i].quality);
				obj.transform.GetComponent<UIDragObject> ().target = obj.transform.parent;
				obj.transform.FindChild ("Portrait").GetComponent<UITextureWrap>().textureFileName = texPath+GetTreaInfo()[i].skill_icon;
				// Sharing one radioButtonRoot makes the items' checkboxes act as a single radio
				// group.
				obj.transform.GetComponent<UICheckbox>().radioButtonRoot = go.transform;
			}
			// Asks UIGrid to lay the items out in 90-unit cells.
			go.transform.GetComponent<UIGrid> ().repositionNow = true;
		}

		//获取可合成奇物碎片
		public void GetShowFrag(int num,bool isEff=false)
		{
			// All six slots and the bonus labels are cleared first, so slots that neither
			// dictionary names stay hidden.
			HideAll();
			HideAllLab();
			if(!ShowTrea())
			{
				return;
			}
			//在商店获取到一个奇物,当前奇物切换,状态变化
			if(LocalUserData.GetInstance().GameActInstance.CurTrea)
			{
				// The flag is consumed here, and the view jumps to the first treasure in the list.
				LocalUserData.GetInstance().GameActInstance.CurTrea = false;
				if(null==GetTreaInfo())
				{
					return;
				}
				index = 0;
				num=0;
			}
			GameObject btn = null;
			GameObject frame = null;
			UITextureWrap uiTw = null;
			UILabel label = null;
			UITexture tex = null;
			EquipUnderHandler uH = null;
			EquipUnderHandler bH = null;	
			BtnMonoHandler btnHa = null;
			// Both dictionaries come from the same lookup with true and false and are drawn the
			// same way. Their keys are cell positions that GetPathStr turns into slot numbers.
			Dictionary<int,cellMap> Finded = LocalUserData.GetInstance().GameActInstance.GetTreaChipInfo (true,num,(EequipType)GetTabNum());
			Dictionary<int,cellMap> NoFind = LocalUserData.GetInstance().GameActInstance.GetTreaChipInfo (false,num,(EequipType)GetTabNum());
			//获取录制碎片
			foreach(int key in Finded.Keys)
			{
				// Example: for a treasure whose synthetic is 4, key 0 maps to "2", giving
				// cimelia_frag/cimelia_frag2/frag and framearound2.
				btn = GetRoot().transform.FindChild(string.Format(cimelia_frag,GetPathStr(num,key))).gameObject;
				frame = GetRoot().transform.FindChild(framear+GetPathStr(num,key)).gameObject;
				btn.SetActive(true);
				// The click handler and the collider sit on the slot's parent node, not on the
				// frag child.
				btnHa = btn.transform.parent.GetComponent<BtnMonoHandler>();
				uiTw = btn.transform.FindChild("Portrait").GetComponent<UITextureWrap>();
				uH = btn.transform.FindChild("around").GetComponent<EquipUnderHandler>();
				bH = btn.transform.FindChild("under").GetComponent<EquipUnderHandler>();
				tex = btn.transform.FindChild("Portrait").GetComponent<UITexture>();
				label = btn.transform.FindChild("label").GetComponent<UILabel>();
				btn.transform.parent.GetComponent<BoxCollider>().enabled=true;
				//播放动画资源
				if(isEff)
				{
					GameObject insObj = (GameObject)UnityEngine.Object.Instantiate(createRef.Asset);
					UtilForFrame.AddParent(insObj,btn.transform);
				}
				frame.SetActive(true);
				// The icon is the whole treasure's skill_icon, found through the fragment's whole
				// field. The quality frames use the fragment's own quality.
				equipment_info.equipment_info_data equipItme = equipment_info.GetDataById(Formula_cs.GetEquipInfoById(Finded[key].id).whole);
				string icon = equipItme.skill_icon;
				int quality = Formula_cs.GetEquipInfoById(Finded[key].id).quality;
				//品质框
				uH.SetState(quality);
				//品质底
				bH.SetState(quality);
				label.text = Finded[key].num.ToString();
				uiTw.textureFileName = texPath+icon;
				btnHa.EventMsg = Finded[key].id.ToString();
				// Owned fragments are drawn in color; a count of 0 or less switches the portrait
				// to the gray shader.
				if(0<Finded[key].num)
				{
					tex.shader = Shader.Find("Unlit/Transparent Colored");
				}else
				{
					tex.shader = Shader.Find("Custom/grayTex");
				}
			}
			//获取未录制碎片
			foreach(int key in NoFind.Keys)
			{
				btn = GetRoot().transform.FindChild(string.Format(cimelia_frag,GetPathStr(num,key))).gameObject;
				frame = GetRoot().transform.FindChild(framear+GetPathStr(num,key)).gameObject;
				btn.SetActive(true);
				btnHa = btn.transform.parent.GetComponent<BtnMonoHandler>();
				uiTw = btn.transform.FindChild("Portrait").GetComponent<UITextureWrap>();
				uH = btn.transform.FindChild("around").GetComponent<EquipUnderHandler>();
				bH = btn.transform.FindChild("under").GetComponent<EquipUnderHandler>();
				tex = btn.transform.FindChild("Portrait").GetComponent<UITexture>();
				label = btn.transform.FindChild("label").GetComponent<UILabel>();
				btn.transform.parent.GetComponent<BoxCollider>().enabled=true;
				//播放动画资源
				if(isEff)
				{
					GameObject insObj = (GameObject)UnityEngine.Object.Instantiate(createRef.Asset);
					UtilForFrame.AddParent(insObj,btn.transform);
				}
				frame.SetActive(true);
				equipment_info.equipment_info_data equipItme = equipment_info.GetDataById(Formula_cs.GetEquipInfoById(NoFind[key].id).whole);
				string icon = equipItme.skill_icon;
				int quality = Formula_cs.GetEquipInfoById(NoFind[key].id).quality;
				//品质框
				uH.SetState(quality);
				//品质底
				bH.SetState(quality);
				label.text = NoFind[key].num.ToString();
				uiTw.textureFileName = texPath+icon;
				btnHa.EventMsg = NoFind[key].id.ToString();
				if(0<NoFind[key].num)
				{
					tex.shader = Shader.Find("Unlit/Transparent Colored");
				}else
				{
					tex.shader = Shader.Find("Custom/grayTex");
				}
			}

		}
		//获取重新排序 num 合成类型 cellPos 冗余位置
		public string GetPathStr(int num ,int cellPos)
		{
			// Example: synthetic 3 gives {1,3,5}, so cellPos 1 returns "3"; a cellPos of 3 or more
			// asserts and returns null.
			string[] types = GetSyntheType(GetTreaInfo()[num].synthetic);
			if(cellPos>=types.Length){
				Logger.Assert(false,"error! out list= "+cellPos);
				return null;
			}
			return types[cellPos];
		}
		public List<equipment_info.equipment_info_data> GetTreaInfo()
		{
			// The result depends on tab.mCurTabIndex, so the same index can name a different
			// treasure after a tab change.
			return LocalUserData.GetInstance().GameActInstance.GetDataInfo (GetTabNum());
		}
		//隐藏奇物碎片按钮框
		public void HideAll()
		{
			// Slots are numbered 1 to 6, matching the values GetSyntheType returns.
			for(int i=1;i<=6;i++)
			{
				GetRoot().transform.FindChild(string.Format(cimelia_frag,i)).gameObject.SetActive(false);
				GetRoot().transform.FindChild(cimelia+i).GetComponent<BoxCollider>().enabled = false;
				GetRoot().transform.FindChild(framear+i).gameObject.SetActive(false);
			}
		}
		//隐藏属性加成label
		public void HideAllLab()
		{
			// Hides Pro1 through Pro4; ClickRef calls this and then reactivates the labels it
			// fills.
			for(int i=1;i<=4;i++)
			{
				GetRoot().transform.FindChild(proLab + i).gameObject.SetActive(false);
			}
		}
		//获取加成属性
		public void GetTreaAttribute(int id)
		{
			for(int i=0;i<fieldValues.Count;i++)
			{
				// If the value has a fraction, the cast drops it; a bonus that truncates to 0 gets
				// no label in ClickRef.
				fieldNames[fieldValues[i]] = (int)Formula_cs.GetTreaEquipValue(id, fieldValues[i]);
			}		
		}

 		/// <summary>
 		/// Attribute keys in display order.
 		/// </summary>
 		private List<string> fieldValues;
		/// <summary>
		/// Maps each key to the current treasure's bonus value, rewritten by GetTreaAttribute.
		/// </summary>
		private Dictionary<string,int> fieldNames;
		private Dictionary<string,int> fieldLangId;
		//选中奇物
		public void SeleTrea(GameObject go, UnityEngine.Object obj, string command)
		{
			// command is the list position set by RefList; reselecting the current entry does
			// nothing. int.Parse throws on non-numeric text.
			if(index!=int.Parse(command))
			{
				GetShowFrag(int.Parse(command),false);
				ClickRef(int.Parse(command));
			}
		}
		public void GetTargetInof(GameObject go, UnityEngine.Object obj, string command)
		{
			// Compares command with the id of each rob entry for the selected treasure. With
			// several matches the last one wins; with none, TreaData keeps its previous value.
			RobFragInfo frame = (RobFragInfo)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRobFragInfo);
			frame.treaName = GetTreaInfo()[index].name;
			for(int i=0;i<LocalUserData.GetInstance().GameActInstance.robNet[GetTreaInfo()[index].id].Count;i++)
			{
				if(int.Parse(command)==LocalUserData.GetInstance().GameActInstance.robNet[GetTreaInfo()[index].id][i].id)
				{
					frame.TreaData = LocalUserData.GetInstance().GameActInstance.robNet[GetTreaInfo()[index].id][i];
				}
			}		
			GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eRobFragInfo);			
		}
		//合成奇物
		public void CombineTrea(GameObject go, UnityEngine.Object obj, string command)
		{
			CTScombineTreasureChip CTScombine = new CTScombineTreasureChip();
			// command is the treasure id that ClickRef placed on the combine button.
			CTScombine.TreasureID = int.Parse(command);
			SocketClient.ShareInstance().SendMsg(CTScombine, delegate(JsonObject jd){
				STCcombineTreasureChip STCcombine = new STCcombineTreasureChip();
				STCcombine.Parse(jd);
				if(ErrorCode.OK==STCcombine.code)
				{
					LocalUserData.GetInstance().GameActInstance.CurTreaId = int.Parse(command);
					// The collider's center moves to z -50 while the animation plays; the last
					// PlayEff step moves it back to zero.
					GetRoot ().transform.FindChild ("background/around").GetComponent<BoxCollider>().center = new Vector3(0,0,-50);
					// PlayEff is hooked before isPlay is set to 0, so the animation's callbacks
					// reach it from the first step.
					callAnim.pQuickCallEventNo = PlayEff;
					anim.SetInteger("isPlay",0);
				}else{
					// Any other code is passed to the nethint event, and no local state changes.
					Base.Event.EventSystem.Instance().DispatchEvent("nethint",STCcombine.code);
				}
			});
		}
		//播放合成动画,完成合成奇物
		public void PlayEff(int indexEff)
		{
			GameObject cimelia_curr = GetRoot().transform.FindChild("cimelia_frag").gameObject;
			// Step 1 spawns the combine effect under the main portrait. Step 2 redraws the
			// fragments with the creation effect, then the info panel and the list. Any other
			// number ends the sequence.
			if(indexEff==1)
			{
				GameObject insObj = (GameObject)UnityEngine.Object.Instantiate(syntheticRef.Asset);
				UtilForFrame.AddParent(insObj,GetRoot().transform.FindChild("cimelia_frag/main").transform);
			}else if(indexEff==2)
			{
				GetShowFrag(index,true);
				ClickRef(index);
				RefList();
			}else
			{
				GetRoot ().transform.FindChild ("background/around").GetComponent<BoxCollider>().center = Vector3.zero;
				anim.SetInteger("isPlay",1);
			}
			
		}
		//替换tab状态
		private void OnSelectedTab(GameObject go, UnityEngine.Object obj, string command)
		{
			if (string.IsNullOrEmpty(command))
				return;
			
			// This local index shadows the field of the same name, which stays unchanged.
			int index = -1;
			int.TryParse(command, out index);
			if (index == -1)
				return;
			
			if (index != tab.mCurTabIndex)
			{
				// The banner buttons are updated before tab.ChangeTab is called.
				GetRewardTab(index);
				tab.ChangeTab(index);
			}		
		}
		//设置tab
		public void GetRewardTab(int indexTab)
		{
			// Tab 6 selects BannerBtn1; any other value selects BannerBtn2.
			if(6==indexTab)
			{
				GetRoot().transform.FindChild("Banner/BannerBtn1").GetComponent<TabSelectedMono>().Selected(true,true,false);
				GetRoot().transform.FindChild("Banner/BannerBtn2").GetComponent<TabSelectedMono>().Selected(false,true,false);
			}else
			{
				GetRoot().transform.FindChild("Banner/BannerBtn1").GetComponent<TabSelectedMono>().Selected(false,true,false);
				GetRoot().transform.FindChild("Banner/BannerBtn2").GetComponent<TabSelectedMono>().Selected(true,true,false);
			}
		}
		public enum SyntheType
		{
			threeType=3,
			fourType=4,
			fiveType=5,
			/// <summary>
			/// Takes the implicit value 6, one past fiveType.
			/// </summary>
			sixType
		}
		public string[] GetSyntheType(int num)
		{
			string[] chipNum = null;
			// Maps a fragment count to the slots it uses: 3 uses 1,3,5; 4 uses 2,3,5,6; 5 uses
			// 1,2,3,5,6. Any other value, including 6, uses all six.
			switch(num)
			{
			case (int)SyntheType.threeType:
				string[] s = {"1","3","5"};
				chipNum =s;
				return s;
			case (int)SyntheType.fourType:
				string[] s1 = {"2","3","5","6"};
				chipNum =s1;
				return s1;
			case (int)SyntheType.fiveType:
				string[] s2 = {"1","2","3","5","6"};
				chipNum =s2;
				return s2;
			default:
				string[] s3 = {"1","2","3","4","5","6"};
				return s3;
			}
		}

		/// <summary>
		/// Position of the selected treasure in GetTreaInfo(). ClickRef sets it, and GetShowFrag
		/// resets it to 0 when CurTrea is set.
		/// </summary>
		public int index=0;
		/// <summary>
		/// Holds the instantiated list items; RefList clears and refills it.
		/// </summary>
		private List<GameObject> treaList = new List<GameObject>();
	}
}
