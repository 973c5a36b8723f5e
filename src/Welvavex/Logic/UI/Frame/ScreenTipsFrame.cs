/*
 * Holds strings passed to SetText and, once the frame is active, schedules one timer per string,
 * spaced INTERVAL apart. Each timer clones a hidden template object, writes the next queued string
 * into its label and widens its background to fit. A separate close timer, replaced on every
 * refresh, deactivates the frame 1500 after the last tip's delay. The template is an instance of
 * an asynchronously loaded prefab that is also the frame root, so OnActive and the timers depend
 * on that load having finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Base.Time;
using Welvavex.Base.MLan;
using Welvavex.Base.Res;

namespace Welvavex.Logic.UI.Frame
{
	/**
	 *	向上方飘tips 
	 */
	public class ScreenTipsFrame : GUIFrameDefaultImpl
	{
		/// <summary>
		/// Gap between consecutive tip timers, added to the running delay once per text in Refresh.
		/// </summary>
		private const int INTERVAL = 500;
		public ScreenTipsFrame (int id):base(id)
		{
		}
		/// <summary>
		/// Texts received by SetText but not yet scheduled; Refresh moves them into mTimeUpTexts
		/// and then clears this list.
		/// </summary>
		List<string> mPrepareTexts = new List<string>();
		/// <summary>
		/// Texts waiting for their timer; timers are created in queue order with rising delays, so
		/// each OnTimerCB dequeues the matching text.
		/// </summary>
		Queue<string> mTimeUpTexts = new Queue<string>();
		// 用于克隆的对象
		GameObject cloneTarget = null;
		int width = 0;
		/// <summary>
		/// Id of the pending close timer; zero means none, so Refresh only removes a non-zero id.
		/// </summary>
		int fresh_time_id = 0;
		
		public void SetText(string aStr)
		{
			mPrepareTexts.Add(aStr);
			// While the frame is not ready, the text stays in mPrepareTexts until the Refresh call
			// in OnActive schedules it.
			if(!OnIsReadyActive())
				return;
			Refresh();
		}
		
		// 开启定时器滚动显示
		void Refresh()
		{
			if (mPrepareTexts.Count <= 0) {
				return;
			}
			int timerId;
			// Example: three texts get delays 1, 501 and 1001, scrollDelay ends at 1501, and the
			// close timer is set to 3001.
			int scrollDelay = 1;
			int i = 0;
			for (int count = mPrepareTexts.Count; i < count; i++)
			{
				//定时弹出tips
				TimerFactory.GetInstance().Create (scrollDelay, OnTimerCB, out timerId, false, false, true);
				TimerFactory.GetInstance().Start (timerId);
				scrollDelay+=INTERVAL;
				mTimeUpTexts.Enqueue(mPrepareTexts[i]);
			}
			// 重置延迟
			if (fresh_time_id != 0) {
				// Dropping the earlier close timer means a new batch pushes the close back instead
				// of ending the frame while new tips are still due.
				TimerFactory.GetInstance ().Remove (fresh_time_id);
				fresh_time_id = 0;
			}
			TimerFactory.GetInstance ().CreateAndStart (scrollDelay + 1500, OnFreshOver, out fresh_time_id, false, true, true);
			mPrepareTexts.Clear();
		}
		
		// 有新tips弹出,克隆原物体后播放动画,播放完成后在克隆原物体
		void OnTimerCB()
		{
			// Each tip is a new copy placed under the template's parent at the local origin with
			// the template's scale, while the template itself stays hidden.
			GameObject cloneClip = Object.Instantiate (cloneTarget, Vector3.zero, Quaternion.identity) as GameObject;
			cloneClip.transform.parent = cloneTarget.transform.parent;
			cloneClip.transform.localPosition = Vector3.zero;
			cloneClip.transform.localScale = cloneTarget.transform.localScale;
			if (null != cloneClip)
			{
				cloneClip.SetActiveRecursively(true);
			}
			UILabel label = cloneClip.GetComponentInChildren(typeof(UILabel)) as UILabel;
			if (mTimeUpTexts.Count > 0) {
			label.text = mTimeUpTexts.Dequeue ();
				// The background is sized at 40 per character, so a 5-character text gets width
				// 200.
				width = label.text.Length * 40;
				Transform underBlack = cloneClip.transform.Find ("background/under_black");
				underBlack.localScale = new Vector3(width,underBlack.localScale.y,underBlack.localScale.z);
			}

			BoxCollider clipCollider = cloneClip.GetComponent<BoxCollider>();
			if(clipCollider != null)
			{
				clipCollider.enabled = false;
			}
		}

		// 定时器取消刷新,关闭一些OnActive了多余内容
		void OnFreshOver()
		{
			// Closes this frame and so ends the whole tip sequence.
			GUIFrameMgrFactory.GetInstance ().Deactive ((int)GUIFrameID.eScreenTipsFrame, true);
		}

		public override void OnActive ()
		{
			base.OnActive ();
			// The template is hidden and its collider disabled before Refresh, so only copies made
			// by the timers are shown.
			BoxCollider collider = cloneTarget.GetComponent<BoxCollider>();
			if(collider != null)
			{
				collider.enabled = false;
			}
			cloneTarget.SetActiveRecursively(false);
			//开启界面先刷新一次
			Refresh();
		}

		public override void OnLoadAsset ()
		{
			base.OnLoadAsset ();
			IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ScreenTips.prefab",this,"OnLoadFinished",true);
			
		}

		void OnLoadFinished (string name, AssetRef asset)
		{
			asset.AddRef();
			
			// AddRef keeps the asset counted for this frame; the instance serves as both the clone
			// template and the frame root.
			cloneTarget = Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			SetRoot(cloneTarget);
		}
	}
}
