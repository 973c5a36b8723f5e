/*
 * A lazily created singleton turns game events into on-screen and audio feedback: camera shakes
 * and close-ups, scene and UI effect prefabs, floating numbers, combo counts, sounds and animation
 * playback. The event handlers cast the incoming EventDataBase to their concrete event type and
 * then call the public helpers such as PlaySceneEffect, PlayFlyText, CameraShake and PlayAudio.
 * Battle handlers are attached by RegisterForBattle and detached by UnregisterForBattle, and home
 * handlers by the matching home pair, so callers must balance each pair. Hit throttling, the
 * delayed second hit burst, the reinforcement splash and the battle-start callback all keep their
 * state in instance fields between an event and a later timer callback. Skill damage numbers are
 * split into several smaller pops by Event_FlyNumShow objects, which stay in eventSkillFlyNumList
 * until their timer finishes.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.Event;
using Welvavex.EffectNumber;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.Stage;
using Welvavex.Logic.TimeClock;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using UnityEngine;
using Welvavex.Logic.CoDef;
using Welvavex.Base.UI;
using Welvavex.Base.Time;
using Welvavex.Base.MLan;
using Welvavex.Base.Util;

namespace Welvavex.Logic
{
	public class EffectPlayCenter
	{
		/// <summary>
		/// Holds where the second region-hit burst should appear. OnRegionBehitTimerCB reads it
		/// when its timer fires, so a later hit during that wait overwrites it.
		/// </summary>
		private UnityEngine.Vector3 hitEffect2Pos = UnityEngine.Vector3.zero;
		/// <summary>
		/// Holds the last reinforcement event. ShowSplash reads it, and so does OnSplashCb after
		/// the splash lifetime has passed.
		/// </summary>
		private Event_ReinForce eventR;
		/// <summary>
		/// Holds the current role-hit event, because StartBeHitTimer reads it instead of taking a
		/// parameter.
		/// </summary>
		private Event_RoleBeHit beHitData;
		private Event_BattleStart battleStartData;

		/// <summary>
		/// Maps each flag object to the id of its running hit-throttle timer, or to -1 once that
		/// timer has fired. Entries are reset here but never removed.
		/// </summary>
		private Dictionary<GameObject, int> timerDic = new Dictionary<GameObject, int>();
		public Transform subCubeTran;
		public FollowTargetCamera ftc;
		public string subCubePath = "sub_Cube";
		public string onStep2End = "Step2End";
		public string onBackToNormalEnd = "BackToNormalEnd";
		public int step1Time = 1000;
		public int closeUpWaitingTime = 2000;
		public float step2Time = 0.8f;
		public float backTime = 0.3f;
		private static EffectPlayCenter instance;
		public int tempTimeId = -1;

		/// <summary>
		/// Holds the fly-number sequences that are still running. Each one removes itself once its
		/// pops are done.
		/// </summary>
		public List<EffectPlayCenter.Event_FlyNumShow> eventSkillFlyNumList = new List<EffectPlayCenter.Event_FlyNumShow>();


		/// <summary>
		/// Shows one skill damage or heal value as a series of equal smaller floating numbers on a
		/// timer, instead of one big number.
		/// </summary>
		public class Event_FlyNumShow
		{
			private EPlayerSide skillFlyNumPlayerSide;
			private EFlyType flyType;
			private Vector3 locGoPos = Vector3.zero;
			private int per;
			private int flyTimes;
			private int tempFlyTimerId = -1;

			/// <summary>
			/// Works out how many pops to show (flyTimes, at most 6) and the value of each pop
			/// (per). Then, after a short buffer timer, it starts the timer that shows the pops.
			/// Example for num -30: the loop runs flyTimes through 1..6, giving per values 30, 15,
			/// 10, 7, 6, 5. The result is six pops of -5. Integer division drops any remainder, so
			/// 3 gives two pops of +1. A num of -1, 0 or 1 leaves flyTimes at 0, and nothing is
			/// shown.
			/// </summary>
			public void BeginFlyNum( EventDataBase data )
			{
				Event_FlyNum eventData = (Event_FlyNum)data;
				
				skillFlyNumPlayerSide = eventData.heroPlayerSide;
				// The position is captured once, so the numbers stay where the object was even if
				// it moves or is destroyed later.
				locGoPos = eventData.locGo.transform.position;
				flyType = eventData.flyType;
				
				int num = eventData.num;
				int abeNum = 1;
				if ( num < 0 )
				{
					abeNum = -1;
				}
				per = Mathf.Abs( num );	
				// The loop checks flyTimes before incrementing it, so it can reach 6 but no
				// higher.
				while ( per > 1 && flyTimes <= 5 )
				{
					flyTimes++;
					per = num * abeNum / flyTimes;
				}
				
				// The sign was removed for the division and is restored here, so a negative num
				// gives negative pops.
				per *= abeNum;

				//buffer
				Void_Void timeCB = BufferTimer;
				TimerFactory.GetInstance().Create( 100, timeCB, out tempFlyTimerId, false, true, false );
				TimerFactory.GetInstance().Start( tempFlyTimerId );	
			}

			/// <summary>
			/// Replaces tempFlyTimerId with the id of the 300 timer. The Remove call in SkillFlyNum
			/// therefore targets this timer, not the 100 one.
			/// </summary>
			private void BufferTimer()
			{
				Void_Void timeCB = SkillFlyNum;
				TimerFactory.GetInstance().Create( 300, timeCB, out tempFlyTimerId, true, true, false );
				TimerFactory.GetInstance().Start( tempFlyTimerId );	
			}

			/// <summary>
			/// Each call shows one pop and counts flyTimes down. The call after the last pop
			/// removes the timer and drops this object from the owner's list. A captured position
			/// of exactly Vector3.zero also ends the sequence at once.
			/// </summary>
			private void SkillFlyNum()
			{
				if ( Vector3.zero == locGoPos || 0 >= flyTimes ) 
				{
					//dead
					TimerFactory.GetInstance().Remove( tempFlyTimerId );

					if( EffectPlayCenter.GetInstance().eventSkillFlyNumList.Contains(this ) ) 
					{
						EffectPlayCenter.GetInstance().eventSkillFlyNumList.Remove(this);
					}

					return;
				}

				flyTimes--;

				FlyNumParam param = new FlyNumParam();
				param.flyType = flyType;
				// Positive values get an explicit plus sign. Negative values already carry a minus
				// from ToString.
				param.numStr = per > 0 ? "+" + per.ToString( ) : per.ToString( );
				param.locGoPos = locGoPos;
				param.imme = true;
				EffectPlayCenter.GetInstance().PlayFlyText(param);
			}
		}
		
		/// <summary>
		/// Static, so the effect cache in cacheEffect is filled at most once per process, even
		/// across ShutDown and a new instance.
		/// </summary>
		private static bool first = true;
		/// <summary>
		/// Builds the instance on first use. After ShutDown clears it, the next call builds a fresh
		/// instance.
		/// </summary>
		public static EffectPlayCenter GetInstance() 
		{
			if ( instance == null ) 
			{
				instance = new EffectPlayCenter();
			}

			return instance;
		}
		
		public EffectPlayCenter() 
		{
			// Registered in the constructor, so the first GetInstance call wires effect event 522.
			// ShutDown unregisters this handler and clears the static field.
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eEffectEvent, OnReceiveEffectEvnt );
		}
		
		public void ShutDown() 
		{
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eEffectEvent, OnReceiveEffectEvnt );
			instance = null;
		}

		//摇镜头
		public void CameraShake( string animName = "" ) 
		{
			if ( string.IsNullOrEmpty( animName ) ) 
			{
				animName = "ShakeRotate";
			}

			Camera cam = StageMgr.GetInstance().GetMainCamera();
			Animation anim = cam.GetComponentInChildren( typeof(Animation) ) as Animation;
			
			if ( null != anim && !anim.IsPlaying( "FovFocus" ) ) 
			{
				anim.Play( animName );
			}
		}
		
		//特写
		public void CameraCloseShot( GameObject desGo, bool beBack = true ) 
		{
			FollowTargetCamera ftc = StageBattleFactory.GetCurStageBattle().GetCameraParentComp( typeof(FollowTargetCamera) ) as FollowTargetCamera;

			if ( null != ftc ) 
			{
				if ( beBack ) 
				{
					ftc.CloseUp( desGo, OnCloseUpEnd, "Back", 1.0f );
				}
				else 
				{
					ftc.CloseUp( desGo, OnCloseUpEnd, string.Empty, 1.0f );
				}
			}
		}

		/// <summary>
		/// Resets the follow camera first, then moves it to desGo while looking at goLookAt over
		/// the given time.
		/// </summary>
		public void CameraCloseToSpGo( GameObject desGo, GameObject goLookAt, float time = 1f )
		{
			FollowTargetCamera ftc = StageBattleFactory.GetCurStageBattle().GetCameraParentComp( typeof(FollowTargetCamera) ) as FollowTargetCamera;
			
			if ( null != ftc ) 
			{
				ftc.ReSet();
				ftc.LookAtOtherAndMoveGO( desGo, goLookAt, false, true, true, time, null, true );
			}
		}

		/// <summary>
		/// Only the "Back" key triggers a return move, taking 0.5. Any other key is ignored.
		/// </summary>
		private void OnCloseUpEnd( string endKey )
		{
			switch ( endKey ) 
			{
				case "Back":
					FollowTargetCamera ftc = StageBattleFactory.GetCurStageBattle().GetCameraParentComp( typeof(FollowTargetCamera) ) as FollowTargetCamera;

					if ( null != ftc ) 
					{
						ftc.CloseUpBack( 0.5f, null );
					}
					break;
			}
		}

		//播放某个界面启动动画
		public void PlayGUIAnim( GameObject desGo, string clipName ) 
		{
			if ( null == desGo ) 
			{
				return;
			}

			Animation anim = desGo.GetComponentInChildren( typeof(Animation) ) as Animation;
			
			if ( null == anim ) 
			{
				return;
			}

			AnimationClip clip = anim.GetClip( clipName );
			
			if ( null == clip ) 
			{
				return;
			}
			
			anim.Play( clipName );
		}
		
		/// <summary>
		/// An empty clip name stops every clip on the Animation, not just one.
		/// </summary>
		public void StopGUIAnim( GameObject desGo, string clipName = "" ) 
		{
			if ( null == desGo ) 
			{
				return;
			}
			
			Animation anim = desGo.GetComponentInChildren( typeof(Animation) ) as Animation;
			
			if ( null == anim ) 
			{
				return;
			}
			
			if ( string.IsNullOrEmpty( clipName ) ) 
			{
				anim.Stop(  );
			}
			else 
			{
				anim.Stop( clipName );
			}
		}
		
		//播放连击效果
		public void PlayCombo( int maxNum ) 
		{
			ComboNumMgr.GetInstance().Combo( maxNum );
		}

		//播放飘字
		public void PlayFlyText( FlyNumParam param ) 
		{
			FlyNumMgr.GetInstance().Fly( param );
		}

		//cache特效
		public void cacheEffect() 
		{
			if ( first ) 
			{
				string[] caches = {
					"Effect/FX_606_Execute.prefab",
					"Effect/FX_510_Execute.prefab",
					"Effect/FX_509_Execute.prefab",
					"Effect/FX_505_Execute.prefab",
					"Effect/FX_604_Execute.prefab",
					"Effect/FX_UI_destory.prefab",
					"Effect/brickSplash.prefab",
					"Effect/region_behit.prefab",
					"Effect/FX_UI_enemyAppear.prefab",
					"Effect/baodian.prefab",
					"Role/Prefab/TowerOverEffect.prefab",
					"Role/Prefab/FlyNum.prefab"
				};
				
				for ( int i = 0, max = caches.Length; i < max; i++ ) 
				{
					Welvavex.Base.Res.AssetRef aAssetRef = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately( caches[ i ], true );
					aAssetRef.AddRef();
					UnityEngine.Object.Instantiate( aAssetRef.Asset, new Vector3( 10000, 10000, 10000 ), Quaternion.identity );
				}
                first = false;
			}
		}
		
		//播放场景特效(无音效)
		public GameObject PlaySceneEffect( string prefabName, Vector3 desPos, float scalePercent = 0f ) 
		{
			Camera main = StageMgr.GetInstance().GetMainCamera();

			if ( null == main ) 
			{
				return null;
			}
			
			Vector3 srcPos = main.transform.position;
			Vector3 resultPos = desPos + ( srcPos - desPos ) * scalePercent;

			Welvavex.Base.Res.AssetRef aAssetRef = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately( prefabName, true );
			
			if ( null == aAssetRef || null == aAssetRef.Asset ) 
			{
				return null;
			}
			
			GameObject effectGo = UnityEngine.Object.Instantiate( aAssetRef.Asset ) as GameObject;
			effectGo.transform.position = resultPos;

			// Only prefabs carrying NcAutoDestruct get the asset reference and release callback.
			// Without that component, this method does not release the loaded asset.
			NcAutoDestruct nad = effectGo.GetComponent( typeof(NcAutoDestruct) ) as NcAutoDestruct;
			
			if ( null != nad ) 
			{
				nad.SetReleaseInfo( aAssetRef, ReleaseSceneEffectAsset );
			}
			
			return effectGo;
		}

		//播放界面特效(无音效)
		public GameObject PlayUIEffect( string prefabName ) 
		{
			int effectFrameID = (int)GUIFrameID.eUIEffectFrame;
			UIEffectFrame effectFrame = GUIFrameMgrFactory.GetInstance().GetFrame( effectFrameID ) as UIEffectFrame;
			
			if ( null == effectFrame ) 
			{
				effectFrame = GUIFrameMgrFactory.GetInstance().BuildFrame<UIEffectFrame>( effectFrameID, GUIAssetType.EResoType.EGAT_AUTO_SCALE );
			}
			
			if ( effectFrame.IsActive() ) 
			{
				GUIFrameMgrFactory.GetInstance().Deactive( effectFrameID, true );
			}
			
			GUIFrameMgrFactory.GetInstance().Active( effectFrameID );
			effectFrame.prefabName = prefabName;
			
			return effectFrame.GetRoot();
		}
		
		//放大粒子
		public void ScaleParticle( GameObject effectGo, float scale ) 
		{
			//参数检查
			if ( null == effectGo || 0 >= scale) 
			{
				return;
			}
			ParticleScaler ps = effectGo.GetComponent( typeof(ParticleScaler) ) as ParticleScaler;
			
			if ( null != ps ) 
			{
				ps.particleScale = scale;
			}
		}
		
		//释放场景特效资源
		void ReleaseSceneEffectAsset( System.Object aAssetRef ) 
		{
			Welvavex.Base.Res.AssetRef aRef = (Welvavex.Base.Res.AssetRef)aAssetRef;
			if ( aRef != null ) 
			{
				aRef.Release( );
			}
		}
		
		public void PlayMoveableEffect( string prefabName, Vector3 srcPos, Vector3 desPos ) 
		{
		}
		
		//播放 音效(音效)
		public void PlayAudio( string resName ) 
		{
			SoundMgr.GetInstance().Play( resName );
		}
		
		public void PlayShaderEffect( GameObject desGo, string shader ) 
		{
		}
		
		/// <summary>
		/// Activates the blood frame if it is hidden. Otherwise it restarts the blood effect on the
		/// frame that is already showing.
		/// </summary>
		public void PlayScreenEffect(  ) 
		{
			BloodFrame bf = GUIFrameMgrFactory.GetInstance().GetFrame( (int)GUIFrameID.eBloodFrame ) as BloodFrame;

			if ( !bf.IsActive() )
			{
				GUIFrameMgrFactory.GetInstance().Active( (int)GUIFrameID.eBloodFrame );
			}
			else
			{
				bf.StartBlood();
			}
		}

		/// <summary>
		/// Stays silent once OnEventBattEndClear has set the end state to eEndOver.
		/// </summary>
		public void PlaySeSound( string name ) 
		{
			if ( Event_BattleEndClear.endState != EEvent_BattleEndState.eEndOver) 
			{
				SoundMgr.GetInstance().Play( name );
			}
		}

		//注册战室监听消息
		public void RegisterForBattle() 
		{
			//遍历所有事件并监听
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eCombo, OnEvent_Combo );
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eLegionAttackStart, OnEvent_LegionAttackStart );
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eLegionAttacked, OnEvent_LegionAttacked );
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eLegionMoveStart, OnEvent_LegionMoveStart );
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eBasecampBroken, OnEvent_BasecampBroken );
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eBasecampAttacked, OnEvent_BasecampAttacked );
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eRoleBeHit, OnEvent_RoleBeHit );
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eLegionBeHit, OnEvent_LegionBeHit );
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eRoleBeHeal, OnEvent_RoleBeHeal );
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eLevelupNEvolve, OnEvent_TowerOrRoleLevelupOrEvolve );
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eBattleStart , OnEvent_BattleStart );
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eBuildingDown , OnBuildingDown);
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eBattleEndClear , OnEventBattEndClear);
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eSkillDamageFlyNum , OnEventFlyNum);
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eEvent_TeamRealFight , OnLegionRealFight);
		}

		//注销战室监听消息
		public void UnregisterForBattle() 
		{
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eCombo, OnEvent_Combo );
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eLegionAttackStart, OnEvent_LegionAttackStart );
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eLegionAttacked, OnEvent_LegionAttacked );
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eLegionMoveStart, OnEvent_LegionMoveStart );
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eBasecampBroken, OnEvent_BasecampBroken );
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eBasecampAttacked, OnEvent_BasecampAttacked );
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eRoleBeHit, OnEvent_RoleBeHit );
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eLegionBeHit, OnEvent_LegionBeHit );
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eRoleBeHeal, OnEvent_RoleBeHeal );
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eLevelupNEvolve, OnEvent_TowerOrRoleLevelupOrEvolve );
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eBattleStart , OnEvent_BattleStart );
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eBuildingDown , OnBuildingDown);
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eSkillDamageFlyNum , OnEventFlyNum);
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eBattleEndClear, OnEventBattEndClear );
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eEvent_TeamRealFight , OnLegionRealFight);
		}
		
		//注册基地监听消息
		public void RegisterForHome() 
		{
			IEventFactory.GetInstance().RegisterEvent( (int)EEventID.eLevelupNEvolve, OnEvent_TowerOrRoleLevelupOrEvolve );
		}
		
		//注销基地监听消息
		public void UnregisterForHome() 
		{
			IEventFactory.GetInstance().UnregisterEvent( (int)EEventID.eLevelupNEvolve, OnEvent_TowerOrRoleLevelupOrEvolve );
		}

		//播放3D对象动画
		public void Play3DRoleAnim( GameObject role, string name, bool loop = false, bool blend = false, float animTime = 0 ) 
		{
			Animation anim = role.transform.FindChild("Root").GetComponent(typeof(Animation)) as Animation;

			string clipName = name;
			if ( null == anim ) 
			{
				return;
			}
			if ( null == anim[clipName] ) 
			{
				return;
			}
			if ( !loop ) 
			{
				anim[clipName].wrapMode = WrapMode.Once;
			}
			else 
			{
				anim[clipName].wrapMode = WrapMode.Loop;
			}
			if ( animTime > 0 ) 
			{
				float clipLength = anim[clipName].length;
				if( animTime != clipLength )
				{
					anim[clipName].speed = clipLength / Mathf.Abs(animTime);
				}

			}
			if ( blend ) 
			{
				// Blend mixes the clip in without stopping others, whereas Play stops the other
				// clips in the same layer.
				anim.Blend( clipName );
			}
			else 
			{
				anim.Play( clipName );
			}
		}
		
		//--事件--
		//全局combo数
		void OnEvent_Combo( EventDataBase data ) 
		{
			// A mismatched event type throws at this direct cast, so the assertion below only
			// catches null data.
			Event_Combo eventData = (Event_Combo)data;
			
			if ( !Logger.Assert( null != eventData, "error! Event_Combo data not match!" ) ) 
			{
				return;
			}
			
			PlayCombo( eventData.comboNum );
		}

        void OnEvent_LegionAttackStart( EventDataBase data ) 
		{
			Event_LegionAttackStart eventData = (Event_LegionAttackStart) data;

			if ( !Logger.Assert( null != eventData, "error! Event_LegionAttackStart data not match!" ) ) 
			{
				return;
			}
			//摇镜头
			CameraShake();
			// The brick splash lands midway between the two legions but at posA's height. For
			// example, posA (0,1,0) and posB (4,3,2) give (2,1,1).
			Vector3 resultPos = ( eventData.posA + eventData.posB ) / 2f;
			resultPos.y = eventData.posA.y;
			PlaySceneEffect( "Effect/brickSplash.prefab", resultPos );
		}

		void OnEvent_LegionMoveStart( EventDataBase data ) 
		{
			Event_LegionMoveStart eventData = (Event_LegionMoveStart) data;

			if ( !Logger.Assert( null != eventData, "error! Event_LegionAttackStart data not match!" ) ) 
			{
				return;
			}
			// Stopping with no clip name halts all animation on both legion icons.
			StopGUIAnim( eventData.iconGoA );
			StopGUIAnim( eventData.iconGoB );
			
			PlayAudio( eventData.sound_effect_name );
		}

		void OnEvent_LegionAttacked( EventDataBase data ) 
		{
			Event_LegionAttacked eventData = (Event_LegionAttacked) data;

			if ( !Logger.Assert( null != eventData, "error! Event_LegionAttackStart data not match!" ) ) 
			{
				return;
			}
			PlaySceneEffect( "Effect/brickSplash.prefab", eventData.pos );
		}

		void OnEvent_BasecampBroken( EventDataBase data ) 
		{
			Event_BasecampBroken eventData = (Event_BasecampBroken) data;

			if ( !Logger.Assert( null != eventData, "error! Event_LegionAttackStart data not match!" ) ) 
			{
				return;
			}
			//基地摄像机特写
			GameObject toGo = null;

			// For player B the tower's explode step runs first, and the camera then targets the
			// object returned by GetNewGo. For the other side it targets the basecamp itself. In
			// both cases it moves to the target's "CamLoc" child over 1.
			if ( eventData.playerSide == EPlayerSide.ePlayerB ) 
			{
				Transform towerTrans = eventData.basecampGo.transform;
				TowerExplor towerExplorComp = towerTrans.GetComponent( typeof(TowerExplor) ) as TowerExplor;
				
				if ( null != towerExplorComp ) 
				{
					towerExplorComp.Boooo();
					toGo = towerExplorComp.GetNewGo();
				}
			}
			else 
			{
				toGo = eventData.basecampGo;
			}
			CameraCloseToSpGo( toGo.transform.FindChild( "CamLoc" ).gameObject, toGo , 1);

		}

		void OnEvent_BasecampAttacked( EventDataBase data ) 
		{
			Event_BasecampAttacked eventData = (Event_BasecampAttacked) data;

			if ( !Logger.Assert( null != eventData, "error! Event_LegionAttackStart data not match!" ) ) 
			{
				return;
			}
			//摇镜头
			CameraShake();
			PlayScreenEffect();
		}

		void OnEvent_RoleBeHit( EventDataBase data ) 
		{
			// Stored in a field because StartBeHitTimer reads it.
			beHitData = (Event_RoleBeHit) data;

			if ( !Logger.Assert( null != beHitData, "error! Event_RoleBeHit data not match!" ) ) 
			{
				return;
			}
			//播放飘字
			if ( beHitData.fly_num ) 
			{
				if ( null != beHitData.roleGo ) 
				{
					FlyNumParam param = new FlyNumParam( );
					param.locGo = beHitData.roleGo;
					param.flyType = beHitData.bloodColor;
					param.numStr = beHitData.fly_num_text;
					PlayFlyText( param );
				}
			}
			else if ( StartBeHitTimer()  )
			{
				Vector3 pos = beHitData.flagGo.transform.position;

				Vector3 pos1 = pos + beHitData.flagGo.transform.right * 2f;
				hitEffect2Pos = pos + beHitData.flagGo.transform.right * -2f;
				
				PlaySceneEffect( "Effect/region_behit.prefab", pos1 );
				
				int timerId = 0;
				Void_Void timeCB = OnRegionBehitTimerCB;
				TimerFactory.GetInstance().Create( 500, timeCB, out timerId, false, false, true ); 
				TimerFactory.GetInstance().Start( timerId );
			}
		}
		
		/// <summary>
		/// Allows one region-hit effect per flag per interTime. It starts a timer whose callback
		/// marks the flag idle again (-1), records the timer id in both the event and timerDic, and
		/// returns true. It returns false while that flag's timer is still pending.
		/// </summary>
		public bool StartBeHitTimer()
		{
			if( !timerDic.ContainsKey( beHitData.flagGo ) || timerDic[beHitData.flagGo] == -1 )
			{
				GameObject flagGo = beHitData.flagGo;
				// Captures a local copy of the flag, so the callback clears the right entry even
				// after beHitData has been replaced by a later hit.
				Void_Void bhtCB = () => OnBeHitTimerCallBack( flagGo );
				TimerFactory.GetInstance().Create( beHitData.interTime, bhtCB, out beHitData.beHitTimerId, false, false, false ); 
				TimerFactory.GetInstance().Start( beHitData.beHitTimerId );

				if( timerDic.ContainsKey( beHitData.flagGo ) )
				{
					timerDic[beHitData.flagGo] = beHitData.beHitTimerId;
				}
				else
				{
					timerDic.Add( beHitData.flagGo, beHitData.beHitTimerId );
				}
				return true;
			}
			return false;

		}
		
		/// <summary>
		/// Adds the -1 entry if the flag is missing, so the next StartBeHitTimer call for that flag
		/// always succeeds.
		/// </summary>
		private void OnBeHitTimerCallBack( GameObject flagGo )
		{
			if( !timerDic.ContainsKey( flagGo ) )
			{
				timerDic.Add( flagGo, -1 );
			}
			else
			{
				timerDic[flagGo] = -1;
			}
		}

		private void OnRegionBehitTimerCB(  ) 
		{
			PlaySceneEffect( "Effect/region_behit.prefab", hitEffect2Pos );
		}
		
		/// <summary>
		/// Shakes the legion icon and, when requested, shows a non-immediate floating number
		/// carrying the event's showNumType.
		/// </summary>
		void OnEvent_LegionBeHit( EventDataBase data )
		{
			Event_LegionBeHit eventData = (Event_LegionBeHit) data;
			
			PlayGUIAnim( eventData.flagGo, "LegionIconShake" );
			
			if ( eventData.fly_num ) 
			{
				FlyNumParam param = new FlyNumParam( );
				param.locGo = eventData.flagGo;
				param.flyType = eventData.bloodColor;
				param.numStr = eventData.fly_num_text;
				param.imme = false;
				param.showNumType = eventData.showNumType;
				
				PlayFlyText( param );
			}
		}

		void OnEvent_RoleBeHeal( EventDataBase data ) 
		{
			Event_RoleBeHeal eventData = (Event_RoleBeHeal) data;

			if ( !Logger.Assert( null != eventData, "error! Event_RoleBeHeal data not match!" ) ) 
			{
				return;
			}
			
			if ( null != eventData.roleGo ) 
			{
				FlyNumParam param = new FlyNumParam( );
				param.locGo = eventData.roleGo;
				param.flyType = eventData.bloodColor;
				param.numStr = eventData.fly_num_text;

				PlayFlyText( param );
			}
		}

		void OnEvent_TowerOrRoleLevelupOrEvolve( EventDataBase data ) 
		{
			Event_TowerOrRoleLevelupOrEvolve eventData = (Event_TowerOrRoleLevelupOrEvolve) data;

			// The effect is spawned at the origin and then parented. Setting the parent keeps the
			// world transform, so the local position and scale are assigned afterwards to place it
			// relative to root_transform.
			GameObject effectGo = PlaySceneEffect( eventData.effect_name, Vector3.zero );
			effectGo.transform.parent = eventData.root_transform;
			effectGo.transform.localPosition = eventData.pos;
			effectGo.transform.localScale = Vector3.one;
		}

		void OnEvent_BattleStart(EventDataBase data)
		{
			Event_BattleStart eventData = (Event_BattleStart) data;
			// Kept so that StartStep, which reads this field, can run later as well as now.
			battleStartData = eventData;

			if ( null != eventData.cameraRoot )
			{
				StartStep();
			}

		}

		/// <summary>
		/// Reads battleStartData, which only OnEvent_BattleStart sets, so it needs a battle-start
		/// event to have arrived first.
		/// </summary>
		public void StartStep()
		{
			if( battleStartData.onBacktToNormalEndCb != null )
			{
				battleStartData.onBacktToNormalEndCb();
			}
		}

		public void OnBuildingDown(EventDataBase data )
		{
			Event_BuildingDown eventData = (Event_BuildingDown) data;

			Vector3 pos = eventData.buildingPos;
			pos.y = 12f;
			int timeId = -1;

			// The over-effect callback runs only when the event supplies one, after
			// timeOfOverEffect.
			if ( null != eventData.TimerCb ) 
			{
				TimerFactory.GetInstance().Create( eventData.timeOfOverEffect, eventData.TimerCb, out timeId, false, false, true );
				TimerFactory.GetInstance().Start( timeId );
			}
			//播放残声
			SoundMgr.GetInstance().StopBattleSE();
			SoundMgr.GetInstance().Play( "SE_17.ogg" );
		}

		public void OnEventBattEndClear( EventDataBase data ) 
		{
			Event_BattleEndClear eventData = (Event_BattleEndClear) data;

			// The static end state makes StopAll run once per battle end, and PlaySeSound checks
			// the same state to mute effects afterwards.
			if ( Event_BattleEndClear.endState != EEvent_BattleEndState.eEndOver) 
			{
				Event_BattleEndClear.endState = EEvent_BattleEndState.eEndOver;
				StageBattleFactory.GetCurStageBattle().StopAll();
			}
		}
		
		public void OnReinForce( EventDataBase data )
		{
			eventR = (Event_ReinForce)data;
			ShowSplash();
		}
		
		/// <summary>
		/// Shows the reinforcing hero's splash, then starts a one-shot timer for the splash's
		/// NcAutoDestruct lifetime in milliseconds. For example, 1.5 seconds becomes 1500.
		/// OnSplashCb then finishes the reinforcement.
		/// </summary>
		private void ShowSplash()
		{
			if ( null == eventR ) 
			{
				Logger.Assert( false, " Reinfoce ReifoData is Null! " );
				return;
			}
			GameObject splashGo = ShowSplash( "UI/Effect/splash_test03.prefab", eventR.newLegionRd.roleHeroInfo );
			
			NcAutoDestruct nad = splashGo.GetComponent<NcAutoDestruct>();
			int lifeTime =  (int)(nad.m_PerformLifeTime * 1000);
			int timerId = -1;
			Void_Void timeCB = OnSplashCb;
			TimerFactory.GetInstance().Create( lifeTime, timeCB, out timerId, false, true, true ); //注: 不可重复
			TimerFactory.GetInstance().Start( timerId );
		}
		
		/// <summary>
		/// Places the UI effect under the UI root's "Anchor/Panel" with reset local position and
		/// scale. It points any UIAnchor at the UI camera, fills the portrait with the role's large
		/// head icon, sets the skill label from a localized text id and hides the short skill
		/// label.
		/// </summary>
		public GameObject ShowSplash( string splashPrefabName, Welvavex.Base.Db.role_info.role_info_data roleInfo )
		{
			GameObject splashGo = PlayUIEffect( splashPrefabName );
			splashGo.transform.parent = GUIFrameMgrFactory.GetInstance().GetUIRoot().transform.Find("Anchor/Panel");
			splashGo.transform.localPosition = new Vector3( 0f, 0f, 0f );
			splashGo.transform.localScale = new Vector3( 1f, 1f, 1f );

			UIAnchor aUIAnchor = splashGo.GetComponentInChildren( typeof(UIAnchor) ) as UIAnchor;
			if ( null != aUIAnchor )
			{
				Transform tempTransform = GUIFrameMgrFactory.GetInstance().GetUIRoot().transform.FindChild("Camera");
				aUIAnchor.uiCamera = tempTransform.GetComponent(typeof(Camera)) as Camera;
			}

			UITextureWrap utw = splashGo.transform.Find( "root/PanelMid/Texture" ).GetComponent( "UITextureWrap" ) as UITextureWrap;
			utw.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar( roleInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge );
			UILabel ul = splashGo.transform.Find( "root/PanelFg/skill_txt" ).GetComponent( "UILabel" ) as UILabel;
			if ( null != ul ) 
			{
				ul.text = MLangMgr.Inst().GetText( 101038 );
			}

			UILabel sl = splashGo.transform.Find( "root/PanelFg/skill_short" ).GetComponent( "UILabel" ) as UILabel;
			if ( null != sl ) 
			{
				sl.gameObject.SetActiveRecursively( false );
			}
			
			return splashGo;
		}

		/// <summary>
		/// Runs when the splash lifetime ends. It pulses the new legion's UI and then hands control
		/// back through the event's completion callback.
		/// </summary>
		private void OnSplashCb() 
		{
			if ( null == eventR ) 
			{
				Logger.Assert( false, " Reinfoce ReifoData is Null! " );
				return;
			}
			PlayGUIAnim( eventR.newLegionUIGo, "ScaleBtn" );
			eventR.OnReinforceOverCb();
		}
		
		private void OnEventFlyNum( EventDataBase data )
		{
			// The sequence is listed before it starts, so it is already present when SkillFlyNum
			// removes it at the end.
			Event_FlyNumShow eventFlyNum = new Event_FlyNumShow( );

			eventSkillFlyNumList.Add( eventFlyNum );

			eventFlyNum.BeginFlyNum( data );
		}

		/// <summary>
		/// FightCount is static and never reset here, so the newbie meet-enemy event is sent only
		/// for the first real fight the process sees.
		/// </summary>
		private void OnLegionRealFight( EventDataBase data )
		{
			Event_LegionRealFight eventLRF = (Event_LegionRealFight)data;
			
			if( Event_LegionRealFight.FightCount == 0 )
			{
				Event_NewbiePlayerMeetEnemy nE = new Event_NewbiePlayerMeetEnemy();
				IEventFactory.GetInstance().SendEvent(nE);
			}
			Event_LegionRealFight.FightCount++;
		}

		//各种特效(包括音效)
		private void OnReceiveEffectEvnt( Welvavex.Base.Event.EventDataBase evt )
		{
			// Guards against other ids, because this handler casts to Event_EffectEvent.
			if (evt.Id != (int)EEventID.eEffectEvent)
			{
				return;
			}
			Welvavex.Logic.Util.Event_EffectEvent eEvent = (Welvavex.Logic.Util.Event_EffectEvent)evt;
			
			// Effect ids not listed here are ignored.
			switch (eEvent.effect_event_id)
			{
                case EEffectEventID.eShakeCamera:
                {
                    String animName = eEvent.strParam;
                    CameraShake(animName);
                } break;
                case EEffectEventID.ePlaySound:
                {
                    String soundName = eEvent.strParam;
                    EffectPlayCenter.GetInstance().PlayAudio(soundName);
                } break;
                case EEffectEventID.ePlaySceneEffect:
                {
                    String effectName = eEvent.strParam;
                    // The scene effect spawns at baseGo's own position with no pull toward the
                    // camera, and is then scaled by floatParam. A null result or a scale of zero
                    // or below leaves it unscaled.
                    var go = EffectPlayCenter.GetInstance().PlaySceneEffect( effectName, eEvent.baseGo.transform.position, 0 );
                    ScaleParticle(go, eEvent.floatParam);
                } break;
                case EEffectEventID.eTimeSpeed:
                {
                    // Sets the skill time-scale channel of the game clock to floatParam.
                    GameClock.GetInstance().SetUnityTimeScale(EScaleTimeType.eSkill, eEvent.floatParam);
                } break;
			}
		}

	}

}
