using UnityEngine;
using Welvavex.Base.Res;

namespace Welvavex.EffectNumber
{
/// <summary>
/// Static singleton that places one ComboNum under the HUD of the battle frame and passes combo
/// requests to it.
/// </summary>
public class ComboNumMgr
{
    private static  ComboNumMgr instance = null;
	private static	GameObject	_go = null;
	
    private static  ComboNum	comboNum = null;
    static string   locPath = "TopRight/Layer1/Hithit";
    static string   path	= "UI/Prefab/ComboNum.prefab";
	static AssetRef	prefabRef;
    private ComboNumMgr()
    {
		prefabRef = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately(path, true);
    }

    public void Combo(int _maxC , bool isNew = true, int _beginC = 1)
    {
        if (null != comboNum)
        {
            comboNum.Combo(_maxC, isNew, _beginC);
        }
        else
        {
            // This is hit when GetInstance ran before the battle frame had a root, or after Release.
            Welvavex.Base.Util.Logger.Assert(false, "ComboNum is null ! maybe the Frame BattleMainFrame is destroyed!!");
        }
    }   

    public void Release()
    {  
		GameObject.Destroy(_go);

        comboNum = null;
        instance = null;
		if (prefabRef != null){
			prefabRef.Release();
			prefabRef = null;
		}
    }

    public static ComboNumMgr GetInstance()
    {
        if (null == instance)
        {
            instance = new ComboNumMgr();
        }
		
		// Instantiation is retried on each call until the battle frame has a root, so early calls
		// may leave comboNum null.
		if (null == _go)
		{
	        GameObject r = Welvavex.Base.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)Welvavex.Base.UI.GUIFrameID.eStageBattleFrame).GetRoot();
	        if (null != r)
	        {
	            Transform trans = r.transform.FindChild(locPath);
				_go = GameObject.Instantiate(prefabRef.Asset) as GameObject;
				_go.transform.parent = trans;
				_go.transform.localScale = Vector3.one;
				_go.transform.localPosition = Vector3.zero;
				
				comboNum = _go.GetComponent<ComboNum>();
				
			}
		}
		
        return instance;
    }  
}
}
