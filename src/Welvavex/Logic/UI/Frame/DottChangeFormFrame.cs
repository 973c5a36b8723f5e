/*
 * Shows the player's glory formation next to a scrolling list of the current Dott enemy stages,
 * and starts a Dott battle from it. Loading runs first and apart from activation: OnLoadAsset
 * fetches the frame prefab asynchronously, OnLoadFinished makes it the root and creates the
 * CommonList, and the list's own load then fits the list camera to that root. OnActive hooks three
 * GUI events, makes this frame the fresh listener of RoleListForBattle, redraws the formation and
 * fills the list with one icon per stage. Formation edits go to the server in ChangeLegion; a
 * successful reply updates the local form. OnRelease drops the three held asset references.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJson;
using Welvavex.Base.Util;
using Welvavex.Base.UI;
using Welvavex.Base.NetWork;
using Welvavex.Base.Event;
using Welvavex.Base.Res;
using Welvavex.Base.Db;

using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI;

namespace Welvavex.Logic.UI.Frame
{
	public class DottChangeFormFrame : ChangeFormFrame,RoleListFrameFreshListener
	{
		/// <summary>
		/// Scroll list holding the enemy stage icons; created once in OnLoadFinished, filled in
		/// ShowListItem and released and nulled in OnRelease.
		/// </summary>
		private CommonList commonList = null;

		/// <summary>
		/// Holds an added reference on the frame prefab while its instantiated root is in use;
		/// released in OnRelease.
		/// </summary>
		private AssetRef frameAsset = null;

		/// <summary>
		/// Name-label prefab, loaded on the first FreshItem call and reused for every later stage
		/// item.
		/// </summary>
		private AssetRef enemyNameRef = null;

		private string prefabPath = "UI/Prefab/Layer_Background/GuardTowerEmbattle.prefab";

		public DottChangeFormFrame(int id):base(id)
		{

		}
		
		public virtual void FormBack(GameObject btnGo,UnityEngine.Object  obj,string command)
		{
			// Unhooks this frame from RoleListForBattle before leaving, so the role list stops
			// calling back into it.
			ClearRoleListListener();
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}
		
		public virtual void BackBottom(GameObject btnGo,UnityEngine.Object  obj,string command)
		{
			GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
		}
		
		public override void OnInitOnce()
		{
			
		}
		
		public override void OnActive()
		{	
			base.OnActive ();
			
			// Each handler added here is removed in OnDeactive with the same delegate; adding one
			// twice without a removal would make it fire twice per event.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormbackMenu] += this.FormBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eDottStartFight] += Fight;

			GUIEventMgr.funcs[(int)GUIFrameEventID.eClickDottEnemyItem] += ClickEnemy;
			//由于MakeRoleListItem 方法中用到了以下方法，需要提前加载
			SetRoleListListener();
			// Redraws the formation cards; it asserts and returns when the root is not loaded yet.
			LoadFormCard();
			//将需要的数据加载到列表中
			ShowListItem();
			
		}		
		public override void OnDeactive()
		{
			base.OnDeactive();
			
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormbackMenu] -= this.FormBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eDottStartFight] -= Fight;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eClickDottEnemyItem] -= ClickEnemy;

		}

		public override void OnLoadAsset()
		{
			IResFact.Inst ().LoadAssetAsync (prefabPath, this, "OnLoadFinished", true);
		}
		
		/// <summary>
		/// Its name is passed as a string to LoadAssetAsync in OnLoadAsset, so the two must stay in
		/// step.
		/// </summary>
		private void OnLoadFinished(string name,AssetRef asset)
		{
			frameAsset = asset;
			frameAsset.AddRef ();
			
			GameObject temp = UnityEngine.Object.Instantiate(asset.Asset ,Vector3.zero,Quaternion.identity) as GameObject ;
			SetRoot(temp);
			
			// The list is built only once; a later load reuses it and only reloads its asset.
			if(commonList == null)
			{
				InitCommonList();
			}
			
			if(commonList != null)
			{
				commonList.LoadListAssetRef(OnLoadListFinish, true);
			}
		}
		
		private void OnLoadListFinish(GameObject listGo)
		{
			// Both checks only assert and return, leaving the list camera with its previous
			// settings.
			if(null == listGo)
			{
				Logger.Assert(false," OnLoadListScroll:listGo is null!");
				return;
			}
			
			if(null == GetRoot())
			{
				Logger.Assert(false," Frame GetRoot() is Null! ");
				return;
			}
			
			if(commonList != null)
			{				
				commonList.FreshListCameraSetting(GetRoot ());
			}
		}
		
		public override void OnRelease()
		{
			base.OnRelease();
			
			if(frameAsset != null)
			{
				frameAsset.Release();
				frameAsset = null;
			}
			
			if(commonList != null)
			{
				commonList.Release();
				commonList = null;
			}

			if(enemyNameRef != null)
			{
				enemyNameRef.Release();
				enemyNameRef = null;
			}

		}

		/// <summary>
		/// 监听 RoleListFrameFreshListener和RoleListFrame
		/// </summary>
		private void SetRoleListListener()
		{
			// Without a root this returns silently, so freshListener stays unset until the next
			// activation.
			if(null == GetRoot())
				return;
			RoleListForBattle lFrame = GUIFrameMgrFactory.GetInstance().GetFrame(RoleListForBattle.FrameID) as RoleListForBattle;
			if(lFrame == null)
			{
				Logger.Assert(false," RoleListForBattle frame is needed for DottChangeFormFrame!");
				return;
			}
			// Registers this frame as RoleListFrameFreshListener; ClearRoleListListener sets the
			// same field back to null.
			lFrame.freshListener = this;
		}
		
		private void ClearRoleListListener()
		{
			RoleListForBattle lFrame = GUIFrameMgrFactory.GetInstance().GetFrame(RoleListForBattle.FrameID) as RoleListForBattle;
			if(lFrame == null)
			{
				Logger.Assert(false," RoleListForBattle frame is needed for DottChangeFormFrame!");
				return;
			}
			
			lFrame.freshListener = null;
		}


		/// <summary>
		/// Cards already in the glory formation get the select mask, flag and status text; other
		/// cards have all three cleared. Then the HP bars are redrawn. A role with no roleData
		/// leaves the item untouched.
		/// </summary>
		public void OnFreshCardListItem (GridContentUserData userData, GameObject itemGo)
		{
			if(null == itemGo)
			{
				Logger.Assert(false,"itemGo is null!  OnFreshCardListItem");
				return;
			}

			UserDataForCardList sUD = userData as UserDataForCardList;
			RoleData rd = sUD.roleData;
			if(rd == null)
			{
				return ;
			}
			cardIcon cardIcon = itemGo.GetComponent(typeof(cardIcon)) as cardIcon;
			if(null == cardIcon)
			{
				Logger.Assert(false," cardIcon is null for itemGo! ");
				return;
			}
			// GetFormTeams rebuilds the formation list from Formula_cs on each call, so membership
			// reflects the latest stored form.
			if(GetFormTeams().Contains(rd))
			{
				cardIcon.title_SelectMask.SetActive(true);
				cardIcon.status.text = Formula_cs.GetCardUsedByText((int)UnitBattleStatus.CardNotUsed);
				cardIcon.flag.gameObject.SetActive(true);
			}
			else
			{
				cardIcon.title_SelectMask.SetActive(false);
				cardIcon.status.text = string.Empty;
				cardIcon.flag.gameObject.SetActive(false);
			}

			FreshCardBlood(itemGo,rd);
		}

		public void OnSortCardListEnd (ref List<RoleData> sortRd)
		{
			if(null == sortRd)
			{
				Logger.Assert(false," OnSortedCardListEnd roleData list is Null! ");
				return;
			}
			// Sorts the caller's list in place with the glory ordering; nothing new is returned.
			sortRd.Sort(Formula_cs.SortedCardsByGlory);
		}

		public override void ChangeLegion (int index, RoleData rd,bool autoChange = false)
		{
			// The screen stays blocked until the reply arrives; the callback unblocks it for
			// success and failure alike.
			UIUtil.BlockScreenForWaiting(true);
			CTSsetGloryForm cs = new CTSsetGloryForm();
			// The card id goes out with the slot position: a card with id 12 put at slot 3 sends
			// CardIndex 12, ChangePos 3, and a null role sends CardIndex 0.
			cs.CardIndex = (rd == null)?0:rd.cardListData.id;
			cs.ChangePos = index;

			Logger.LogMsg("cardIndex :"+cs.CardIndex.ToString()+ " formPosId : "+index.ToString());
			SocketClient.ShareInstance().SendMsg(cs, delegate ( JsonObject jd) {
				
				
				UIUtil.BlockScreenForWaiting(false);
				STCsetGloryForm ret = new STCsetGloryForm();
				ret.Parse(jd);
				if(ret.code == ErrorCode.OK)
				{
					Logger.LogMsg(" STCsetGloryForm Succed! ");
					LocalUserData.GetInstance().GameActInstance.UpdateDottForm(ret.GloryForm);
					// With autoChange the local form is still updated, but the cards are not
					// reloaded.
					if(!autoChange)
					{
						LoadFormCard();
					}

				}
				else
				{
					// A failed change only reports the code through the "nethint" event; local
					// data stays as it was.
					EventSystem.Instance().DispatchEvent("nethint",ret.code);
				}
			});
		}
		
		protected  override ELogicErrorCode IsRoleDataInForm(UserDataForCardList udCard)
		{
			// Base checks run first, and their failure code is passed on unchanged.
			ELogicErrorCode err = base.IsRoleDataInForm(udCard);
			if(err != ELogicErrorCode.eSucceed)
			{
				return err;
			}

			if(null == udCard ||null == udCard.roleData)
			{
				return ELogicErrorCode.eSucceed;
			}
			CardBattleStatus st = LocalUserData.GetInstance().GameActInstance.GetCardDottStatusByCardId(udCard.roleData.cardListData.id);
			// A legion is dead only when hero and army HP are both 0; hero_hp 0 with am_hp 30
			// still passes as eSucceed.
			if(st.gForm.hero_hp == 0&& st.gForm.am_hp == 0)
			{
				err = ELogicErrorCode.eDottLegionAlreadyDead;
				Logger.LogWarning(" legion all dead! ");
			}
			
			return err;
		}

		/// <summary>
		/// 加入战斗
		/// </summary>
		private void Fight(GameObject btnGo,UnityEngine.Object obj, string command)
		{
			// Passes the current stage list to NetUpdateDottEnemyForms, then calls
			// OnGloryFightStartOk straight away.
			LocalUserData.GetInstance().GameActInstance.NetUpdateDottEnemyForms(LocalUserData.GetInstance().GameActInstance.GetCurAllTveStageInfo());

			OnGloryFightStartOk();
		}


		private void ClickEnemy(GameObject btnGo,UnityEngine.Object obj, string command)
		{
			// command is the stage id that FreshItem stores in the button's EventMsg; int.Parse
			// throws if it is not numeric.
			int tveStageId = int.Parse(command);
			IDottDetailBaseFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(EnemyDetailFrame.FrameID) as IDottDetailBaseFrame;
			if(null == frame)
			{
				Logger.Assert(false," detail is Null! ");
				return ;
			}
			// Set before ShowModal, because DottEnemyDetail reads the stage id while it activates.
			frame.SetdottStageId(tveStageId);
			GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eDottEnemyDetailFrame, true);
		}
		
		private void OnGloryFightStartOk()
		{
			// Battle data is filled in before the "battle" event is dispatched, so handlers of
			// that event see the Dott stage and energy.
			BattleData.GetInstance().SetStageInfo(ELevelType.eDott,LocalUserData.GetInstance().GameActInstance.GetCurDottStage(),LocalUserData.GetInstance().GameActInstance.playerBattleEnergy);
			StageHome.GetInstance().bHomeShowDott = true;
			EventSystem.Instance().DispatchEvent("battle", null);
		}

		protected override void SetRoleListFrameSelected(out Dictionary<int , RoleData> rdDic)
		{
			// Pre-selects in the role list the roles already in the glory formation.
			rdDic = Formula_cs.GetGloryFormRdDic();
		}
		

		public override void LoadFormCard()
		{
			ShowPlayerLegions();
		}

		/// <summary>
		/// 展示玩家军队
		/// </summary>
		private void ShowPlayerLegions()
		{
			// The base InitBattleTeam needs the loaded root, so a missing root only asserts.
			if(null == GetRoot())
			{
				Logger.Assert(false,this.GetType().ToString()+ " FrameRoot is null!!!");
				return;
			}

			int count = InitBattleTeam();
		}


		protected override List<RoleData> GetFormTeams()
		{
			return Formula_cs.GetGloryForms();
		}

		protected override void ReFreshCard(GameObject leGoRoot,RoleData rd )
		{
			// The base draw runs first; this override then retargets the card's button and adds
			// the HP bars.
			base.ReFreshCard (leGoRoot,rd);
			if(null == rd || null == rd.cardListData)
			{
				Logger.Assert(false," ReFreshCard:  RoleData rd Is Null!");
				return;
			}			
			
			BtnMonoHandler child = leGoRoot.GetComponentInChildren(typeof(BtnMonoHandler)) as BtnMonoHandler;
			// The first BtnMonoHandler under the card sends eFormFrameChangeTeam with the role's
			// page as its message.
			child.EventMsg = rd.page.ToString();
			child.eventID = GUIFrameEventID.eFormFrameChangeTeam;
			
			FreshCardBlood(leGoRoot,rd);

		}

		protected void FreshCardBlood(GameObject itemGo , RoleData rd)
		{
			
			SetActiveWithStates setActive = itemGo.GetComponentInChildren(typeof(SetActiveWithStates)) as SetActiveWithStates;
			// Switches the card's state holder to the Dott status view before the bars are set.
			setActive.SetStates((int)DottStatusStatesEnum.eShowDottStatus);

			
			CardBattleStatus tmpStatus =LocalUserData.GetInstance().GameActInstance.GetCardDottStatusByCardId(rd.cardListData.id);
			if(tmpStatus == null)
			{
				Logger.Assert(false," CardBattleStatus is Null! for cardListId:"+rd.cardListData.id.ToString());
			}
			else
			{
				// Stored values are percentages: hero_hp 75 gives a bar at 0.75.
				float bloodPer = tmpStatus.gForm.hero_hp*0.01f;
				float solPer = tmpStatus.gForm.am_num * 0.01f;
				
				RoleDataBloodSlider roleDataBloodSlider =  itemGo.GetComponentInChildren(typeof(RoleDataBloodSlider)) as RoleDataBloodSlider;
				// Cards without a RoleDataBloodSlider are skipped; a missing status only asserts
				// and leaves the bars unchanged.
				if(null != roleDataBloodSlider)
				{
					roleDataBloodSlider.SetHeroBlood(bloodPer);
					roleDataBloodSlider.SetSolBlood(solPer);
				}
			}
			
		}


		#region   DottCopy

		 /// <summary>
		/// 创建一个CommonList常用列表 初始化
		/// </summary>
		private void InitCommonList()
		{
			// Guarded so that a repeated call keeps the existing list and its loaded items.
			if(commonList == null)
			{
				commonList = new CommonList("UI/Prefab/Layer_Background/ReinforceRootScroll.prefab"
				                            ,"UI/Prefab/Icon/SquareSoldierCommon.prefab"
				                              ,"Anchor/View Camera"
				                              ,"Anchor/Offset"
				                              ,"Window/Bottom/TopLeft"
				                              ,"Window/Bottom/BottomRight");
			}
		}
		

		
		/// <summary>
		/// 增加队伍列表到CommonList
		/// </summary>
		private void ShowListItem()
		{
			List<tve_stage_info.tve_stage_info_data > tveList = LocalUserData.GetInstance().GameActInstance.GetCurAllTveStageInfo();
			GameObject singleItem = null;
			// Each stage becomes one list item, in the order GetCurAllTveStageInfo returns them.
			for(int i = 0, count = tveList.Count; i < count; i++)
			{
				tve_stage_info.tve_stage_info_data item = tveList[i];
				FreshItem(out singleItem,item,i);
				commonList.AddItem(singleItem,true);
			}
			
			UIAnchor anchor = commonList.GetScrollListRoot().transform.FindChild("Anchor").GetComponent(typeof(UIAnchor)) as UIAnchor;
			// Scales the list's Anchor child by the resolution scale on x and y, leaving z at 1.
			anchor.transform.localScale = new Vector3(assetResoType.resolutionScale.x,assetResoType.resolutionScale.y ,1);
		}
		
		/// <summary>
		/// The icon type follows the pve form: army_id set with hero_id 0 gives a soldier square,
		/// and a nonzero hero_id gives a hero card. The item then gets a wave label and a click
		/// target.
		/// </summary>
		private void FreshItem(out GameObject itemGo, tve_stage_info.tve_stage_info_data info, int index)
		{
			itemGo = null;
			List<tve_form_info.tve_form_info_data> tveFormList = Formula_cs.GetTveFormInfoById(info.form_id);
			// With no form rows this asserts and returns, leaving itemGo null.
			if(null == tveFormList || 0 >=  tveFormList.Count)
			{
				Logger.Assert(false," tve_form_info_data is Null! ");
				return ;
			}
		
			
			tve_form_info.tve_form_info_data tveItem = Formula_cs.GetTveFormShowIconByTveStage(info);
			Logger.Assert(null!= tveItem," fData is  null for tve_form_info");
			
			pve_form_info.pve_form_info_data pveItem = Formula_cs.GetPveFormInfoByTveForm(tveItem);
			if(null == pveItem)
			{
				Logger.Assert(false," pve_form_info_data is Null for GetPveFormInfoByTveForm tve_form_id:"+tveItem.id.ToString());
				return;
			}	
			
			if(pveItem.hero_id == 0 && pveItem.army_id != 0)
			{
				itemGo = UICommonUtil.MakeSoldierSquareIcon(pveItem,root,true,null);
			}
			else if(pveItem.hero_id != 0)
			{
				itemGo = UICommonUtil.MakeHeroCard(pveItem,root,null);
			}

			if(enemyNameRef == null)
			{
				// Loaded synchronously once; every later item clones the cached prefab.
				enemyNameRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareIconName.prefab", true);
			}
			Logger.Assert(null != enemyNameRef," enemyRef is Null! ");

			GameObject textName = UnityEngine.Object.Instantiate(enemyNameRef.Asset) as GameObject;
			Logger.Assert(null != textName ," enemyRef GameObject is Null! ");

			if(null != textName)
			{
				UILabel titleLabel = textName.GetComponentInChildren(typeof(UILabel)) as UILabel;
				if(null != titleLabel)
				{
					// The wave id fills the label's {0} placeholder: a text of "Wave {0}" with
					// wave_id 3 becomes "Wave 3".
					titleLabel.text = string.Format(titleLabel.text,info.wave_id.ToString());
				}
			}
			textName.transform.parent = itemGo.transform;
			// Once parented, the label is reset to unit scale at the item's origin.
			textName.transform.localScale = Vector3.one;
			textName.transform.localPosition = Vector3.zero;

			// Items without an "under" child keep their label but get no click handling.
			Transform boxTrans = itemGo.transform.FindChild("under");
			if(null == boxTrans)
			{
				return;
			}
			if(null == boxTrans.GetComponent(typeof(BtnMonoHandler)))
			{
				boxTrans.gameObject.AddComponent(typeof(BtnMonoHandler));
			}			
			BtnMonoHandler btnUp = boxTrans.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
			btnUp.eventID = GUIFrameEventID.eClickDottEnemyItem;
			// The stage id stored here is what ClickEnemy parses back out of command.
			btnUp.EventMsg = info.id.ToString();
			
			if(null == boxTrans.GetComponent(typeof(BoxCollider)))
			{
				// A collider is added when missing, because the button needs one to receive
				// clicks.
				boxTrans.gameObject.AddComponent(typeof(BoxCollider));
			}
			
		}

		#endregion
		
	}
}
