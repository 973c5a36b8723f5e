/*
 * Runs the gacha frame's repeated-draw state. Start binds the draw, back and change buttons,
 * shuffles the four cards with timed animations, and then shows the price and the buttons. Each
 * click on a card checks that the player can pay for draw number contiDrawCount and sends one
 * request. A successful reply stores the result flags on the shared GachaFrame, raises the count
 * and plays the reveal. Back returns to eDrawCardFrame and Change goes to ePeepFrame, each after
 * its own chain of timed animations. End hides the buttons and turns off the card-back colliders.
 */
namespace Welvavex.Logic.UI.Frame
{
    using Welvavex.Base.Event;
    using Welvavex.Base.NetWork;
    using Welvavex.Base.Time;
    using Welvavex.Base.UI;
    using Welvavex.Base.Util;
    using Welvavex.Logic.UData;
    using SimpleJson;
    using System;
    using UnityEngine;

    internal class GachaMultiDrawState : StateBase
    {
        /// <summary>
        /// Number of the next draw in this state, starting at 1. It is passed to the affordability
        /// check, the price label and the request's Count. It rises only after a successful reply
        /// and is not reset in Start, so it carries over for as long as this instance lives.
        /// </summary>
        private int contiDrawCount = 1;

        public GachaMultiDrawState(GachaFrame aFrame)
        {
            this.mState = EGachaFrameState.eMultiDrawFrame;
            this.frame = aFrame;
        }

        /// <summary>
        /// Undoes what Start enables on screen. The button handlers stay registered until another
        /// state overwrites their slots.
        /// </summary>
        public override void End()
        {
            ShowBtn(false);
            this.frame.AllowCardBackCollider(false);
        }

        /// <summary>
        /// The animation chain runs only inside the callback given to OnClkContiDrawBack. The modal
        /// is cleared at once, then the timers fire in order: withdraw at 100, cards up at 400,
        /// cards down and ClearCardGrp at 800, and the switch to eDrawCardFrame at 1000. Every
        /// timer id goes into the same discarded num, so none of these timers can be cancelled from
        /// here.
        /// </summary>
        private void OnClkBack(GameObject go, UnityEngine.Object obj, string command)
        {
            this.frame.OnClkContiDrawBack(delegate {
                this.frame.ClearHeroModal();
                int num;
                TimerFactory.GetInstance().CreateAndStart(100, delegate {
                    this.frame.PlayWithdrawAnim();
                }, out num, false, false, true);
                TimerFactory.GetInstance().CreateAndStart(400, delegate {
                    // Checks that the frame's root still exists before touching its children,
                    // because the frame may have been closed before the timer fires.
                    if (null != this.frame.GetRoot())
                    {
                        for (int j = 1; j <= 4; j++)
                        {
                            this.frame.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard" + j + "/GachaCard", true, null);
                        }
                    }
                }, out num, false, false, true);
                TimerFactory.GetInstance().CreateAndStart(800, delegate {
                    if (null != this.frame.GetRoot())
                    {
                        for (int j = 1; j <= 4; j++)
                        {
                            this.frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + j + "/GachaCard", true, null);
                        }
                    }
                }, out num, false, false, true);
                // Uses the same delay as the gachaCard_down timer, so which of the two runs first
                // depends on TimerFactory's ordering.
                TimerFactory.GetInstance().CreateAndStart(800, delegate {
                    this.frame.ClearCardGrp();
                }, out num, false, false, true);
                TimerFactory.GetInstance().CreateAndStart(1000, delegate {
                    this.frame.ChangeState(EGachaFrameState.eDrawCardFrame);
                }, out num, false, false, true);
            });
        }

