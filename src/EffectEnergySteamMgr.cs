/*
 * Keeps a lazily built pool of 80 energy-stream effect objects and launches them one after
 * another. The constructor loads the prefab into the static obj. GetInstance then instantiates
 * that prefab into _gos and energyStreams, so construction must come before pooling. Start
 * configures the current slot, starts it and moves on to the next slot. Release destroys the pool
 * and the asset, and the next GetInstance rebuilds both.
 */
using UnityEngine;
using Welvavex.Base.Res;

/// <summary>
/// Effect Manager for EnergyStream
/// </summary>
public class EffectEnergySteamMgr
{
    public delegate void OnSteamSuicide();

    static EffectEnergySteamMgr instance = null;
    // buffer gameobject , not exist in the scene
    static GameObject[] _gos;
    static EffectEnergyStream[] energyStreams;
	private static int len = 80; 
    private GameObject targetGo = null;
    private int curStreamsIndex = 0;
	
	string	path  = "Effect/EnergyStream.prefab";

	static AssetRef	obj;

    private Vector3 srcPos = Vector3.zero;
	
	private	EffectEnergySteamMgr(){
		obj = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately(path, true);
	}
	
    public void Start(EffectParas ep)
    {
        Start(ep.srcPos, ep.targetGo, ep.clickScreenPos, ep.duration, ep.streamDuration, ep.onSteamSuicide);
    }
        
    public void Start(Vector3 _srcPos, GameObject _targetGo, Vector2 _clickScreenPos,float duration,float streamDutation, EffectEnergySteamMgr.OnSteamSuicide aOnSteamSuicide)
    {
    	srcPos = _srcPos;
        targetGo = _targetGo;
        
		// Stream settings and callbacks are set again on each launch, replacing those left from
		// the slot's previous use.
		energyStreams[curStreamsIndex].aroundSpeed = 10f;
        energyStreams[curStreamsIndex].onStreamReachedCb = OnStreamReached;
        energyStreams[curStreamsIndex].onSteamReachedWithoutAttr = aOnSteamSuicide;
        
        energyStreams[curStreamsIndex].SetTargetGo(_srcPos, _targetGo, _clickScreenPos,duration,streamDutation);
        energyStreams[curStreamsIndex].StartMove();

        // With len 80 the slot runs from 0 to 78 and then restarts at 0.
        curStreamsIndex = (curStreamsIndex + 1) % (len - 1);
    }

    public void OnStreamReached(Vector3 inPos)
    {
    }
            
    public void Release()
    {
		for (int i = 0 ;i < len;++i){
        	GameObject.Destroy(_gos[i]);
		}
		energyStreams = null;
        instance = null;
		if (obj != null){
			obj.Release();
			obj = null;
		}
    }

    public static EffectEnergySteamMgr GetInstance()
    {
        if (null == instance)
        {
            instance = new EffectEnergySteamMgr();
			_gos = new GameObject[len];

			energyStreams = new EffectEnergyStream[len];
			for (int i = 0 ;i < len;++i){
				_gos[i] = GameObject.Instantiate(obj.Asset) as GameObject;
				energyStreams[i] = _gos[i].GetComponent<EffectEnergyStream>();
			}
        }
		
        return instance;
    }  
}
