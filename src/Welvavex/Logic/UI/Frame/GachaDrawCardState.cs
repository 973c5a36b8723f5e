/*
 * Runs the card-draw step of GachaFrame: four face-down cards, Back, Try and Peep buttons, and one
 * paid or free draw per round. Start binds the click handlers, shows prices and buttons, and plays
 * the opening animation after a delay. A card click checks affordability, locks the UI, sends the
 * gacha request, and on reply plays a timed result sequence that shows the buttons again. Try and
 * Back replay the card flips on timers, then either reopen the round or switch to the type-select
 * state. The drawState flag, set by a draw and cleared by Restart, decides which buttons ShowBtn
 * reveals.
 */
using System;
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using Welvavex.Base.Res;
using Welvavex.Base.Time;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using SimpleJson;
using UnityEngine;
using Welvavex.Base.Db;

namespace Welvavex.Logic.UI.Frame
{
	class GachaDrawCardState : StateBase
	{
		/// <summary>
		/// True once a draw request is sent, until Restart clears it; with it set ShowBtn offers
		/// Try instead of Peep.
		/// </summary>
		private bool drawState;

		public GachaDrawCardState(GachaFrame aFrame)
		{
			mState = EGachaFrameState.eDrawCardFrame;
			frame = aFrame;
		}

		public override void Start()
		{
			drawState = false;
            // Handlers are assigned with '=', not '+=', so each event ID holds only this state's
            // handler and any earlier one is replaced.
            GUIEventMgr.funcs[GUIFrameEventID.ePeepBtn] = OnClkPeepBtn;
			GUIEventMgr.funcs[GUIFrameEventID.eGachaBackToSelect] = OnClickBack;
			GUIEventMgr.funcs[GUIFrameEventID.eLuckyDraw] = OnClickLuckyDraw;
		    GUIEventMgr.funcs[GUIFrameEventID.eGachaTry] = OnClickTry;
			frame.EnableCardClick(true);

			frame.HideAllBtn4Subframe2();
			ShowBtn(true);

			ShowDrawPrice();

			Event_NewbieStartGachaSelectCard ne = new Event_NewbieStartGachaSelectCard();
			IEventFactory.GetInstance().SendEvent(ne);
			// NewFeaturePeep unregisters itself on first call, so it runs at most once per Start.
			IEventFactory.GetInstance().RegisterEvent(ECustomEventID.NewFeaturePeep, NewFeaturePeep);
            int timerId = 0;
            TimerFactory.GetInstance().CreateAndStart(1000, frame.PlayOpenDrawAnim, out timerId, false, false, true);
		}


		public override void End()
		{
			frame.ClearCardGrp();
			ShowBtn(false);
		}

