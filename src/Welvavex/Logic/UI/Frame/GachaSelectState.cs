/*
 * Implements the gacha type-select phase. Start fills the SubFrame1 selector and schedules its
 * opening animation on a timer. End schedules the reverse animation when GachaFrame.ChangeState
 * moves on. Refresh writes the remaining-times label for each of the three gacha types and the
 * credit bar. It also switches card 1 between its gold-price layout and its time-limit layout.
 */
using UnityEngine;
using Welvavex.Base.Time;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using Welvavex.Base.NetWork;
using Welvavex.Logic.Util;
using Welvavex.Base.UI;
using Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// GachaFrame.GetState creates a new instance for every visit. It tags itself eSelectTypeFrame
    /// and keeps the owning frame for its UI lookups.
    /// </summary>
    class GachaSelectState : StateBase
    {

        public GachaSelectState(GachaFrame aFrame) 
        {
            this.mState = EGachaFrameState.eSelectTypeFrame;
            frame = aFrame;
        }

        public override void Start()
        {
            Refresh();
            int timerId = 0;
            // The opening animation runs from an eWait timer. End uses an eInstant timer for the
            // reverse animation.
            TimerFactory.GetInstance().Create((int)ETime.eWait, OnPlayStartAnim, out timerId, false, false, true);
            TimerFactory.GetInstance().Start(timerId);
        }

        public override void End()
        {
            int timerId = 0;
            TimerFactory.GetInstance().Create((int)ETime.eInstant, OnPlayEndAnim, out timerId, false, false, true);
            TimerFactory.GetInstance().Start(timerId);
        }

        private void OnPlayStartAnim()
        {
            frame.PlayAnimation(string.Empty, "SubFrame1/SelectFrame", true);
        }

        // 播放 复原 转盘动画
        private void OnPlayEndAnim()
        {
            frame.PlayAnimation(string.Empty, "SubFrame1/SelectFrame", false);
        }

        public void Refresh()
        {
            // 显示选择ui
            GameObject go = frame.GetRoot();
            if (null == go)
            {
                return;
            }
            Transform grp = go.transform.FindChild("SubFrame1");


            if (null != grp)
            {
                grp.gameObject.SetActiveRecursively(true);
            }

            // 设置次数
            string str = Formula_cs.GetGachaTimes(EGachaType.eFreeGacha).ToString();
            // Each gacha_timelimit label gets the remaining times for its type: free on card 1,
            // credit on card 3 and gem on card 2.
            str = Welvavex.Base.MLan.MLangMgr.Inst().GetTextByAlias("gacha_timelimit", new string[]{str});
            SetLabel(grp.gameObject, "SelectFrame/GachaCard1/CardBack/gacha_timelimit", str);
            int credit =  Formula_cs.GetGachaTimes(EGachaType.eCreditGacha);
            str = credit.ToString();
            str = Welvavex.Base.MLan.MLangMgr.Inst().GetTextByAlias("gacha_timelimit", new string[]{str});
            SetLabel(grp.gameObject, "SelectFrame/GachaCard3/CardBack/gacha_timelimit", str);
            // The credit card's reminder shows only when its remaining times count is above 0.
            go.transform.Find("SubFrame1/SelectFrame/GachaCard3/Remind").gameObject.SetActive(credit > 0);
            str = Formula_cs.GetGachaTimes(EGachaType.eGemGacha).ToString();
            str = Welvavex.Base.MLan.MLangMgr.Inst().GetTextByAlias("gacha_timelimit", new string[]{str});
            SetLabel(grp.gameObject, "SelectFrame/GachaCard2/CardBack/gacha_timelimit", str);

            //显示货币
            frame.RefreshRes();
            

            // 设置物件显示
            bool isGoldFree = LocalUserData.GetInstance().userListData.gacha_cnt <= 0;
            // With gacha_cnt at 0 or below, card 1 shows the gold price, gold icon and gold frame.
            // Otherwise, for example with gacha_cnt 2, it shows the time limit and the free frame
            // instead.
            SetLabel(grp.gameObject, "SelectFrame/GachaCard1/CardBack/num", Formula_cs.GetGoldPrice().ToString());
            
            go.transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/gold").gameObject.SetActive(isGoldFree);
            go.transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/num").gameObject.SetActive(isGoldFree);

            go.transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/gacha_timelimit").gameObject.SetActive(!isGoldFree);
            go.transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/gacha_frame_free").gameObject.SetActive(!isGoldFree);
            go.transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/gacha_frame_gold").gameObject.SetActive(isGoldFree);


            // 按钮状态统一处理
            frame.ChangeButtonStatus("Window/Btn_close", true);
        }
    }
}
