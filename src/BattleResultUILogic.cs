/*
 * Runs the battle-result panel. Callers first set the star count, mission results and the gold and
 * exp totals, then call FreshHarvest to start a step sequence that UpdateStep advances through
 * curStep. Step 0 reveals stars one by one on 500 ms timers, with an effect on each star. Step 1
 * counts the gold and exp labels up and shows the reward items from LocalUserData. Step 2 shows
 * the button, raises the button-enable event and resets. SetNewGold and SetNewExp are the only
 * places that find the labels, so they must run before FreshHarvest for the count-up to happen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic;
using Welvavex.Base;
using Welvavex.Base.Util;
using Welvavex.Base.Time;
using Welvavex.Base.NetWork;
using static Welvavex.Base.Db.item_info;
using Welvavex.Logic.UData;
using static Welvavex.Base.Db.all_cards_info;
using static Welvavex.Base.Db.role_level_info;
using Welvavex.Logic.UI.Frame;

public class BattleResultUILogic : MonoBehaviour
{
    /// <summary>
    /// -1 means no step has started; UpdateStep increments before switching, so -1 leads to step 0.
    /// </summary>
    private int curStep = -1;
    public GameObject resultGo;
    public GameObject[] stars;
    public GameObject[] missionSuceed;
    public GameObject[] missionFailed;
    public UILabel[] missionsLabel;
    public GameObject SourceGo;
    private int starCount;
    private int curStarIndex;
    private float curTime;
    private int totalGold;
    private int totalExp;
    private UILabel goldLabel;
    private UILabel expLabel;
    private string missionCompleteSpriteName = "OK";
    private string missionFailedSpriteName = "NO";
    private List<GameObject>[] cmdGoList;
    private List<bool>[] cmdBoolList;
    public const string ITEM = "Item/Item";

    private int tempTimerId = -1;

    /// <summary>
    /// Resetting curStep to -1 makes the next UpdateStep start again at step 0.
    /// </summary>
    public void Clear()
    {
        curStep = -1;
        if (null != cmdGoList && 0 < cmdGoList.Length)
        {
            // Only indexes 0 and 1 are cleared, so each array needs at least two lists whenever
            // cmdGoList is non-empty.
            cmdGoList[0].Clear();
            cmdGoList[1].Clear();
            cmdBoolList[0].Clear();
            cmdBoolList[1].Clear();
        }
    }

    /// <summary>
    /// Clamping keeps Step_ShowStar inside the array; for example, x = 5 with 3 star objects gives
    /// starCount 3. A negative x is kept as is, and then no star is shown.
    /// </summary>
    public void SetStar(int x)
    {
        if (x > stars.Length)
        {
            x = stars.Length;
        }
        starCount = x;

        int len = stars.Length;
        // Every star is hidden here, so the timed reveal starts from a blank row.
        for (int i = 0; i < len; ++i)
        {
            stars[i].SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Marks every mission as failed. missionStr still needs at least missionSuceed.Length entries.
    /// </summary>
    public void SetMissionComplete(string[] missionStr)
    {
        int len = missionSuceed.Length;
        bool[] mSucceed = new bool[len];
        for (int  i = 0; i < len; ++i)
        {
            mSucceed[i] = false;
        }
        SetMissionComplete(mSucceed, missionStr);
    }

    /// <summary>
    /// aMission, missionStr, missionFailed and missionsLabel each need at least
    /// missionSuceed.Length entries. Exactly one of the success and failure markers ends up active
    /// for each mission.
    /// </summary>
    public void SetMissionComplete(bool[] aMission, string[] missionStr)
    {
        int len = missionSuceed.Length;
        for (int i = 0; i < len; ++i)
        {
            if (aMission[i])
            {
                missionSuceed[i].active = true;
                missionFailed[i].active = false;
            }
            else
            {
                missionSuceed[i].active = false;
                missionFailed[i].active = true;
            }
            missionsLabel[i].text = missionStr[i];
        }
    }

    public void SetNewCardInfo(role_level_info_data data)
    {

    }

    /// <summary>
    /// Stores the total for step 1 and resets the label to "0" so the count-up starts from zero. If
    /// SourceGo is null, goldLabel keeps whatever it held before.
    /// </summary>
    public void SetNewGold(int x)
    {
        totalGold = x;
        if (null == SourceGo)
        {
            return;
        }
        goldLabel = SourceGo.transform.FindChild("Gold_Num").GetComponent<UILabel>();
        if (null != goldLabel)
        {
            goldLabel.text = "0";
        }
    }

    /// <summary>
    /// Same pattern as SetNewGold, for the exp total and the "Exp_Num" label.
    /// </summary>
    public void SetNewExp(int x)
    {
        totalExp = x;
        if (null == SourceGo)
        {
            return;
        }
        expLabel = SourceGo.transform.FindChild("Exp_Num").GetComponent<UILabel>();
        if (null != expLabel)
        {
            expLabel.text = "0";
        }
    }

    public void SetEquip(int equipId)
    {

    }

    /// <summary>
    /// Restarts from step 0 whatever step was running.
    /// </summary>
    public void FreshHarvest()
    {
        curStep = -1;
        UpdateStep();
    }

    private void UpdateStep()
    {
        // Returning before the increment leaves curStep unchanged, so a later call resumes the
        // step that was due.
        if (null == SourceGo || false == SourceGo.active)
        {
            return;
        }
        curStep += 1;
        switch (curStep)
        {
            case 0:
                Step_ShowStar();
                break;
            case 1:
                Step_IncreaseAward();
                break;
            case 2:
                EnableBtn(true);
                // Clear puts curStep back to -1, so a further UpdateStep would start the sequence
                // again.
                Clear();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reschedules itself every 500 ms until curStarIndex reaches starCount, then advances. With
    /// starCount 3 it runs at 0, 500, 1000 and 1500 ms, and the fourth call moves on to step 1.
    /// </summary>
    private void Step_ShowStar()
    {
        // Returning here stops the sequence, because no timer is started and UpdateStep is not
        // called.
        if (null == SourceGo)
        {
            Logger.LogWarning(" SourceGo is Null! ");
            return;
        }
        Logger.LogMsg("Step_ShowStar1 curStarIndex" + curStarIndex);

        if (curStarIndex < starCount)
        {
            Logger.LogMsg("Step_ShowStar2 curStarIndex" + curStarIndex);

            if (null != stars[curStarIndex])
            {
                stars[curStarIndex].SetActiveRecursively(true);
            }
            // CreatBombEffect ignores a null star, so an empty slot still uses up a 500 ms tick.
            CreatBombEffect(stars[curStarIndex]);
            int tempTimerId = -1;
            TimerFactory.GetInstance().CreateAndStart(500,new Void_Void(Step_ShowStar),out tempTimerId,false,true,true);
            curStarIndex++;
        }
        else
        {
            // Resetting the index lets the next FreshHarvest reveal from the first star again.
            curStarIndex = 0;
            UpdateStep();
        }
    }

    private void CreatBombEffect(GameObject localGo)
    {
        if (null == localGo)
        {
            return;
        }

        GameObject bomb = EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/FX_UI_skill003.prefab", Vector3.zero, 0);
        if (null == bomb)
        {
            return;
        }
        // Parenting to the star's parent and copying its local position places the effect over the
        // star in the UI; the scale is reset to one.
        bomb.transform.parent = localGo.transform.parent;
        bomb.transform.localPosition = localGo.transform.localPosition;
        bomb.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Waits for the longer of the two count-ups; for example, gold taking 1.2 s and exp taking 0.8
    /// s gives a 1200 ms timer. When both are zero, the step advances at once and ShowItems is not
    /// called.
    /// </summary>
    private void Step_IncreaseAward()
    {
        float waitTime = 0f;
        if (null != goldLabel)
        {
            waitTime = IncreaseLabel(goldLabel, this.totalGold);
        }
        if (null != expLabel)
        {
            float tTime = IncreaseLabel(expLabel, this.totalExp);
            if (tTime > waitTime)
            {
                waitTime = tTime;
            }
        }
        if (waitTime <= 0f)
        {
            UpdateStep();
            return;
        }
        ShowItems();
        int tempTimerId = 0;
        TimerFactory.GetInstance().CreateAndStart((int)(waitTime * 1000), new Void_Void(UpdateStep),out tempTimerId,false,true,true);
    }

    /// <summary>
    /// Hides the "Item" group when there are no items. Otherwise the k-th item, counting from 1,
    /// goes into the sibling path "Item/Item" + k, so one slot must exist for each item.
    /// </summary>
    private void ShowItems()
    {
        int index = 1;
        if (0 >= LocalUserData.GetInstance().items.Count)
        {
            Transform tempTrans = SourceGo.transform.parent.Find("Item");
            if (null != tempTrans && null != tempTrans.gameObject)
            {
                tempTrans.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            foreach (itemInfo info in LocalUserData.GetInstance().items)
            {
                GameObject localGo = SourceGo.transform.parent.Find(ITEM + index.ToString()).gameObject;
                ShowItem(info, localGo);
                ++index;
            }
        }
    }

    private void ShowItem(itemInfo aItemInfo, GameObject root)
    {
        // GetItemDataByID calls one of the callbacks by item kind. In the first one, a card_type
        // other than hero, chip or soldier builds nothing.
        Formula_cs.GetItemDataByID(aItemInfo.item_id, obj =>
        {
            all_cards_info_data data = (all_cards_info_data)obj;
            switch (data.card_type)
            {
                case CardBasicAttr.ECOT_Hero:
                    GameObject heroGo = UICommonUtil.MakeHeroCard(data, root);
                    heroGo.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
                    break;
                case CardBasicAttr.ECOT_Chip:
                    GameObject soulGo = UICommonUtil.MakeSoulCard(data, aItemInfo.num, root,true);
                    break;
                case CardBasicAttr.ECOT_Soldier:
                    GameObject soldierGo = UICommonUtil.MakeSoldierCard(data, aItemInfo.num, root, false, true);
                    break;
            }
        }, obj =>
        {
            // The equip square is built from a new itemInfo that copies only the id, with num 0.
            itemInfo tInfo = new itemInfo();
            tInfo.item_id = aItemInfo.item_id;
            tInfo.num = 0;
            tInfo.type = (int)ECardType.Equip;
            GameObject equipGo = UICommonUtil.MakeEquipCardSquare(tInfo, root);
            equipGo.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
        }, obj =>
        {
            GameObject runeGo = UICommonUtil.MakeRuneSquareCard(aItemInfo.item_id, aItemInfo.num, root, true);
            runeGo.transform.localScale = Vector3.one;
        }, obj =>
        {
            itemInfo tInfo = new itemInfo();
            tInfo.item_id = aItemInfo.item_id;
            tInfo.num = 0;
            tInfo.type = (int)ECardType.Equip;
            GameObject equipGo = UICommonUtil.MakeEquipFragSquare(tInfo, root);
            equipGo.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
        }, obj =>
        {
            GameObject ppGo = UICommonUtil.MakePeopCard(aItemInfo.item_id, root, 0, true);
            ppGo.transform.FindChild("Label").gameObject.SetActiveRecursively(false);
        }, null);
    }

    /// <summary>
    /// Looks up the card data directly by id and builds a hero card without the kind dispatch
    /// ShowItem uses.
    /// </summary>
    private void ShowCard(itemInfo aItemInfo, GameObject root)
    {
        Debug.Log("Item_Id : " + aItemInfo.item_id);
        all_cards_info_data data = Formula_cs.GetAllCardsInfoById(aItemInfo.item_id);
        UICommonUtil.MakeHeroCard(data, root);
    }

    private void ShowSoulCard(itemInfo aItemInfo, GameObject root)
    {
        all_cards_info_data data = Formula_cs.GetAllCardsInfoById(aItemInfo.item_id);
        UICommonUtil.MakeSoulCard(data, aItemInfo.num, root,true);
    }

    private void ShowSoldierCard(itemInfo aItemInfo, GameObject root)
    {
        all_cards_info_data data = Formula_cs.GetAllCardsInfoById(aItemInfo.item_id);
        UICommonUtil.MakeSoldierCard(data, aItemInfo.num, root,false,true);
    }

    private void ShowRune(itemInfo aItemInfo, GameObject root)
    {
        UICommonUtil.MakeRuneSquareCard(aItemInfo.item_id, aItemInfo.num, root, true);
    }

    private void ShowEquip(itemInfo aItemInfo, GameObject root)
    {
        UICommonUtil.MakeEquipCardSquare(aItemInfo, root);
    }

    private void ShowItemSquare(itemInfo aItemInfo, GameObject root)
    {
        UICommonUtil.MakeItemSquare(aItemInfo, root);
    }

    /// <summary>
    /// Adds an IncreaseNumber component the first time it is needed and returns the duration from
    /// SetNumberInfo. Step_IncreaseAward treats that duration as seconds and multiplies it by 1000.
    /// A null label returns 0, which counts as instant.
    /// </summary>
    private float IncreaseLabel(UILabel aLabel, int award)
    {
        if (null == aLabel)
        {
            return 0f;
        }

        //增加预设检测是否有IncreaseNumber组件，没有则添加
        IncreaseNumber incScript = aLabel.GetComponent(typeof(IncreaseNumber)) as IncreaseNumber;
        if (null == incScript)
        {
            incScript = aLabel.gameObject.AddComponent(typeof(IncreaseNumber)) as IncreaseNumber;
        }
        return incScript.SetNumberInfo(award);
    }

    /// <summary>
    /// The argument is ignored.
    /// </summary>
    private void EnableBtn(bool b)
    {
        EnableBtn();
    }

    /// <summary>
    /// Activates the child named "Button", then sends Event_BattleWinOkButtonEnable through the
    /// event factory.
    /// </summary>
    private void EnableBtn()
    {
        this.gameObject.transform.Find("Button").gameObject.SetActiveRecursively(true);
        Welvavex.Logic.Util.Event_BattleWinOkButtonEnable eve = new Welvavex.Logic.Util.Event_BattleWinOkButtonEnable();
        Welvavex.Base.Event.IEventFactory.GetInstance().SendEvent(eve);
    }

    private void Disable()
    {
        SourceGo = null;
    }
    
    /// <summary>
    /// A null SourceGo makes pending timers stop: UpdateStep returns early and Step_ShowStar only
    /// logs a warning.
    /// </summary>
    void OnDestroy()
    {
        SourceGo = null;
    }

}
