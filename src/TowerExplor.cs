/*
 * Plays a named animation once after a real-time delay, and creates a single instance of
 * newTowerGo at this object's position on demand.
 */
using UnityEngine;

public class TowerExplor : MonoBehaviour {
	public float delayTimePlayAniim = 1f;
	public Animation exAnim;
	public string animName;
	public float exAnimSpeed = 1f;
	private Transform cacheTran;
	private float startTime;
	private bool running;
	public bool playAnimEnable = true;
	private GameObject newGo;
	public GameObject newTowerGo;

	public float showResultDelay = 1f;   //动画播放完的时间

	void Awake () {
		cacheTran = transform;
	}

	void Start () {
		if(playAnimEnable) {
			// Uses real time, so the delay still runs when Time.timeScale is zero.
			startTime = Time.realtimeSinceStartup;
			running = true;
		}
	}

	public float GetShowResultDelay() {
		return showResultDelay;
	}

	void Update () {
		if(running && startTime + delayTimePlayAniim <= Time.realtimeSinceStartup) {
			PlayExAnim();
			running = false;
		}
	}

	private void PlayExAnim() {
		AnimationState anim = exAnim[animName];
		anim.speed = exAnimSpeed;		
		exAnim.Play(animName);
	}

	public GameObject GetNewGo() {
		if(null == newGo) {
			// The instance is cached in newGo, so repeated calls and Boooo share one instance.
			newGo = Instantiate(newTowerGo, cacheTran.position, Quaternion.identity) as GameObject;
		}
		return newGo;
	}


	public void Boooo() {
		if(null == newGo) {
			newGo = Instantiate(newTowerGo, cacheTran.position, Quaternion.identity) as GameObject;
		}
		// The created instance outlives this object, which is destroyed at once.
		DestroyImmediate(gameObject);
	}
}
