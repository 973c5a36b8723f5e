/*
 * Runs a scrolling announcement as a small state machine reached through one lazily created
 * instance. ShowMarquee builds or reuses the marquee object, places the background past the right
 * edge of its clipping panel and arms it to slide in. The per-frame movers step an object left
 * until it reaches the static end point, then invoke NextMove. AnimStage moves BgIn to LblInOut,
 * repeats LblInOut while AnimationCall returns another message, then runs BgOut and starts a
 * cooldown. CurrMoveType, CurrMar, NextMove and the static start and end points are the state
 * these calls share.
 */
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Logic.UI.Frame;
using System;

public class MarqueeTool {
	
	public enum MoveType
	{
		BgIn = 1,
		LblInOut,
		BgOut,
		NoAnim
	}
	
	public delegate void NextMoveOperation();
	/// <summary>
	/// Set to the end hook of the stage just armed; a mover calls it once, when its object reaches
	/// the end point.
	/// </summary>
	public NextMoveOperation NextMove;
	
	public delegate MarqueeMesData AnimationCallBack(MarqueeMesData data);
	/// <summary>
	/// Given the message just shown, returns the next one to play; a null result makes AnimStage
	/// start the background out-slide.
	/// </summary>
	public AnimationCallBack AnimationCall;
	
	public MoveType CurrMoveType ;
	public MarqueeMesData CurrMar;
	/// <summary>
	/// Stamped when BgOut ends; while CurrIsCool is set, ShowMarquee leaves an existing marquee
	/// alone until MarqueeBgAnim.CoolingTime seconds (5 by default) have passed.
	/// </summary>
	public DateTime lastCoolingTime ;
	public bool CurrIsCool = false;
	
	

	private static MarqueeTool _inst = null;
	public MarqueeTool ()
	{
	}
	/// <summary>
	/// The Anim components call through this instance, so the state they advance is the state held
	/// here.
	/// </summary>
	public static MarqueeTool GetInstance()
	{
		if (_inst == null)
		{
			_inst = new MarqueeTool();
		}
		return _inst;
	}
	
	public float GetLblEndPointX(GameObject game)
	{
		UILabel lbl = game.GetComponent(typeof(UILabel)) as UILabel;
		UIPanel parent = game.transform.parent.GetComponent(typeof(UIPanel)) as UIPanel;
		// Left clip edge (center x minus half the width) minus half the label's estimated width,
		// which is character count times x scale; e.g. clip x 0, width 400, 10 characters at scale
		// 20 gives 0 - 200 - 100 = -300.
		return parent.clipRange.x - parent.clipRange.z /2f - lbl.text.Length * lbl.transform.localScale.x /2;
	}
	
	public float GetBgEndPointX(GameObject game)
	{
		UIPanel parent = game.transform.parent.GetComponent(typeof(UIPanel)) as UIPanel;
		// Left clip edge minus the background's full x scale; e.g. clip x 0, width 400, scale 300
		// gives -500.
		return parent.clipRange.x - parent.clipRange.z /2f - game.transform.localScale.x;
	}
	
	public float GetBgInPointX(GameObject game)
	{
		UIPanel parent = game.transform.parent.GetComponent(typeof(UIPanel)) as UIPanel;
		// The background comes to rest at the clip center.
		return parent.clipRange.x ;
	}
	
	public void MoveGameObject(float speed,GameObject game,float maxX)
	{
		// Steps a fixed amount per frame; the stop test is strict, so e.g. x 3, maxX 0, speed 2
		// runs 3, 1, -1 and stops at -1.
		if (game.transform.localPosition.x > maxX)
		{
			game.transform.localPosition -= new Vector3(speed,0,0);
		}
		else
		{
			MarqueeBgAnim anim = game.transform.GetComponent(typeof(MarqueeBgAnim)) as MarqueeBgAnim;
			// Cleared before NextMove runs, so later frames stop calling in and the hook fires
			// once.
			anim.StartMove = false;
			if (NextMove != null)
			{
				NextMove();
			}
			
		}
	}
	
	public void MoveLblGameObject(float speed,GameObject game,float maxX)
	{
		
		if (game.transform.localPosition.x > maxX)
		{
			game.transform.localPosition -= new Vector3(speed,0,0);
		}
		else
		{
			MarqueeLblAnim anim = game.transform.GetComponent(typeof(MarqueeLblAnim)) as MarqueeLblAnim;
			// Cleared before NextMove because the LblInOut stage re-arms this same label for the
			// next message; the callback's StartMove = true must come last.
			anim.StartMove = false;
			if (NextMove != null)
			{
				NextMove();
			}
			
		}
	}
	