        /// <summary>
        /// Runs the same withdraw and shuffle chain as Back, but without a callback through the
        /// frame. It ends by playing the open-draw animation and switching to the peep state.
        /// </summary>
        private void OnClkChange(GameObject go, UnityEngine.Object obj, string command)
        {
            this.frame.ClearHeroModal();
            int num = 0;
            TimerFactory.GetInstance().CreateAndStart(100, delegate {
                this.frame.PlayWithdrawAnim();
            }, out num, false, false, true);
            TimerFactory.GetInstance().CreateAndStart(400, delegate {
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
                this.frame.ClearCardGrp();
            }, out num, false, false, true);
            // 0x3e8 is 1000, the same delay as the state switch that follows, so both fire once
            // the cards-down step at 800 is done.
            TimerFactory.GetInstance().CreateAndStart(0x3e8, delegate {
                this.frame.PlayOpenDrawAnim();
            }, out num, false, false, true);
            TimerFactory.GetInstance().CreateAndStart(0x3e8, delegate {
                this.frame.ChangeState(EGachaFrameState.ePeepFrame);
            }, out num, false, false, true);
        }

        /// <summary>
        /// The command string carries the clicked card's slot number, from 1 to 4. Nothing happens
        /// if it does not parse, or if the affordability check returns anything other than
        /// ErrorCode.OK.
        /// </summary>
        private void OnClkDraw(GameObject go, UnityEngine.Object obj, string command)
        {
            int num;
            // Both the price check and the request use contiDrawCount. After two successful draws,
            // for example, the check is for draw 3 at the eMultiDrawPrice rate.
            if (SysUtil.TryParseIntValue(command, out num) && (ErrMgrFact.Inst().Process(Formula_cs.CanGacha(this.frame.curGachaType, EGachaPriceType.eMultiDrawPrice, this.contiDrawCount)) == ErrorCode.OK))
            {
                this.frame.ClearHeroModal();
                // Kept on the frame because ShowDrawResuAnim reads it to pick the card path. For
                // example, command "3" animates SubFrame2/GachaCard3/GachaCard.
                this.frame.clickCardIdx = num;
                ShowBtn(false);
                this.frame.EnableCardClick(false);
                // The screen stays blocked from send until the reply callback, which unblocks it
                // first on both the success and the failure path.
                UIUtil.BlockScreenForWaiting(true);
                CTSpeekGacha nMsg = new CTSpeekGacha();
                nMsg.ClickIndex = this.frame.clickCardIdx;
                nMsg.GachaType = (int) this.frame.curGachaType;
                nMsg.Count = this.contiDrawCount;
                SocketClient.ShareInstance().SendMsg(nMsg, delegate (JsonObject jd) {
                    UIUtil.BlockScreenForWaiting(false);
                    STCpeekGacha gacha = new STCpeekGacha();
                    gacha.Parse(jd);
                    if (gacha.code == ErrorCode.OK)
                    {
                        // The reply's 0/1 ints become frame flags. ShowDrawResuAnim reads them to
                        // decide whether to play the card effect, the role and soul steps, and the
                        // soul tip.
                        this.frame.CardToSoul = (gacha.IsCard2Soul == 1) ? true : false;
                        this.frame.RoleTo3D = (gacha.IsNewCard == 1) ? true : false;
                        this.frame.SoulNum = gacha.SoulNumber;
                        // The count is raised before the reveal is scheduled, so the price label
                        // shown at the end of ShowDrawResuAnim already quotes the next draw.
                        this.contiDrawCount++;
                        this.frame.ClearCardGrp();
                        this.frame.ShowGacha(gacha.Items);
                        ShowDrawResuAnim();
                    }
                    else
                    {
                        // On failure the error code goes out as a "nethint" event, and the buttons
                        // and card clicks disabled above are turned back on so the player can try
                        // again.
                        EventSystem.Instance().DispatchEvent("nethint", gacha.code);
                        ShowBtn(true);
                        this.frame.EnableCardClick(true);
                    }
                });
            }
        }

        /// <summary>
        /// Plain assignment replaces any handler already in these three slots, including those left
        /// by the peep state. Buttons and price appear only at the 1000 timer, after the shuffle.
        /// </summary>
        public override void Start()
        {
            GUIEventMgr.funcs[GUIFrameEventID.eLuckyDraw] = new GUIEventMgr.EventFunction(this.OnClkDraw);
            GUIEventMgr.funcs[GUIFrameEventID.eBackContiDrawBtn] = new GUIEventMgr.EventFunction(this.OnClkBack);
            GUIEventMgr.funcs[GUIFrameEventID.eChangeContiCardBtn] = new GUIEventMgr.EventFunction(this.OnClkChange);
            this.frame.ClearHeroModal();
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
            TimerFactory.GetInstance().CreateAndStart(0x3e8, delegate {
                ShowDrawPrice(true);
                ShowBtn(true);
                this.frame.AllowCardBackCollider(true);
            }, out num, false, false, true);
        }

