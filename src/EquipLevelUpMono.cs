using UnityEngine;
using System.Collections.Generic;

using Welvavex.Base.Util;
using Welvavex.Base.MLan;
using Welvavex.Base.Res;

using Welvavex.Logic.Audio;
using Welvavex.Logic.UData;

using Welvavex.Logic.UI.Frame;

using Welvavex.Logic;

/// <summary>
/// Plays level-up effects one after another for each entry in the queue, spaced lifeTime seconds
/// apart.
/// </summary>
public class EquipLevelUpMono : MonoBehaviour {
	
	List< int > eLevelUpQueue;

	bool isPlaying = false;
	int lastList = 0;
	
	int iteration = 0;

	float startTime = 0f;
	float tempTime = 0f;

	bool isShowTime = false;

	/// <summary>
	/// The life time.
	/// </summary>
	public float lifeTime = 1f;

	/// <summary>
	/// The normal level up effect file path.
	/// </summary>
	public string normalLevelUpEffectFilePath = "Effect/FX_UI_EquipLevelUp001.prefab";

	/// <summary>
	/// The super level up effect file path.
	/// </summary>
	public string superLevelUpEffectFilePath = "Effect/FX_UI_EquipLevelUp002.prefab";

	private Transform mTran;
	
	AssetRef normalRef;
	AssetRef superRef;

	int normalAutoDeCount = 0;
	int superAutoDeCount = 0;
	public EquipLevelUpMono.CallLeveUp m_CallLeveUp;
	void Awake(){
		mTran = this.transform;
	}

	/// <summary>
	/// Starts the level up effect.
	/// </summary>
	/// <param name='aLevelUpQueue'>
	/// A level up queue.
	/// </param>
	public void StartLevelUpEffect( List< int > aLevelUpQueue ){
		
		if( null == aLevelUpQueue || 0 >= aLevelUpQueue.Count ) {
			return;
		}
		
		this.eLevelUpQueue = aLevelUpQueue;

		// Set with realtimeSinceStartup, while PlayEff compares it with Time.time.
		startTime = Time.realtimeSinceStartup;

		lastList = this.eLevelUpQueue.Count - 1;

		isPlaying = true;
	}

	void Update(){
		if( CheckEnd () ){
			return;
		}
		if( isPlaying ){
			PlayEff (iteration);
		}
	}

	/// <summary>
	/// Plaies the eff.
	/// </summary>
	/// <param name='i'>
	/// the index of item.
	/// </param>
	void PlayEff( int i ){
		
		// The first entry plays at once; later ones wait lifeTime after the previous effect.
		if( i == 0 ){
			CurPlayEff (i);
			return;
		}

		if( startTime + lifeTime <= Time.time ){
			CurPlayEff (i);
		}
	}

	/// <summary>
	/// Curs the play eff.
	/// </summary>
	/// <param name='i'>
	/// the index of item.
	/// </param>
	void CurPlayEff( int i ){
		// Entries above 1000 show the not-enough-gold message instead of an effect, and are still
		// counted as played.
		if( 1000 < eLevelUpQueue[ i ] ){
			ErrorMessageBox.GetInstance().MsgBox( ELogicErrorCode.eNotEnoughGold, null );
			if( m_CallLeveUp != null && i == lastList )
				m_CallLeveUp(0, true);
			this.iteration++;
			return;
		}
		
		ShowEffect( this.eLevelUpQueue[ i ] );
		
		
		if( m_CallLeveUp != null )
			m_CallLeveUp(eLevelUpQueue[ i ], i == lastList ? true : false);
		
		this.startTime = Time.time;
		
		this.iteration++;
	}

	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy(){
		if( null != this.normalRef ){
			this.normalRef.Release();
			this.normalRef = null;
		}

		if( null != this.superRef ){
			this.superRef.Release();
			this.superRef = null;
		}
	}

	bool CheckEnd(){
		// Once the last index has run, the state resets so the next StartLevelUpEffect begins from
		// index 0.
		if( this.iteration > lastList ){
			this.iteration = 0;
			this.lastList = 0;

			isPlaying = false;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Shows the effect.
	/// </summary>
	/// <param name='count'>
	/// Count.
	/// </param>
	void ShowEffect( int count ){
			// An entry of 1 or less plays the normal effect; anything larger plays the super one.
			if( count <= 1)
				PlayNormal();
		
			else if( count > 1 )
				PlaySuper();
			else
				return;

	}

	/// <summary>
	/// Play the Normal Effect .
	/// </summary>
	void PlayNormal(){
		Logger.LogError ("Normal LevelUp!");
		NcAutoDestruct nc = Play( ref normalRef , normalLevelUpEffectFilePath );
		nc.ncEffectCB = ReleaseNormalRef;
		this.normalAutoDeCount++;
	}
	
	/// <summary>
	/// Play the Super Effect
	/// </summary>
	void PlaySuper(){
		Logger.LogError ("Super LevelUp!");
		NcAutoDestruct nc = Play( ref superRef , superLevelUpEffectFilePath );
		nc.ncEffectCB = ReleaseSuperRef;
		this.superAutoDeCount ++;
	}

	/// <summary>
	/// The prefab is loaded once and kept in assetR, then reused for every later effect of that
	/// kind.
	/// </summary>
	NcAutoDestruct Play( ref AssetRef assetR , string name  ){
		if( null == assetR ){
			assetR = IResFact.Inst().LoadAssetImmediately( name , true );
		}
		
		GameObject go = GameObject.Instantiate( assetR.Asset ) as GameObject;
		
		UtilForFrame.AddParent( go , mTran );
		return go.GetComponent( typeof(NcAutoDestruct)) as NcAutoDestruct ;
	}
	
	/// <summary>
	/// Called when a spawned effect destroys itself; the count goes down first, and the shared
	/// asset is released only when the count is already zero.
	/// </summary>
	void ReleaseNormalRef( NcAutoDestruct nc ){
		if( 0 >= this.normalAutoDeCount ){
			this.normalRef.Release();
			this.normalRef = null;
		}else{
			this.normalAutoDeCount --;
		}
	}


	void ReleaseSuperRef( NcAutoDestruct nc){
		if( 0 >= this.superAutoDeCount ){
			this.superRef.Release();
			this.superRef = null;
		}else{
			this.superAutoDeCount --;
		}
	}
	public delegate void CallLeveUp(int i, bool lastLevelUp = false);
}