	/// <summary>
	/// Reports the finished message to MarqueeData, then returns the message that is current after
	/// that.
	/// </summary>
	private MarqueeMesData MarqueeCallBack(MarqueeMesData back)
	{
		MarqueeData.GetInstance().PlayFinish(back);
		return MarqueeData.GetInstance().GetCurrLiveMes();
	}
	
	
	public void ShowMarquee(GameObject aRootGo)
	{
		GameObject gui = aRootGo;
		
		// Installed on every call, before the message check.
		GetInstance().AnimationCall = new MarqueeTool.AnimationCallBack(MarqueeCallBack);
		MarqueeMesData data = MarqueeData.GetInstance().GetCurrLiveMes();
		CurrMar = data;
		// With no current message nothing is built or restarted.
		if(null != data)
		{
			
			//如果有1个当前正在播放一次.直接过,否则读新的一个
			if (gui.transform.FindChild("Anchor_CT/MarqueeParent").transform.FindChild("Marquee(Clone)") != null )
			{
				
				// Time since the last BgOut finished.
				TimeSpan timer = DateTime.Now - lastCoolingTime;
				
				// Passes when not cooling or when the cooldown has run out; clearing CurrIsCool
				// makes later calls skip the time check.
				if(!CurrIsCool || ( CurrIsCool && timer.TotalSeconds > MarqueeBgAnim.CoolingTime ) )
				{
					CurrIsCool = false;
					switch(CurrMoveType)
					{
						case MarqueeTool.MoveType.BgIn:
						case MarqueeTool.MoveType.LblInOut:
							// A sequence is already running; it is left as it is.
							return;
						case MarqueeTool.MoveType.BgOut:
						{
							break;
						}
						// Idle marquee is reused: the new text goes on the label and the
						// background is reset to the saved start x and armed to slide to the clip
						// center.
						case MarqueeTool.MoveType.NoAnim:
							{
								GameObject lbl = gui.transform.FindChild("Anchor_CT/MarqueeParent/Marquee(Clone)/BroadCast").gameObject;
								
								lbl.GetComponent<UILabel>().text = data.Message;
								
								GameObject game = gui.transform.FindChild("Anchor_CT/MarqueeParent/Marquee(Clone)/Background").gameObject;
								MarqueeBgAnim anim = game.GetComponent(typeof(MarqueeBgAnim)) as MarqueeBgAnim;
								
								game.transform.localPosition = new Vector3(MarqueeBgAnim.BgStarX,game.transform.localPosition.y,game.transform.localPosition.z);
								anim.StartMove = true;
								MarqueeBgAnim.EndPointX = GetBgInPointX(game);
								 
								CurrMoveType = MarqueeTool.MoveType.BgIn;
								 
								NextMove = anim.BgInAnimEnd;
								
								break;
							}
						default:
							break;
							
					}
				}
				
			}
			else
			{
				// No marquee yet: load and parent a new one, then derive the start points from its
				// clipping panel.
				CurrIsCool = false;
				AssetRef res = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Marquee.prefab", true);
				GameObject marqueeGo = (GameObject)UnityEngine.Object.Instantiate(res.Asset);
				
				GameObject lbl = marqueeGo.transform.FindChild("BroadCast").gameObject;
				lbl.GetComponent<UILabel>().text = data.Message;
				GameObject parent = gui.transform.FindChild("Anchor_CT/MarqueeParent").gameObject;
				
				UtilForFrame.AddParent(marqueeGo, parent.transform);
				
				GameObject game = marqueeGo.transform.FindChild("Background").gameObject;
				
				UIPanel p = lbl.transform.parent.GetComponent(typeof(UIPanel)) as UIPanel;
				
				// Right clip edge plus half the background's x scale; e.g. clip x 0, width 400,
				// scale 300 gives 350.
				MarqueeBgAnim.BgStarX = p.clipRange.x + p.clipRange.z /2f + game.transform.localScale.x /2;
	
				UILabel label = lbl.GetComponent(typeof(UILabel)) as UILabel;
				// Set only here, from the first message's length; later messages start from the
				// same x.
				MarqueeLblAnim.LblStarX = p.clipRange.x + p.clipRange.z /2f + label.text.Length * label.transform.localScale.x /2;
				
				MarqueeBgAnim anim = game.GetComponent(typeof(MarqueeBgAnim)) as MarqueeBgAnim;
				
				game.transform.localPosition = new Vector3(MarqueeBgAnim.BgStarX,game.transform.localPosition.y,game.transform.localPosition.z);
				anim.StartMove = true;
				MarqueeBgAnim.EndPointX = GetBgInPointX(game);
				
				CurrMoveType = MarqueeTool.MoveType.BgIn;
				
				NextMove = anim.BgInAnimEnd;
				
			}
		}
		
	}
	
