/*
 * Shows a timed sequence of floating text items, one for each positive numeric field of a data
 * object. SetDataSrc picks the field-name and text-id lists by ePType, reads the matching public
 * fields by reflection, and queues each positive value with its paired id. BeginShow starts the
 * timer. Update then calls NewOne each time the interval passes, and NewOne spawns a prefab item
 * under locTran. Once the queue is used up, End clears the queue, destroys every spawned item and
 * releases the prefab asset. The caller must call SetDataSrc before BeginShow.
 */
using Welvavex.Base.Util;
using Welvavex.Logic.Audio;
using Welvavex.Base.Res;
using UnityEngine;
using System.Collections.Generic;

using System.Reflection;

/// <summary>
/// Selects which preset lists SetDataSrc uses; eManual keeps the propertyName and propertyNameId
/// lists set in the inspector.
/// </summary>
public enum EPropertyType{
	eRoleData = 0,
	eEquip,
	eManual
}

/// <summary>
/// 
/// Must With a Go ChangePropertyMonoLocation!!!
/// 
/// </summary>
public class ChangePropertyMono : MonoBehaviour {
	
	public Transform locTran;
	public EPropertyType ePType;

	/// <summary>
	/// Field names to read from the data object. They pair by index with propertyNameId, which must
	/// be at least as long.
	/// </summary>
	public List < string > propertyName = new List<string> ();
	public List< int > propertyNameId = new List<int>();

	/// <summary>
	/// The preset lists pair by index: the n-th name is shown with the n-th text id, so "hp" at
	/// index 6 goes with 71007.
	/// </summary>
	List< string > DefaultRoleDataPNames = new List<string>(){"level","member_num","ph_atk","mg_atk","ph_def","mg_def","hp","am_ph_atk","am_mg_atk","am_ph_def","am_mg_def","am_hp","force"};

	List< string > DefaultEquipPNames = new List<string>(){"level","ph_atk","mg_atk","ph_def","mg_def","hp","ph_atk_enhance","mg_atk_enhance","ph_def_enhance","mg_def_enhance","hp_enhance","skill_enhance"};

	List< int > DefaultRoleDataNamesId = new List<int>(){71001,71002,71003,71004,71005,71006,71007,71008,71009,71010,71011,71012,71013};

	List< int > DefaultEquipNamesId = new List<int>(){71101,71102,71103,71104,71105,71106,71107,71108,71109,71110,71111,71112};

	/// <summary>
	/// intervalTime is the delay between spawned items; lastIntervalTime is how long the last item
	/// stays before End clears everything.
	/// </summary>
	public float intervalTime = 0.5f;
	public float lastIntervalTime = 2.0f;
	public string itemPrefabStr = string.Empty;

	List< string > loopList = new List< string >();
	List< int > loopList_int = new List< int >();
	Dictionary< string , FlyStrParam > propertyValue = new Dictionary<string, FlyStrParam> ();

	List< GameObject > refGoList = new List<GameObject>();
	int loopIndex = 0;

	bool isShowTime = false;

	/// <summary>
	/// Time of the last spawn. Because BeginShow leaves it unchanged, the first item appears once
	/// intervalTime has passed since the previous spawn or since startup.
	/// </summary>
	float startTime = 0f;
	float tempIntervalTime = 0.5f;

	AssetRef assetRef;
	public void SetDataSrc( object objSrc ){
		
		// Interrupt!
		if( isShowTime ){
			End();
		}

		if( null == this.locTran ){
			Logger.Assert( false , " Loc is Null! ");
			End ();
			return;
		}
			
		this.isShowTime = false;
		if(objSrc == null) {
			Logger.Assert( false , (objSrc == null ? "Src" : "New") + " object is null!! ");
			return;
		}
		
		if (this.ePType == EPropertyType.eRoleData) {
			this.propertyName = this.DefaultRoleDataPNames;
            this.propertyNameId = this.DefaultRoleDataNamesId;
		} else if (ePType == EPropertyType.eEquip) {
			this.propertyName = this.DefaultEquipPNames;
            this.propertyNameId = this.DefaultEquipNamesId;
		} else if(ePType == EPropertyType.eManual){
			Logger.LogMsg( " Nothing to Do !" );
		}
		InitValueStrList (objSrc);
	}
	
