/*
 * Performs one configured action on a GameObject: playing animations, playing a scene effect,
 * destroying objects, or spawning one of four prefabs. ShowTime turns eventTypeID into the
 * playEvent delegate. With no delay it runs the action and End at once; otherwise Update polls
 * Time.time until the delay has passed. End clears the wait state and raises onEndCb. OnDestroy
 * ends an unfinished item, so the callback also fires when the item is removed early.
 */
using System;
using UnityEngine;
using System.Linq;
using Welvavex.Base.Util;
using Welvavex.Logic;
using Welvavex.Logic.Player;
using Welvavex.Logic.Role;

public enum EAnimEventID
{
	eNone,


	ePlayAnim,


	ePlayEffect,


	eDestroyRole,


	eLoadPrefab,

}

public class AnimEventItem : MonoBehaviour
{
	public int index;

	public EAnimEventID eventTypeID;
	/// <summary>
	/// Raised by End after the action has run, or when the item is destroyed before finishing.
	/// </summary>
	public Void_Void onEndCb;
	/// <summary>
	/// Seconds to wait after ShowTime; zero or negative runs the action inside ShowTime itself.
	/// </summary>
	public float delayTime;
	
	public Animation[] anims;
	/// <summary>
	/// Paired by index with anims, so both arrays must have the same length. An entry may hold two
	/// names separated by ';': the first is used for eLeft and the second for eRight.
	/// </summary>
	public string[] animNames;


	public string effectFileName;
	public bool isScreenEffect;
	/// <summary>
	/// Optional; when null the effect plays at this item's own position.
	/// </summary>
	public Transform effectPosTran;
	public float effectScale;
	
	[HideInInspector]
	public EAnimNameType playType;


	public GameObject[] destroyGos;


	/// <summary>
	/// PlayLoadPrefab needs exactly four entries and indexes them by the integer value of
	/// otherGoType.
	/// </summary>
	public GameObject[] otherGos = new GameObject[4];
	[HideInInspector]
	public EOtherGoType otherGoType = EOtherGoType.ePlayerHero;
	public GameObject otherGoParentGo;
	public bool leaveOtherGo;



	/// <summary>
	/// Starts as false, so Update does nothing until ShowTime begins the wait.
	/// </summary>
	private bool waiting = false;
	private bool ended;
	private float startTime;
	/// <summary>
	/// Action chosen by ShowTime and run either at once or from Update; End resets it to null.
	/// </summary>
	private Void_Void playEvent;



	public void ShowTime()
	{
		switch (eventTypeID)
		{
			case EAnimEventID.ePlayAnim:
				playEvent = PlayAnim;
				break;
			case EAnimEventID.ePlayEffect:
				playEvent = PlayEffect;
				break;
			case EAnimEventID.eDestroyRole:
				playEvent = PlayDestroy;
				break;
			case EAnimEventID.eLoadPrefab:
				playEvent = PlayLoadPrefab;
				break;
			default:
				Logger.Assert(false, " Nothing Happened! ");
				break;
		}

		// For any eventTypeID other than the four handled ones, the default branch asserts and
		// sets no action, so ShowTime returns here without calling End.
		if (null == playEvent)
			return;

		// With delayTime 0 the action and End run synchronously. With delayTime 1.5, ShowTime only
		// records startTime and Update fires the action about 1.5 seconds later.
		if (0 >= delayTime)
		{
			playEvent();

			End();
		}
		else
		{
			ended = false;
			waiting = true;
			startTime = Time.time;
		}
	}

	private void Update()
	{
		if (!waiting)
			return;

		// Checked every frame: with startTime 10 and delayTime 1.5 this returns until Time.time
		// reaches 11.5.
		if (startTime + delayTime > Time.time)
			return;

		if (null != playEvent)
		{
			playEvent();
		}

		End();
	}

	/// <summary>
	/// The state is cleared before onEndCb runs, so a callback that calls ShowTime again starts
	/// from a fresh state.
	/// </summary>
	private void End()
	{
		waiting = false;
		ended = true;
		startTime = 0;
		playEvent = null;

		if (null != onEndCb)
		{
			onEndCb();
		}
	}
	private void OnDestroy()
	{
		// Destroying an unfinished item still raises onEndCb.
		if (!ended)
			End();
	}

	private void PlayEffect()
	{
		if (string.IsNullOrEmpty(effectFileName))
		{
			Logger.Assert(false, " effect file name is null!!! ");
			return;
		}

		Vector3 effectPos = this.transform.position;

		if(effectPosTran != null)
		{
			effectPos = effectPosTran.position;
		}
		EffectPlayCenter.GetInstance().PlaySceneEffect(effectFileName, effectPos, effectScale);
	}

	private void PlayAnim()
	{
		if (anims == null || 0 >= anims.Length)
		{
			Logger.Assert(false, " AnimEventItem  anim not found! ");
			return;
		}

		if (animNames == null || 0 >= animNames.Length)
		{
			foreach (Animation anim in anims)
			{
				anim.Play();
			}
		}
		else
		{
			if(animNames.Length != anims.Length)
			{
				Logger.Assert(false, " animNames len is not suitable! ");
				return;
			}
			char matchChar = ';';
			for (int i = 0, m = animNames.Length; i < m; i++)
			{
				string aniName = animNames[i];
				if (animNames[i].Contains(matchChar.ToString()))
				{
					// Splitting "a;b" gives "a" for eLeft (index 0) and "b" for eRight (index 1).
					// An empty part falls through to the clip's default Play.
					aniName = animNames[i].Split(matchChar)[GetAnimName(playType)];
				}

				if (string.IsNullOrEmpty(aniName))
				{
					anims[i].Play();
				}
				else
				{
					anims[i].Play(aniName);
				}
			}
		}
	}

	/// <summary>
	/// Maps playType to a split index: eLeft is 0, eRight is 1, and anything else is 0.
	/// </summary>
	private int GetAnimName(EAnimNameType aPlayType)
	{
		int aniNameIndex = 0;
		switch (aPlayType)
		{
			case EAnimNameType.eLeft:
				aniNameIndex = 0;
				break;
			case EAnimNameType.eRight:
				aniNameIndex = 1;
				break;
			default:
				break;
		}
		
		return aniNameIndex;
	}

	private void PlayDestroy()
	{
		if (destroyGos == null || 0 >= destroyGos.Length)
			return;

		for (int i = 0; i < destroyGos.Length; i++)
		{
			GameObject.DestroyImmediate(destroyGos[i]);
			// Nulling each slot after DestroyImmediate keeps the array from holding destroyed
			// objects.
			destroyGos[i] = null;
		}
	}

	private void PlayLoadPrefab()
	{
		// Needs a parent and exactly four candidate objects; otherwise it ends the item instead of
		// spawning anything.
		if (null == otherGoParentGo || otherGos == null || 0 >= otherGos.Length || 4 != otherGos.Length)
		{
			End();
			return;
		}
		GameObject firstGo = DeadGameObjectMgr.GetInstance().DeadInstance(otherGos[(int)otherGoType]);
		// The spawned object is parented and reset to unit scale at the parent's origin. With
		// leaveOtherGo it is then unparented, which keeps that world placement.
		firstGo.transform.parent = otherGoParentGo.transform;
		firstGo.transform.localScale = Vector3.one;
		firstGo.transform.localPosition = Vector3.zero;

		if (leaveOtherGo)
			firstGo.transform.parent = null;
	}
}
