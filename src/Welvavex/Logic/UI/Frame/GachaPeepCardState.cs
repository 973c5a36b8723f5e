/*
 * Runs the peep state, which reveals the four cards on offer before repeated drawing starts. Start
 * clears the draw slot so clicking a card does nothing, binds the back and start buttons, and
 * sends a peep request with the screen blocked. A successful reply puts each returned item in card
 * slots 1 to 4, plays a timed flip of all cards, and then shows the buttons. Start moves to
 * eMultiDrawFrame; Back runs a shuffle and withdraw chain and returns to eDrawCardFrame.
 */
namespace Welvavex.Logic.UI.Frame
{
    using Welvavex.Base.Event;
    using Welvavex.Base.NetWork;
    using Welvavex.Base.Time;
    using Welvavex.Base.UI;
    using Welvavex.Base.Util;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class GachaPeepCardState : StateBase
    {
        /// <summary>
        /// Holds the list from the latest successful peep reply. It is replaced wholesale on each
        /// reply and only used to fill the card slots.
        /// </summary>
        private List<itemInfo> itemInfoes = new List<itemInfo>();

        public GachaPeepCardState(GachaFrame aFrame)
        {
            this.mState = EGachaFrameState.ePeepFrame;
            this.frame = aFrame;
        }

        public override void End()
        {
            // Clears only the start and back slots. The draw slot, eLuckyDraw, is cleared in Start
            // instead.
            GUIEventMgr.funcs[GUIFrameEventID.eStartContiDrawBtn] = null;
            GUIEventMgr.funcs[GUIFrameEventID.eBackContiDrawBtn] = null;
            // Hides the back and start buttons. The close button stays disabled by ShowBtn.
            ShowBtn(false);
        }

        /// <summary>
        /// The order differs from the multi-draw Back. Here the cards shuffle first (up at 100,
        /// down and cleared at 800), the withdraw plays at 0x5dc (1500), and the state switch comes
        /// at 0x6a4 (1700).
        /// </summary>
        private void OnClkBack(GameObject go, UnityEngine.Object obj, string command)
        {
            this.frame.OnClkContiDrawBack(delegate {
                int num = 0;
                TimerFactory.GetInstance().CreateAndStart(100, delegate {
                    if (null != this.frame.GetRoot())
                    {
                        for (int index = 1; index <= 4; index++)
                        {
                            this.frame.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard" + index + "/GachaCard", true, null);
                        }
                    }
                }, out num, false, false, true);
                TimerFactory.GetInstance().CreateAndStart(800, delegate {
                    if (null != this.frame.GetRoot())
                    {
                        for (int index = 1; index <= 4; index++)
                        {
                            this.frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + index + "/GachaCard", true, null);
                        }
                    }
                }, out num, false, false, true);
                TimerFactory.GetInstance().CreateAndStart(800, delegate {
                    frame.ClearCardGrp();
                }, out num, false, false, true);
                TimerFactory.GetInstance().CreateAndStart(0x5dc, delegate {
                    this.frame.PlayWithdrawAnim();
                }, out num, false, false, true);
                TimerFactory.GetInstance().CreateAndStart(0x6a4, delegate {
                    this.frame.ChangeState(EGachaFrameState.eDrawCardFrame);
                }, out num, false, false, true);
            });
        }

        /// <summary>
        /// Goes straight to the multi-draw state, whose Start re-registers eLuckyDraw and shuffles
        /// the cards.
        /// </summary>
        private void OnClkStartContiDraw(GameObject go, UnityEngine.Object obj, string command)
        {
            this.frame.ChangeState(EGachaFrameState.eMultiDrawFrame);
        }

        public override void Start()
        {
            // Clearing eLuckyDraw keeps card clicks from starting a draw while the cards are only
            // being shown.
            GUIEventMgr.funcs[GUIFrameEventID.eLuckyDraw] = null;
            GUIEventMgr.funcs[GUIFrameEventID.eBackContiDrawBtn] = new GUIEventMgr.EventFunction(this.OnClkBack);
            GUIEventMgr.funcs[GUIFrameEventID.eStartContiDrawBtn] = new GUIEventMgr.EventFunction(this.OnClkStartContiDraw);
            this.frame.HideAllBtn4Subframe2();
            ShowBtn(false);
            this.frame.EnableCardClick(false);
            // Blocks input until the reply arrives. On failure only the nethint event is sent, so
            // the buttons stay hidden and card clicks stay off.
            UIUtil.BlockScreenForWaiting(true);
            CTSpeekGachaStart nMsg = new CTSpeekGachaStart();
            nMsg.GachaType = (int) this.frame.curGachaType;
            SocketClient.ShareInstance().SendMsg(nMsg, delegate (SimpleJson.JsonObject jd) {
                UIUtil.BlockScreenForWaiting(false);
                STCpeekGachaStart start = new STCpeekGachaStart();
                start.Parse(jd);
                if (start.code == ErrorCode.OK)
                {
                    this.itemInfoes = start.Items;
                    ShowGachaItem(this.itemInfoes);
                    ShowPeepResuAnim();
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", start.code);
                }
            });
        }

        private void ShowBtn(bool show)
        {
            this.frame.ChangeButtonStatus("Window/Btn_close", false);
            this.frame.ChangeButtonStatus("SubFrame2/DrawFrame/BackContiDrawBtn", show);
            this.frame.ChangeButtonStatus("SubFrame2/DrawFrame/StartContiDrawBtn", show);
        }

        /// <summary>
        /// List index 0 goes to card slot 1, so with four items the slots 1 to 4 each get one.
        /// </summary>
        private void ShowGachaItem(List<itemInfo> items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                this.frame.ShowItem(items[i], i + 1);
            }
        }

        /// <summary>
        /// All four cards flip down at 0x3e8 (1000) and slowly up at 0x7d0 (2000). The back and
        /// start buttons appear at 0xbb8 (3000), after the reveal.
        /// </summary>
        private void ShowPeepResuAnim()
        {
            int num = 0;
            TimerFactory.GetInstance().CreateAndStart(0x3e8, delegate {
                if (null != this.frame.GetRoot())
                {
                    for (int index = 1; index <= 4; index++)
                    {
                        this.frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + index + "/GachaCard", false, null);
                    }
                }
            }, out num, false, false, true);
            TimerFactory.GetInstance().CreateAndStart(0x7d0, delegate {
                if (null != this.frame.GetRoot())
                {
                    for (int index = 1; index <= 4; index++)
                    {
                        this.frame.PlayAnimation("gachaCard_slowUp", "SubFrame2/GachaCard" + index + "/GachaCard", false, null);
                    }
                }
            }, out num, false, false, true);
            TimerFactory.GetInstance().CreateAndStart(0xbb8, delegate {
                this.ShowBtn(true);
            }, out num, false, false, true);
        }
    }
}
