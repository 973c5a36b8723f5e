/*
 * Exposes a Lua library of scene helpers that find GameObjects by name, toggle them or their
 * TweenPosition, and set UILabel text. The three object functions share ht_gameobjects, a
 * name-to-object cache filled on first lookup, so a name is searched for in the scene once and
 * then reused. InitLabels must run before SetLabelText, which reads the labels InitLabels
 * collected and takes text from ht_texts under the same key.
 */
using System;
using System.Collections;

using UnityEngine;
using UniLua;

public static  class UtilForLua
{
    public const string LIB_NAME = "utilforlua.cs";
    /// <summary>
    /// Cache shared by every lookup in this class; an entry may hold null when the scene had no
    /// object of that name.
    /// </summary>
    public static Hashtable ht_gameobjects = new Hashtable();
    public static Hashtable ht_labels = new Hashtable();
    public static Hashtable ht_texts = new Hashtable();
    public static int OpenLib(ILuaState lua)
    {
        NameFuncPair[] define_arr = new NameFuncPair[]
			{				
				new NameFuncPair("setGameObjectActive",SetGameObjectActive),
				new NameFuncPair("setTweenPositionEnable",SetTweenPositionEnable),
                new NameFuncPair("initLabels",InitLabels),  
                new NameFuncPair("initBattleResultText",InitBattleResultText),
                new NameFuncPair("setLabelText",SetLabelText),               
			};
        // L_NewLib builds a table of the listed functions and leaves it on the Lua stack;
        // returning 1 tells Lua that this table is the single result.
        lua.L_NewLib(define_arr);
        return 1;
    }

    //设置物件是否展示
    public static int SetGameObjectActive(ILuaState lua)
    {
        string goname = lua.L_CheckString( 1);
        int active = lua.L_CheckInteger(2);
        GameObject go;
        if (!ht_gameobjects.ContainsKey(goname) || (GameObject)ht_gameobjects[goname] == null)
        {
            // When GameObject.Find returns null, the call does nothing and the name is looked up
            // again on the next call; a destroyed cached object is looked up again as well.
            go = GameObject.Find(goname);
            ht_gameobjects[goname] = go;
        }
        else
        {
            go = (GameObject)ht_gameobjects[goname];
        }
        if (go == null)
        {
            return 0;
        }
        // Any nonzero second argument counts as active, so 1 and -1 both show the object and its
        // children.
        if (active == 0)
        {
            go.SetActiveRecursively(false);
        }
        else
        {
            go.SetActiveRecursively(true);
        }
        return 0;

    }

    //设置物件动画状态
    public static int SetTweenPositionEnable(ILuaState lua)
    {
        string goname = lua.L_CheckString(1);
        int animetion = lua.L_CheckInteger( 2);
        GameObject go;
        // Unlike SetGameObjectActive, this uses a cached entry as it is and does not look it up
        // again.
        if (!ht_gameobjects.ContainsKey(goname))
        {
            go = GameObject.Find(goname);
            ht_gameobjects.Add(goname, go);
        }
        else
        {
            go = (GameObject)ht_gameobjects[goname];
        }
        if (animetion == 0)
        {
            go.GetComponent<TweenPosition>().enabled = false;

        }
        else
        {
            go.GetComponent<TweenPosition>().enabled = true;
        }
        return 0;
    }


    //初始化Tween为UILabel排序
    public static int InitLabels(ILuaState lua)
    {
        // Cleared first, so after each call the table holds only the labels under the object most
        // recently named.
        ht_labels.Clear();
        string goname = lua.L_CheckString( 1);
        GameObject go;
        if (!ht_gameobjects.ContainsKey(goname))
        {
            go = GameObject.Find(goname);
            ht_gameobjects.Add(goname, go);

        }
        else
        {
            go = (GameObject)ht_gameobjects[goname];
        }
        // Without the includeInactive argument, Unity returns only labels on active objects, and
        // that includes a label on go itself.
        UILabel[] labels = go.GetComponentsInChildren<UILabel>();
        foreach (UILabel uiLabel in labels)
        {
            // Labels are keyed by object name, so of two child labels with the same name the
            // later one is kept.
            ht_labels[uiLabel.name] = uiLabel;
        }
        Debug.Log(ht_labels.Count);
        return 0;
    }

    public static int InitBattleResultText(ILuaState lua)
    {
        return 0;
    }

    public static int SetLabelText(ILuaState lua)
    {
     
        string goname = lua.L_CheckString(1);
        // The key is a label name collected by InitLabels, and the same key selects the text to
        // write.
        UILabel label = (UILabel)ht_labels[goname];
        label.text = (string)ht_texts[goname];
        return 0;
    }
}
