/*
 * Loads the scene named Boot and spawns a copy of the assigned main object under the prefab's own
 * name.
 */
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Base.Res.Imple;

public class Boot : MonoBehaviour 
{
    public GameObject mainGo;
    
	void Start () 
    {   
        Application.LoadLevel("Boot");
        GameObject go = GameObject.Instantiate(mainGo) as GameObject;
        // Unity appends "(Clone)" to copies, so this restores the exact name that name-based
        // lookups such as GameObject.Find rely on.
        go.name = mainGo.name;
	}
}
