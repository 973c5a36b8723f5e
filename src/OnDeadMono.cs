/*
 * Plays a chain of AnimEventItem components one after another, ordered by their index field.
 * InitEventItem collects the items from animEventItemGo into a dictionary keyed by index.
 * StartShow starts the chain either at once or after startDelay, which Update waits out. Each item
 * gets ReFreshItem as its end callback, so when it finishes the next index is shown; when the next
 * index is missing, the chain ends and, if autoRepeat is set, is rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Time;
using Welvavex.Logic.Util;
using Welvavex.Base.Util;

[RequireComponent(typeof(AnimEventItem))]
public class OnDeadMono : MonoBehaviour
{
    public bool autoStart = false;  //是否自动开始
    public bool autoRepeat = false; // 是否可以重复播放这个动画
    public GameObject animEventItemGo = null;// 动画物体对象
    public float startDelay = 0.0f;  //开始延迟
    public float endDelay = 1.0f;  //结束延迟
    [HideInInspector]
    public EAnimNameType playType = EAnimNameType.none;  // 播放动作的类型
    [HideInInspector]
    public EOtherGoType otherGoType = EOtherGoType.ePlayerHero;

    //s_private
    private Dictionary<int, AnimEventItem> animItemDic = new Dictionary<int, AnimEventItem>();  // 受到对象的数组
    private bool hasItem = false;  // 是否有动作
    private float startTime = 0.0f;
    private bool delayStart = false;
    private int curIndex = 0;
    //e_private
    #region MonoBehaviour coroutine
    // Use this for initialization
    void Start()
    {
        InitEventItem();
    }

    // Update is called once per frame
    void Update()
    {
        if (!delayStart || !hasItem)
        {
            return;
        }

        // startTime is set when StartShow arms the delay, so the delay is measured from the
        // StartShow call.
        if (startTime + startDelay > Time.time)
        {
            return;
        }

        ShowTime();
        StartDelay_End();
    }
    #endregion MonoBehaviour coroutine
    
    #region real function

    private void StartDelay_End()
    {
        delayStart = false;
        startTime = 0.0f;
    }
    
    public void StartShow()
    {
        if (0.0f < startDelay)
        {
            startTime = Time.time;
            delayStart = true;
        }
        else
        {
            ShowTime();
        }
    }
    
    private void End()
    {
        hasItem = false;
        delayStart = false;
    }
    
    private void ShowTime()
    {
        if (!hasItem)
        {
            return;
        }

        // Items are looked up by consecutive index starting at 0, so the chain stops at the first
        // gap: with indices 0, 1 and 3, item 3 never plays.
        if (animItemDic.ContainsKey(curIndex))
        {
            AnimEventItem item = animItemDic[curIndex];
            if (curIndex < animItemDic.Count)
            {
                item.onEndCb = this.ReFreshItem;
            }
            item.playType = this.playType;
            item.otherGoType = this.otherGoType;
            // Incremented before ShowTime, so an item that finishes inside its own ShowTime call
            // already moves on to the next index.
            curIndex++;
            item.ShowTime();
        }
        else
        {
            // End
            End();
            if (autoRepeat)
            {
                // InitEventItem resets curIndex and, if autoStart is set, starts the chain again.
                InitEventItem();
            }
        }
    }
    #endregion real_function

    void OnDestroy()
    {

    }
    #region out_cb
    void ReFreshItem()
    {
        ShowTime();
    }
    #endregion out_cb_end


    #region init_function

    private void InitEventItem()
    {
        // 临时测试方式： 由编辑器判定释放物体
        hasItem = false;

        if (null == animEventItemGo)
        {
            return;
        }

        // 更新显示状态,如果是带旧状态，则清空状态
        Component[] coms = animEventItemGo.GetComponents(typeof(AnimEventItem));
        
        // 如果没有物体
        if (null == coms || 0 >= coms.Length)
        {
            return;
        }

        // 如果字典里面没东西
        if (null == animItemDic)
        {
            animItemDic = new Dictionary<int, AnimEventItem>();
        }

        #region 重新创建物体
        AnimEventItem eventItem = null; 
        foreach( Component item in coms)
        {
            // 如果没有获得组件对象
            if (null == item)
            {
                continue;
            }

            eventItem = (AnimEventItem)item;
            if (null == eventItem)
            {
                continue;
            }

            // Entries are never removed, so items from an earlier call remain; for a repeated
            // index, the last component found wins.
            if (!animItemDic.ContainsKey(eventItem.index))
            {
                animItemDic.Add(eventItem.index, eventItem);
            }
            else
            {
                animItemDic[eventItem.index] = eventItem;
            }
        }
        #endregion
        // Resets the chain to start from index 0.
        curIndex = 0;
        hasItem = true;

        #region 事件触发
        if (autoStart)
        {
            this.StartShow();
        }
        
        #endregion
    }

    #endregion init_function
}
