/*
 * Base for the Dott detail modals: subclasses set prefabPath, OnLoadAsset loads it asynchronously,
 * and OnLoadFinished instantiates it as the root and keeps a reference on the asset until
 * OnRelease. The chosen stage id is set from outside through SetdottStageId. GetStageInfo and
 * GetTveStageInfo use that id to look up the enemy data and its stage row.
 */
using UnityEngine;
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Base.Db;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;

using Welvavex.Logic;

namespace Welvavex.Logic.UI.Frame
{
	public class DottDetailBaseFrame :GUIFrameDefaultImpl , IDottDetailBaseFrame
	{
		/// <summary>
		/// Stays 0 until SetdottStageId is called; every stage lookup in this class goes through
		/// it.
		/// </summary>
		protected int mDottStageId = 0;

		protected AssetRef frameAsset = null;
		
		protected string prefabPath = string.Empty;

		public DottDetailBaseFrame(int id):base(id)
		{
		}
		
		public virtual void FormBack(GameObject btnGo,UnityEngine.Object  obj,string command)
		{
			//只是禁用这个一直活跃的Modal面板，不做Frame间的切换
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDottEnemyDetailFrame, true);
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
			base.OnActive();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eDottDetailBackMenu] += this.FormBack;


		}		
		public override void OnDeactive()
		{
			base.OnDeactive();
			GUIEventMgr.funcs [(int)GUIFrameEventID.eDottDetailBackMenu] -= this.FormBack;

		}
		
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished", true);
		}
		
		/// <summary>
		/// Subclasses that read components off the root must call this first, since the root is set
		/// here.
		/// </summary>
		protected virtual void OnLoadFinished(string name, AssetRef asset)
		{
			frameAsset = asset;
			frameAsset.AddRef ();
			
			GameObject temp = UnityEngine.Object.Instantiate(asset.Asset ,Vector3.zero,Quaternion.identity) as GameObject ;			
			SetRoot(temp);
			
		}

		public override void OnRelease()
		{
			base.OnRelease ();
			
			if(frameAsset !=null)
			{
				frameAsset.Release();
				frameAsset = null;
			}
		}
		
		
		protected DottEnemyData GetStageInfo()
		{

			 DottEnemyData   stageinfo  = LocalUserData.GetInstance().GameActInstance.GetDottEnemy(mDottStageId);
			return stageinfo;
		}

		protected tve_stage_info.tve_stage_info_data GetTveStageInfo()
		{
			// Looks the stage up again on each call and casts its data to the tve stage row.
			return  (tve_stage_info.tve_stage_info_data)GetStageInfo().GetData();

		}

		public int GetdottStageId()
		{
			return mDottStageId;
		}
		
		public void SetdottStageId(int v)
		{
			mDottStageId = v;
		}
	}
}