        /// <summary>
        /// Only the clicked card flips: down at 100, slowly up at 400. Create followed by Start
        /// schedules a timer the same way CreateAndStart does. Buttons, card clicks and the
        /// refreshed price return at 2000, at the same delay as Card2Role and Card2SoulTips.
        /// </summary>
        private void ShowDrawResuAnim()
        {
            int num = 0;
            TimerFactory.GetInstance().CreateAndStart(100, delegate {
                this.frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + this.frame.clickCardIdx + "/GachaCard", false, null);
            }, out num, false, false, true);
            TimerFactory.GetInstance().CreateAndStart(400, delegate {
                this.frame.PlayAnimation("gachaCard_slowUp", "SubFrame2/GachaCard" + this.frame.clickCardIdx + "/GachaCard", false, null);
            }, out num, false, false, true);
            // A new card or a card turned into soul both get the effect at 1000 and Card2Role at
            // 2000. Only the soul case adds the tip.
            if (this.frame.RoleTo3D || this.frame.CardToSoul)
            {
                TimerFactory.GetInstance().Create(1000, new Void_Void(this.frame.CardEffect), out num, false, false, true);
                TimerFactory.GetInstance().Start(num);
                TimerFactory.GetInstance().Create(2000, new Void_Void(this.frame.Card2Role), out num, false, false, true);
                TimerFactory.GetInstance().Start(num);
            }
            if (this.frame.CardToSoul)
            {
                TimerFactory.GetInstance().Create(2000, new Void_Void(this.frame.Card2SoulTips), out num, false, false, true);
                TimerFactory.GetInstance().Start(num);
            }
            TimerFactory.GetInstance().Create(2000, delegate {
                ShowBtn(true);
                this.frame.EnableCardClick(true);
                ShowDrawPrice(true);
            }, out num, false, false, true);
            TimerFactory.GetInstance().Start(num);
        }

        /// <summary>
        /// The window close button is disabled whatever the value of show, so while this state is
        /// active the frame is left through Back or Change.
        /// </summary>
        private void ShowBtn(bool show)
        {
            this.frame.ChangeButtonStatus("Window/Btn_close", false);
            this.frame.ChangeButtonStatus("SubFrame2/DrawFrame/BackButton", show);
            GameObject btnObj = this.frame.ChangeButtonStatus("SubFrame2/DrawFrame/ChangeCardBtn", show);
            if (show)
            {
                this.frame.ShowPeepBtnGold(btnObj);
            }
        }

        /// <summary>
        /// Refreshes all four cards. The button is always visible, the price number and currency
        /// icon follow show, and the flip icon takes the opposite visibility.
        /// </summary>
        private void ShowDrawPrice(bool show)
        {
            Transform trans = null;
            Transform subFrame = this.frame.GetRoot().transform.FindChild("SubFrame2");
            for (int i = 1; i <= 4; i++)
            {
                this.frame.ShowGo(subFrame, "GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button", true);
                trans = this.frame.ShowGo(subFrame, "GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button/num", show);
                // Every card shows the same price, computed from the current contiDrawCount and
                // gacha type.
                trans.GetComponent<UILabel>().text = Formula_cs.GetGachaPrice(this.frame.curGachaType, EGachaPriceType.eMultiDrawPrice, this.contiDrawCount).ToString();
                trans = this.frame.ShowGo(subFrame, "GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button/gold", show);
                trans.GetComponent<UISprite>().spriteName = UICommonUtil.GetMoneyIconName(Formula_cs.GetGachaMoneyType(this.frame.curGachaType));
                this.frame.ShowGo(subFrame, "GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button/general_flip", !show);
            }
        }
    }
}
