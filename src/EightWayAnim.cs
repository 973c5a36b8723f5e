/*
 * Picks one of eight facing sprites for a character from how its forward direction lies relative
 * to the main camera on the ground plane, and keeps a tk2d animator playing the matching clip.
 * Clip names take the form character_action_direction, where the direction is the enum's number.
 * When the computed direction changes, Update parses the current clip name and replays the same
 * character and action in the new direction. Play relies on Start having found the camera and
 * animator.
 */
using System;
using UnityEngine;

public class EightWayAnim : MonoBehaviour {
	const float UpAngle = 22.5f;
	const float LeftUpAngle = 67.5f;
	const float LeftAngle = 112.5f;
	const float LeftDownAngle = 157.5f;

	public GameObject Root;
	Camera targetCamera;
	tk2dSpriteAnimator animator;
	E8Dir curDir = E8Dir.eNone;

	public enum E8Dir {
		eUp = 1,
		eUpRight = 2,
		eRight = 3,
		eRightDown = 4,
		eDown = 5,
		eLeftDown = 6,
		eLeft = 7,
		eLeftUp = 8,
		eNone = 9
	}

	void Start() {
		targetCamera = Camera.mainCamera;
		animator = GetComponent<tk2dSpriteAnimator>();
		if(null == animator) {
			Welvavex.Base.Util.Logger.LogError("Error! EightWayAnim need tk2dSpriteAnimator, but not found!");
			return;
		}
	}

	void Update() {
		if(null == targetCamera) {
			return;
		}

		E8Dir dir = Get8DirIdx(targetCamera.transform, Root.transform);
		if(dir != curDir) {
			curDir = dir;
			tk2dSpriteAnimationClip clip = animator.CurrentClip;
			string charName = string.Empty;
			string actName = string.Empty;
			E8Dir oldDir = E8Dir.eNone;
			ParseAnimName(clip.name, out charName, out actName, out oldDir);
			string animName = MakeAnimName(charName, actName, dir);
			// Resuming from ClipTimeSeconds keeps the action's progress, so turning swaps the
			// sprite set without restarting the animation.
			animator.PlayFrom(animName, animator.ClipTimeSeconds);
		}
	}

	public void Play(string actName, string charName, float clipStartTime) {
		E8Dir dir = Get8DirIdx(targetCamera.transform, Root.transform);
		string animName = MakeAnimName(charName, actName, dir);
		animator.PlayFrom(animName, clipStartTime);
	}

	public string MakeAnimName(string charName, string actName, E8Dir dir) {
		// For example, hero, run and eLeftUp give hero_run_8.
		return charName + "_" + actName + "_" + ((int)dir).ToString();
	}

	public bool ParseAnimName(string name, out string outCharName, out string outActName, out E8Dir outDirIdx) {
		outCharName = string.Empty;
		outActName = string.Empty;
		outDirIdx = E8Dir.eNone;
		// The first two underscores split the name, so neither the character nor the action part
		// can contain one; hero_run_3 yields hero, run and eRight, while a non-integer tail fails
		// the call.
		int enidx = name.IndexOf('_');
		if(enidx < 0) {
			Welvavex.Base.Util.Logger.LogError("Error! [" + name + "] is not a animation name!");
			return false;
		}
		outCharName = name.Substring(0, enidx);
		enidx += 1;
		int ennidx = name.IndexOf('_', enidx);
		if(ennidx < 0) {
			Welvavex.Base.Util.Logger.LogError("Error! [" + name + "] is not a animation name!");
			return false;
		}
		outActName = name.Substring(enidx, ennidx - enidx);
		ennidx += 1;
		string dirName = name.Substring(ennidx);
		int dirIdx = -1;
		if(!int.TryParse(dirName, out dirIdx)) {
			Welvavex.Base.Util.Logger.LogError("Error! [" + name + "] is not a animation name!");
			return false;
		}
		outDirIdx = (E8Dir)dirIdx;
		return true;
	}

	public static E8Dir Get8DirIdx(Transform cameraGo, Transform targetGo) {
		Vector3 camDir = cameraGo.forward;
		camDir.y = 0;
		camDir.Normalize();

		// 1. sign of the angle from camera forward and target right
		Vector3 targetDirInCam = targetGo.right;
		targetDirInCam.y = 0;
		targetDirInCam.Normalize();
		float planeXY2cam = Vector3.Dot(camDir, targetDirInCam);
		float xfac = 1.0f;
		// A target whose right side points along the camera's view gets a negative angle, which
		// maps to the left-hand directions.
		if(planeXY2cam > 0.0f) {
			xfac = -1.0f;
		}


		// 2. get target2cam angle in xz
		Vector3 target2cam = targetGo.forward;
		target2cam.y = 0;
		target2cam.Normalize();
		// Vector3.Angle returns 0 to 180, so only the sign set above separates the two sides.
		float target2camAngle = Vector3.Angle(target2cam, camDir);
		target2camAngle = target2camAngle * xfac;

		// 3. get sprite idx
		E8Dir retIdx = E8Dir.eNone;
		// The bins are 45 degrees wide, with eUp centred on 0. A target facing the same way as the
		// camera gives 0 and eUp, and one facing the camera gives 180 and eDown. An angle exactly
		// on a bin edge, such as 22.5, matches no branch and returns eNone.
		if(target2camAngle < UpAngle && target2camAngle > -UpAngle) {
			retIdx = E8Dir.eUp;
		}
		else if(target2camAngle < -UpAngle && target2camAngle > -LeftUpAngle) {
			retIdx = E8Dir.eLeftUp;
		}
		else if(target2camAngle < -LeftUpAngle && target2camAngle > -LeftAngle) {
			retIdx = E8Dir.eLeft;
		}
		else if(target2camAngle < -LeftAngle && target2camAngle > -LeftDownAngle) {
			retIdx = E8Dir.eLeftDown;
		}
		else if(target2camAngle > UpAngle && target2camAngle < LeftUpAngle) {
			retIdx = E8Dir.eUpRight;
		}
		else if(target2camAngle > LeftUpAngle && target2camAngle < LeftAngle) {
			retIdx = E8Dir.eRight;
		}
		else if(target2camAngle > LeftAngle && target2camAngle < LeftDownAngle) {
			retIdx = E8Dir.eRightDown;
		}
		else if(target2camAngle < -LeftDownAngle || target2camAngle > LeftDownAngle) {
			retIdx = E8Dir.eDown;
		}

		return retIdx;
	}
}