	void InitValueStrList( object srcObj ){
		
		System.Type type = srcObj.GetType ();
		
		this.propertyValue.Clear();
		this.loopList.Clear();
		this.loopList_int.Clear ();

        FieldInfo info = null;
		FieldInfo tinfo = null;
		
		int nameIndex = -1;
		foreach (string pName in this.propertyName) {
			// nameIndex tracks the position in propertyName so that propertyNameId[nameIndex] gives the matching
			// id even when fields are skipped.
			nameIndex++;
			
			info = type.GetField( pName );
			if( null == info ){
				Logger.LogWarning( " Property Name : " + pName + " Not Found!");
				continue;
			}
			
			// Each field must be a float or an int; any other boxed type fails the (int) unboxing
			// cast with an InvalidCastException.
			object oPValue = info.GetValue( srcObj );
			float fValue = 0;
			if( oPValue.GetType() == typeof(float)){
				fValue = (float)oPValue;
			}else{
				fValue = (int)oPValue;
			}

			// Zero and negative values are dropped. For example, hp 0 is skipped and ph_atk 35 is
			// queued as "35".
			if(0 >= fValue ){
				continue;
			}

			string str = fValue.ToString();
			// A name repeated in propertyName is queued only once, which keeps loopList,
			// loopList_int and propertyValue the same length.
			if( !loopList.Contains( pName )){
                int id = this.propertyNameId[nameIndex];

                this.propertyValue.Add(pName, new FlyStrParam(id, str, fValue > 0 ? EFlyStrType.eAppend : EFlyStrType.eReduce));
				this.loopList.Add( pName );

                loopList_int.Add( id );
			}
		}
	}

	public void BeginShow(){
		// Needs an earlier SetDataSrc that found at least one positive field; otherwise End resets
		// the state.
		if( null == propertyValue || 0 >= propertyValue.Count ){
			Logger.Assert(false," ------ Nothing to Show!");
			End();
			return;
		}

		this.isShowTime = true;
		this.loopIndex = 0;
		this.tempIntervalTime = this.intervalTime;
	}

	void End(){
		this.isShowTime = false;
		// propertyName is set to null for preset types; the inspector-set eManual list is kept for
		// later shows.
		if( EPropertyType.eManual != this.ePType ){
			this.propertyName = null;
		}
		this.loopIndex = 0;
		this.propertyValue.Clear();
		this.loopList.Clear ();
		this.loopList_int.Clear();
		ReleaseAsset();
	}

	void ReleaseAsset(){
		GameObject go = null;
		if( null != this.refGoList ){
			// Calling RemoveAt(i) and then i-- keeps i at 0, so each pass destroys the current
			// first entry until the list is empty.
			for(int i = 0 ; i < this.refGoList.Count ; i ++ ){
				go = this.refGoList[i];
				
				this.refGoList.RemoveAt( i );
				i--;
				GameObject.DestroyImmediate( go );
			}
		}
		this.refGoList.Clear();

		if( null != this.assetRef ){
			this.assetRef.Release();
			this.assetRef = null;
		}
	}

	void Update(){
		if( !this.isShowTime ){
			return;
		}
		if( this.startTime + this.tempIntervalTime > Time.realtimeSinceStartup ){
			return;
		}

		NewOne ();
	}

	void NewOne(){
		if( this.loopIndex >= this.loopList.Count ){
			End();
			return;
		}

		// The prefab asset is loaded once per show and released by ReleaseAsset when End runs.
		if( null == assetRef ){
			assetRef = IResFact.Inst().LoadAssetImmediately( itemPrefabStr , true );

			if( null == assetRef ) {
				End ();
				return;
			}
		}
		
		GameObject refGo = GameObject.Instantiate( assetRef.Asset , new Vector3(10000, 10000, 1), Quaternion.identity) as GameObject;
		if( null == refGo ){
			Logger.Assert( false , " refGo is null! ");
			End();
			return;
		}
		
		refGo.transform.parent = locTran;
		refGo.transform.localScale = Vector3.one;
		refGo.transform.localPosition = Vector3.zero ;
		
		FlyStrItem item = refGo.GetComponent( typeof(FlyStrItem)) as FlyStrItem;
		if( null == item ){
			Logger.Assert( false , " not found FlyStrItem from New Go of FlyStrItem! ");
			End();
			return;
		}
		
		string propertyName = this.loopList[ this.loopIndex ];

        // The post-increment moves to the next entry after reading the id paired with this name.
        int propertyId = this.loopList_int[this.loopIndex++];

		if( !this.propertyValue.ContainsKey( propertyName )){
			Logger.Assert( false , " ----- PropertyValue key:" + propertyName);
		}else{
	        // The item gets two params: first the id with the name and type for its label, then
	        // the stored value param.
	        item.SetString(new FlyStrParam[]{new FlyStrParam(propertyId, propertyName, propertyValue[propertyName].sType), propertyValue[propertyName]});

			item.BeginShow();
		}
		
		this.refGoList.Add( refGo );
		
		this.startTime = Time.realtimeSinceStartup;

		// After the last spawn, the wait becomes lastIntervalTime. With 3 entries, 0.5 and 2.0,
		// the items appear at t, t+0.5 and t+1.0, and End runs near t+3.0.
		if( this.loopIndex == this.loopList.Count ){
			this.tempIntervalTime = this.lastIntervalTime;
		}
	}

	void OnDestroy(){
		End();
	}
}