		private void NewFeaturePeep(EventDataBase data)
		{
			IEventFactory.GetInstance().UnregisterEvent(ECustomEventID.NewFeaturePeep, NewFeaturePeep);

			frame.ShowPeepBtnEffect(false);
			// Only free and gem draws have a peep tutorial; credit draws get none.
			if (frame.curGachaType == EGachaType.eFreeGacha)
			{
				if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.ePeepByGold))
				{
					int tutorialMsgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.ePeepByGold);
					UICommonUtil.ShowAssistant(tutorialMsgId,true);
					frame.ShowPeepBtnEffect(true);
				}
			}
			else if (frame.curGachaType == EGachaType.eGemGacha)
			{
				if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.ePeepByGem))
				{
					int tutorialMsgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.ePeepByGem);
					UICommonUtil.ShowAssistant(tutorialMsgId,true);
					frame.ShowPeepBtnEffect(true);
				}
			}
		}

		private void OnClickLuckyDraw(GameObject go, UnityEngine.Object obj, string command)
		{
			// The affordability check runs before the index is parsed, so a refused draw changes
			// nothing.
			if (ErrMgrFact.Inst().Process(Formula_cs.CanGacha(frame.curGachaType, EGachaPriceType.eNormDraw, 0))
			    != ErrorCode.OK)
			{
				return;
			}
			Int32 cardIdx;
			// The command carries the card number as text, e.g. "3" gives cardIdx 3 and the path
			// SubFrame2/GachaCard3/GachaCard; unparsable text also returns before any state
			// changes.
			if (!SysUtil.TryParseIntValue(command, out cardIdx))
			{
				return;
			}

			frame.clickCardIdx = cardIdx;
			drawState = true;
			Formula_cs.ReFreshLocalData_Gacha(frame.curGachaType, EProcessType.eFromNative);
			frame.EnableCardClick(false);
			// Buttons stay hidden until ShowGachaResultAnimation re-enables them at 3000 ms, or an
			// error reply shows them, so no second draw can start mid-request.
			ShowBtn(false);
			SendReqMsg(frame.clickCardIdx);
			// The clicked card flips down at once, while the request is still in flight.
			frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + frame.clickCardIdx + "/GachaCard", false);
		}

		private void OnClickTry(GameObject go, UnityEngine.Object obj, string command)
		{
			if (ErrMgrFact.Inst().Process(Formula_cs.CanGacha(frame.curGachaType, EGachaPriceType.eNormDraw, 0))
			    != ErrorCode.OK)
			{
				return;
			}
			Restart();
		}

		/// <summary>
		/// Timeline: at 100 ms all four cards flip up, at 800 ms they flip down and the card group
		/// is cleared, and at 1000 ms clicks, prices and buttons return. drawState is cleared now,
		/// before that last callback, so its ShowBtn hides Try and shows Peep.
		/// </summary>
		private void Restart()
		{
			//向上翻上来的卡需要重新翻下去
			frame.ClearHeroModal();

            int timerId;
            TimerFactory.GetInstance().CreateAndStart(100, () =>
            {
                //所有卡牌向上翻准备换牌
                if (null == frame.GetRoot())
                {
                    return;
                }
                for (int i = 1; i <= 4; ++i)
                {
                    frame.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard" + i + "/GachaCard", true);
                }
            }, out timerId, false, false, true);
            TimerFactory.GetInstance().CreateAndStart(800, () =>
            {
                if (null == frame.GetRoot())
                {
                    return;
                }
                //所有卡牌翻下准备换牌
                for (int i = 1; i <= 4; ++i)
                {
                    frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + i + "/GachaCard", true);
                }
            }, out timerId, false, false, true);
            TimerFactory.GetInstance().CreateAndStart(800, frame.ClearCardGrp, out timerId, false, false, true);
            TimerFactory.GetInstance().CreateAndStart(1000, () =>
            {
                frame.EnableCardClick(true);
                ShowDrawPrice();
                ShowBtn(true);
                //重置位置信息
                frame.AllowCardBackCollider(true);
            }, out timerId, false, false, true);

			drawState = false;
		}

		private void OnClkPeepBtn(GameObject go, UnityEngine.Object obj, string command)
		{
			// A credit draw skips both unlock checks and goes straight to the peep check.
			if (frame.curGachaType == EGachaType.eFreeGacha)
			{	
				if (!UICommonUtil.UnlockNewFeature(EHomeFeature.ePeepByGold, true))
				{
					return;
				}
				//毕业红点
				if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.ePeepByGold))
				{
					UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.ePeepByGold);
				}
				frame.ShowPeepBtnEffect(false);
			}
			else if (frame.curGachaType == EGachaType.eGemGacha)
			{
				if (!UICommonUtil.UnlockNewFeature(EHomeFeature.ePeepByGem, true))
				{
					return;
				}
				if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.ePeepByGem))
				{
					UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.ePeepByGem);
				}
				frame.ShowPeepBtnEffect(false);
			}

			// Unlock and first-click handling happen before this check, so a refused peep can
			// still clear the button effect.
			if (ErrMgrFact.Inst().Process(Formula_cs.CanPeepCard(frame.curGachaType)) != ErrorCode.OK)
			{
				return;
			}
			frame.ChangeState(EGachaFrameState.ePeepFrame);
		}

		private void OnClickBack(GameObject go, UnityEngine.Object obj, string command)
		{
            // Timeline: 100 ms withdraw animation, 300 ms all cards flip up, 800 ms flip down and
            // clear, 1000 ms switch to the type-select state. drawState is left as it is.
            int timerId;
            TimerFactory.GetInstance().CreateAndStart(100, () =>
            {
                frame.PlayWithdrawAnim();
            }, out timerId, false, false, true);
            
            TimerFactory.GetInstance().CreateAndStart(300, () =>
            {
                if (null == frame.GetRoot())
                {
                    return;
                }
                //所有卡牌向上翻准备退出
                for (int i = 1; i <= 4; ++i)
                {
                    frame.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard" + i + "/GachaCard", true);
                }
            }, out timerId, false, false, true);
            TimerFactory.GetInstance().CreateAndStart(800, () =>
            {
                if (null == frame.GetRoot())
                {
                    return;
                }
                //所有卡牌翻下准备退出
                for (int i = 1; i <= 4; ++i)
                {
                    frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + i + "/GachaCard", true);
                }
            }, out timerId, false, false, true);
            TimerFactory.GetInstance().CreateAndStart(800, frame.ClearCardGrp, out timerId, false, false, true);
            TimerFactory.GetInstance().CreateAndStart(1000, () =>
            {
                frame.ChangeState(EGachaFrameState.eSelectTypeFrame);
            }, out timerId, false, false, true);
		}

		/// <summary>
		/// All four buttons are first set to show; when showing, Try and Peep are then overridden
		/// by drawState. When hiding, all four stay hidden.
		/// </summary>
		private void ShowBtn(bool show)
		{
			frame.ChangeButtonStatus("Window/Btn_close", show);
			frame.ChangeButtonStatus("SubFrame2/DrawFrame/BackButton", show);
			frame.ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", show);
			frame.ChangeButtonStatus("SubFrame2/DrawFrame/PeepBtn", show);
            if (show)
            {
                if (drawState)
                {
                    frame.ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", true);
                    frame.ChangeButtonStatus("SubFrame2/DrawFrame/PeepBtn", false);
                }
                else
                {
                    frame.ChangeButtonStatus("SubFrame2/DrawFrame/TryButton", false);
                    // The Peep button appears for any type except credit draws, and its returned
                    // object is passed on to show its gold cost.
                    GameObject go = frame.ChangeButtonStatus("SubFrame2/DrawFrame/PeepBtn", (EGachaType.eCreditGacha != frame.curGachaType));
                    frame.ShowPeepBtnGold(go);
                }
            }
		}

		private void ShowDrawPrice()
		{
			// Stays false for any type not listed below.
			bool isShowFree = false;
			switch (frame.curGachaType)
			{
				case EGachaType.eFreeGacha:
						{
							// Free draw: true only when gacha_cnt is 0 or below, e.g. 0 gives true
							// and 2 gives false.
							isShowFree = 0 >= LocalUserData.GetInstance().userListData.gacha_cnt;
						}
						break;
				case EGachaType.eGemGacha:
						{
							isShowFree = true;
						}
						break;
				case EGachaType.eCreditGacha:
						{
							isShowFree = false;
						}
						break;
			}

            Transform node;
            Transform grpGo = frame.GetRoot().transform.FindChild("SubFrame2");
			for (Int32 i = 1; i <= 4; ++i)
			{
				// When the flag is true the price label and money icon are visible and
				// general_flip is hidden; when false it is the reverse. The price text is written
				// either way.
				node = frame.ShowGo(grpGo, "GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button/num", isShowFree);
				node.GetComponent<UILabel>().text = Formula_cs.GetGachaPrice(
					frame.curGachaType, EGachaPriceType.eNormDraw, 0).ToString();
				
                node = frame.ShowGo(grpGo, "GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button/gold", isShowFree);
				node.GetComponent<UISprite>().spriteName = UICommonUtil.GetMoneyIconName(Formula_cs.GetGachaMoneyType(frame.curGachaType));

				//免费卡背和收费卡背切换
				frame.ShowGo(grpGo, "GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button/general_flip", !isShowFree);
			}
		}

		private void SendReqMsg(Int32 clickIdx)
		{
			// The screen stays blocked until the reply arrives.
			UIUtil.BlockScreenForWaiting(true);
			CTSgacha req = new CTSgacha();
			// clickIdx is the 1-based card number parsed from the click command.
			req.ClickIndex = clickIdx;
			req.GachaType = (Int32)frame.curGachaType;
			SocketClient.ShareInstance().SendMsg(req, (JsonObject jd) =>
			{
				STCgacha rd = new STCgacha();
				rd.Parse(jd);
				if (rd.code == ErrorCode.OK)
				{
                    UIUtil.BlockScreenForWaiting(false);
					// Any value other than 1 counts as false.
					frame.CardToSoul = (rd.IsCard2Soul == 1) ? true : false;
					frame.RoleTo3D = (rd.IsNewCard == 1) ? true : false;
					frame.SoulNum = rd.SoulNumber;
					frame.ShowGacha(rd.Items);

					// RoleTo3D and CardToSoul are read when the timers are scheduled, so they must
					// be set before this call.
					ShowGachaResultAnimation();
				}
				else
				{
					// On error card clicks stay off; the buttons are shown so the retry or back
					// paths can restore them.
					UIUtil.BlockScreenForWaiting(false);
					ShowBtn(true);
					EventSystem.Instance().DispatchEvent("nethint", rd.code);
				}
			});
		}

		private void ShowGachaResultAnimation()
		{
            // Timeline: 400 ms the chosen card flips up, 1000 ms the other three flip down, 2000
            // ms they slowly flip up, 3000 ms the buttons return.
            int timerId;
            TimerFactory.GetInstance().CreateAndStart(400, () =>
            {
				frame.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard" + frame.clickCardIdx + "/GachaCard", false);
            }, out timerId, false, false, true);
			//2.抽卡结果，其他卡片从上往下翻
            TimerFactory.GetInstance().CreateAndStart(1000, () =>
            {
                for (int c = 1; c <= 4; ++c)
                {
                    if (c != frame.clickCardIdx)
                    {
						frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + c + "/GachaCard", false);
                    }
                }
            }, out timerId, false, false, true);
			//3.如果抽出新卡或卡转魂
			if (frame.RoleTo3D || frame.CardToSoul)
			{
				// New-card or card-to-soul results add the card effect at 1000 ms and the role
				// change at 2000 ms.
				TimerFactory.GetInstance().CreateAndStart(1000, frame.CardEffect, out timerId, false, false, true);
				TimerFactory.GetInstance().CreateAndStart(2000, frame.Card2Role, out timerId, false, false, true);
			}
			if (frame.CardToSoul)
			{
				// Card-to-soul results also show their tip at 2000 ms, alongside the role change.
				TimerFactory.GetInstance().CreateAndStart(2000, frame.Card2SoulTips, out timerId, false, false, true);
			}
			//4.其他卡慢慢翻上来
            TimerFactory.GetInstance().CreateAndStart(2000, () =>
            {
                for (int c = 1; c <= 4; ++c)
                {
                    if (c != frame.clickCardIdx)
                    {
						frame.PlayAnimation("gachaCard_slowUp", "SubFrame2/GachaCard" + c + "/GachaCard", false);
                    }
                }
            }, out timerId, false, false, true);
			//5.启用按钮
            TimerFactory.GetInstance().CreateAndStart(3000, () =>
            {
                // drawState is still true here, so this shows Try and hides Peep.
                ShowBtn(true);
                EventSystem.Instance().DispatchEvent("NewbieGachaEnd",null);
            }, out timerId, false, false, true);
		}
	}
}