	/// <summary>
	/// 播放滚动公告的2个步骤，动画和逻辑处理
	/// </summary>
	/// <param name='type'>
	/// 1. BgIn 	进入动画
	/// 2. LblInOut 飞字动画
	/// 2.5 获得下一条数据 这个种情况没有什么特殊的处理
	/// 3. BgOut 	出去动画
	/// </param>
	/// <param name='game'>
	/// Game.
	/// </param>
	public void AnimStage(MarqueeTool.MoveType type ,GameObject game)
	{
		switch(type)
		{
			case MarqueeTool.MoveType.BgIn:
			{
				// BgIn done: the BroadCast sibling under the same parent gets the current text, is
				// reset to LblStarX and armed to scroll out past the left edge.
				GameObject lbl = game.transform.parent.FindChild("BroadCast").gameObject;
				lbl.GetComponent<UILabel>().text = CurrMar.Message;
				
				lbl.transform.localPosition = new Vector3(MarqueeLblAnim.LblStarX, lbl.transform.localPosition.y,lbl.transform.localPosition.z);
				MarqueeLblAnim anim = lbl.GetComponent(typeof(MarqueeLblAnim)) as MarqueeLblAnim;
				
				anim.StartMove = true;
				
				MarqueeLblAnim.EndPointX = GetLblEndPointX(lbl);
				
				CurrMoveType = MarqueeTool.MoveType.LblInOut;
				
				NextMove = anim.LblAnimEnd;
				
				break;
			}
			
			case MarqueeTool.MoveType.LblInOut:
			{
				
				//由外面的观察这实现其动作
				if(AnimationCall != null)
				{
					// Passes the message just shown and takes the next one back.
					MarqueeMesData mesData = AnimationCall(CurrMar);
					
					
					if(mesData != null )
					{
						CurrMar = mesData;
						//请求其他消息回去播放,并且附加上所有的逻辑处理
						GameObject lbl = game.transform.parent.FindChild("BroadCast").gameObject;
						lbl.transform.localPosition = new Vector3(MarqueeLblAnim.LblStarX, lbl.transform.localPosition.y,lbl.transform.localPosition.z);
						lbl.GetComponent<UILabel>().text = CurrMar.Message;
						MarqueeLblAnim anim = lbl.GetComponent(typeof(MarqueeLblAnim)) as MarqueeLblAnim;
						
						anim.StartMove = true;
						
						MarqueeLblAnim.EndPointX = GetLblEndPointX(lbl);
				
						CurrMoveType = MarqueeTool.MoveType.LblInOut;
						
						NextMove = anim.LblAnimEnd;
					}
					else
					{
						// No further message: the background slides out to its hidden end point.
						GameObject game1 = game.transform.parent.FindChild("Background").gameObject;
						MarqueeBgAnim anim1 = game1.GetComponent(typeof(MarqueeBgAnim)) as MarqueeBgAnim;
						anim1.StartMove = true;
						MarqueeBgAnim.EndPointX = GetBgEndPointX(game1);
						
						CurrMoveType = MarqueeTool.MoveType.BgOut;
						
						NextMove = anim1.BgOutAnimEnd;
					}
					
				}
				
				break;
			}
			
			case MarqueeTool.MoveType.BgOut:
			{
				// Back to idle; clearing NextMove means no hook is left to fire, and the cooldown
				// starts now.
				CurrMoveType = MarqueeTool.MoveType.NoAnim;
				NextMove = null;
				
				lastCoolingTime = DateTime.Now;
				CurrIsCool = true;
					
				break;
			}
			default:
				break;
				
		}
	}
	
	
	
}
