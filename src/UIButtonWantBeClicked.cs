/*
 * Shows and hides a star effect on skill buttons. Change dispatches on a command code: play
 * creates a star clone under the button with the matching name when none exists yet, then
 * activates it; back deactivates it; reset destroys all clones and releases the asset. The star
 * prefab is loaded synchronously on first need through OnObjLoadFinished, which stores the asset
 * and adds a reference that reset releases. Button lookups and clones are cached by button name.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Base.Res;
public partial class UIButtonWantBeClicked : MonoBehaviour {
    public GameObject[] skillBtnGo;
    private Dictionary<string, GameObject> btnGoDic = new Dictionary<string, GameObject>();
    private Dictionary<string, GameObject> starGoDic = new Dictionary<string, GameObject>();
    private Dictionary<string, int> dicState = new Dictionary<string, int>();
    private string wantBeClickedObjPath = "UI/Effect/StarsInAir_double.prefab";
    public const int TWPlay = 4097;
    public const int TWBack = 4098;
    public const int TWReset = 4099;

    private bool isReady = false;
    AssetRef asset ;
    Object typeGo ;
    void Start()
    {
	}

    public void OnObjLoadFinished(string name ,AssetRef _asset)
    {
	    asset = _asset;
        typeGo = asset.Asset ;
        asset.AddRef();
    }

    public void Change(string btnName, int twType)
    {
        if (!isReady)
        {
            Start();
        }

        switch(twType)
        {
            case TWPlay:
                ShowStars(btnName);
                break;
            case TWBack:
                HideStars(btnName);    
                break;
            case TWReset:
                Destroy();
                break;
        }
    }

    /// <summary>
    /// Shows the stars on the button of skillBtnGo named btnName, making them from the star
    /// asset the first time.
    /// </summary>
    private void ShowStars(string btnName)
    {
        dicState[btnName] = TWPlay;
        GameObject starGo;
        if (!starGoDic.TryGetValue(btnName, out starGo) || null == starGo)
        {
            GameObject btnGo;
            // The name is resolved once and cached even when nothing matches, so later calls reuse
            // the null and return early. Because the loop does not stop at a match, the last
            // button with that name wins.
            if (!btnGoDic.TryGetValue(btnName, out btnGo))
            {
                for (int i = 0; null != skillBtnGo && i < skillBtnGo.Length; i++)
                {
                    if (null != skillBtnGo[i] && skillBtnGo[i].name == btnName)
                    {
                        btnGo = skillBtnGo[i];
                    }
                }
                btnGoDic[btnName] = btnGo;
            }
            if (null == typeGo)
            {
                OnObjLoadFinished(wantBeClickedObjPath, IResFact.Inst().LoadAssetImmediately(wantBeClickedObjPath));
            }
            if (null == btnGo || null == typeGo)
            {
                return;
            }
            // The clone sits at the button's origin at unit scale and is cached, so later calls
            // only toggle it.
            starGo = Instantiate(typeGo) as GameObject;
            starGo.transform.parent = btnGo.transform;
            starGo.transform.localPosition = Vector3.zero;
            starGo.transform.localScale = Vector3.one;
            starGoDic[btnName] = starGo;
        }
        starGo.SetActive(true);
    }

    private void HideStars(string btnName)
    {
        dicState[btnName] = TWBack;
        GameObject starGo;
        if (starGoDic.TryGetValue(btnName, out starGo) && null != starGo)
        {
            starGo.SetActive(false);
        }
    }

    /// <summary>
    /// Clones are copied out before the dictionary is cleared; the loop removes each item and steps
    /// i back, so it always reads index 0 until the list is empty.
    /// </summary>
    private void Destroy()
    {
        List<GameObject> removes = new List<GameObject>();
        foreach (GameObject go in starGoDic.Values)
        {
            removes.Add(go);
        }
        starGoDic.Clear();
        for (int i = 0; i < removes.Count; i++)
        {
            if (removes[i] != null)
            {
                GameObject.Destroy(removes[i]);
            }
            removes.RemoveAt(i--);
        }


        // Release runs once per load; the reference is cleared so later resets without a reload
        // release nothing.
        if(null != asset)
        {
        	asset.Release();	
        	asset = null;
        }
    }
}
