/*
 * Shows one Dott enemy stage as a modal: each activation draws up to five enemy icons, their HP
 * bars and the stage's gold and experience reward. The stage row comes from the base class through
 * the current stage id. The bars depend on whether that stage lies before, at or after the
 * player's current stage. frameMono, taken from the root once loading ends, draws the bars and the
 * title.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic;

namespace Welvavex.Logic.UI.Frame
{
	public class DottEnemyDetail: DottDetailBaseFrame
	{

		private DottEnemyDetailMono frameMono;

		/// <summary>
		/// Caps the enemies shown at five, matching the slots army1 to army5.
		/// </summary>
		private int MaxEnemyCount = 5;

		/// <summary>
		/// Filled with i+1, so loop index 0 maps to "Enemy/enemy_army/army1".
		/// </summary>
		private string enemyIconLocPath = "Enemy/enemy_army/army{0}";

		public DottEnemyDetail(int id):base(id)
		{
			prefabPath = "UI/Prefab/Layer_Background/TowerEnemyInfo.prefab";
		}

		public override void OnInitOnce()
		{
		}
		
		public override void OnActive()
		{	
			base.OnActive();

			FreshEnemyIcon();
			FreshAward();
		}		
		public override void OnDeactive()
		{
			base.OnDeactive();

		}

		protected override void OnLoadFinished (string name, AssetRef asset)
		{
			base.OnLoadFinished (name, asset);
			// Read right after the base has set the root; the bar code asserts when it is still
			// null.
			frameMono = GetRoot().GetComponent(typeof(DottEnemyDetailMono)) as DottEnemyDetailMono;
		}

		
		private void FreshEnemyIcon()
		{
			FreshIcon ();
			FreshBlood();
		}

		private void FreshAward()
		{
			if (null == GetRoot()) {
				Logger.Assert(false," FreshAward GetRoot() is Null! ");
				return ;
			}
			string basePath = "Reward/Reward";
			// Gold goes into the Reward/Reward1 slot and experience into Reward/Reward2.
			UICommonUtil.MakeGold(GetTveStageInfo().reward_gold,GetRoot().transform.FindChild(basePath+"1").gameObject);
			UICommonUtil.MakeExp(GetTveStageInfo().reward_exp,GetRoot().transform.FindChild(basePath+"2").gameObject);
		}

		private void FreshIcon()
		{
			if(null == GetRoot())
			{
				Logger.Assert(false," GetRoot() is Null! ");
				return ;
			}
			List<pve_form_info.pve_form_info_data> armList = Formula_cs.GetPveListByTveFormId(GetTveStageInfo().form_id);
			for(int i=0,endCtl = Mathf.Min(MaxEnemyCount ,armList.Count );i<endCtl;i++)
			{
				// Only units with an army but no hero get a soldier square; every other unit gets
				// a hero card.
				if(armList[i].hero_id == 0 && armList[i].army_id != 0)
				{
					UICommonUtil.MakeSoldierSquareIcon(armList[i],GetRoot().transform.FindChild(string.Format(enemyIconLocPath,(i+1))).gameObject,true,null);
				}
				else
				{
					UICommonUtil.MakeHeroCard(armList[i],GetRoot().transform.FindChild(string.Format(enemyIconLocPath,(i+1))).gameObject,null);
				}
			}
		}
		
		/// <summary>
		/// 显示怪兽的运程
		/// </summary>
		private void FreshBlood()
		{
			//当前的小怪已经被杀掉
			if(mDottStageId<LocalUserData.GetInstance().GameActInstance.GetCurDottStageId())
			{
				// With current stage 4, stage 2 shows empty bars (0), stage 4 shows server status
				// (-1) and stage 6 shows full bars (1).
				InitAllBlood(0);
			}
			//当前的小怪正在被杀掉
			else if(mDottStageId == LocalUserData.GetInstance().GameActInstance.GetCurDottStageId())
			{
				InitAllBlood(-1);
			}
			else 
			{
				InitAllBlood(1);
			}

			if(Logger.Assert(null != frameMono,"DottEnemyDetail frameMono is Null! "))
			{
				// The title shows the stage's wave id.
				frameMono.titleStr = GetTveStageInfo().wave_id.ToString();
				frameMono.Fresh();
			}
		}
		/// <summary>
		/// 初始化 显示所有的血，如果hpPer为-1 则显示从服务器u上获取的怪物状态
		/// </summary>
		/// <param name="hpPer">Hp per.</param>
		private void InitAllBlood(int hpPer)
		{
			// 0 empties both bars. -1 with a non-empty server list reads that unit's stored
			// percentages. Any other case keeps the starting value 1, so -1 with no server data
			// shows full bars.
			List<pve_form_info.pve_form_info_data> armList = Formula_cs.GetPveListByTveFormId(GetTveStageInfo().form_id);
			UISlider bloodSlider = null;
			float sloPer = 1;
			float heroPer = 1;

			for(int i=0,endCtl = Mathf.Min(MaxEnemyCount ,armList.Count );i<endCtl;i++)
			{
				if(hpPer == 0)
				{
					sloPer = 0;
					heroPer = 0;
				}
				else if(hpPer == -1 && null != LocalUserData.GetInstance().GameActInstance.GetEnemyFormStatus()
				        && 0 < LocalUserData.GetInstance().GameActInstance.GetEnemyFormStatus().Count)
				{
					Logger.Assert(false," InitAllBlood:"+armList.Count +" i:" +i.ToString());
					// Assumes the server status list has at least as many entries as the shown
					// units; the check above only tests that it is not empty. The values are
					// read as percentages, so am_num 50 gives 0.5.
					sloPer =LocalUserData.GetInstance ().GameActInstance.GetEnemyFormStatus()[i].gForm.am_num*0.01f;
					heroPer =LocalUserData.GetInstance ().GameActInstance.GetEnemyFormStatus()[i].gForm.hero_hp*0.01f;
				}
				if(Logger.Assert(null != frameMono,"DottEnemyDetail frameMono is Null! "))
				{
					// Passes the unit's slot index with the hero value first and the soldier value
					// second.
					frameMono.SetOneEnemyBlood(i,heroPer,sloPer);
				}
			}
		}
	}
}
