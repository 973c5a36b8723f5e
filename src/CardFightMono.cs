/*
 * Plays a card attack as a timed chain of seven steps: scale animation, spline move to the enemy,
 * explosion, hiding the enemy, camera shake, bomb sound, and moving back. Begin resets the index,
 * and StartEventTimer loads triggerTimes[eventIndex] as the delay. Update calls Destruct when the
 * delay runs out, and Destruct notifies onDestruct, runs that index's step, advances and restarts
 * the timer until eventCount is reached. MoveBack uses the position recorded in MoveToEnemy, so
 * the steps must run in this order.
 */
using UnityEngine;
using Welvavex.Base.Res;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Base.Util;

public class CardFightMono : MonoBehaviour
{
    public delegate void OnDestruct(int index);

    /// <summary>
    /// triggerTimes[i] is the delay in seconds before step i, so at least eventCount entries are
    /// needed.
    /// </summary>
    public float[] triggerTimes;
    public string animName;
    /// <summary>
    /// Receives the index of the step about to run.
    /// </summary>
    public OnDestruct onDestruct;
    public AssetRef assetRef;
    private float startTime;
    private float lifeTime = 1f;
    private bool running;
    private int eventIndex = 0;
    public int eventCount = 7;
    public GameObject enemyGo;
    public GameObject enemyRecLocGo;
    public GameObject recLocGo;

    private SplineController sc;

    private string shakeUICamera = "ShakeUICamera";

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (running && (startTime + lifeTime) <= GetUnityTime())
        {
            Destruct();
        }
    }

    /// <summary>
    /// Returns a small positive value instead of 0 when Time.time is exactly 0.
    /// </summary>
    protected float GetUnityTime()
    {
        if (Time.time == 0)
        {
            return 0.00001f;
        }
        return Time.time;
    }

    public void Begin()
    {
        eventIndex = 0;
        StartEventTimer();
    }

    public void StartEventTimer()
    {
        this.startTime = this.GetUnityTime();
        lifeTime = triggerTimes[eventIndex];
        running = true;
        // A delay of 0 or less runs the step at once. Destruct then starts the next timer, so
        // several steps can run in one frame; for example, triggerTimes[1] = 0 runs step 1
        // straight after step 0.
        if (0 >= lifeTime)
        {
            Destruct();
        }
    }

    public virtual void Destruct()
    {
        running = false;

        if (onDestruct != null)
        {
            onDestruct(eventIndex);
        }

        // The step runs for the current index, and only then is the index incremented; after step
        // 6 it is 7, which equals the default eventCount, so the chain stops.
        CardFightSwitch(ref eventIndex);
        if (eventCount > eventIndex)
        {
            StartEventTimer();
        }
    }

    private void CardFightSwitch(ref int index)
    {
        switch (index)
        {
            case 0:
                PlayScaleAnim();
                break;
            case 1:
                MoveToEnemy();
                break;
            case 2:
                CardLoseExplosion();
                break;
            case 3:
                DestroyEnemyGo();
                break;
            case 4:
                ShakeUICamera();
                break;
            case 5:
                PlayBombAudio();
                break;
            case 6:
                MoveBack();
                break;
        }
        index++;
    }
    
    private void PlayScaleAnim()
    {
        Animation anim = GetComponent(typeof(Animation)) as Animation;
        Logger.Assert(null != anim, "card fight Scale Anim is Null!");
        anim.Play(this.animName);
    }

    private void MoveToEnemy()
    {
        sc = GetComponent(typeof(SplineController)) as SplineController;
        Logger.Assert(null != sc, "card fight splineController is Null!");

        Vector3 enemyPos;
        enemyPos = enemyGo.transform.position;
        // The move target sits 5 units lower on z than the enemy, with the enemy's rotation.
        enemyPos.z -= 5;
        enemyRecLocGo = new GameObject("CardFightEnemyRec");
        enemyRecLocGo.transform.position = enemyPos;
        enemyRecLocGo.transform.rotation = enemyGo.transform.rotation;
        sc.TempFollowSpline(this.gameObject, null, enemyRecLocGo, true, string.Empty, false, 0.5f);

        // Records the card's position and rotation at this point for MoveBack to return to.
        recLocGo = new GameObject("CardFightPlayerRec");
        recLocGo.transform.position = this.gameObject.transform.position;
        recLocGo.transform.rotation = this.gameObject.transform.rotation;
    }

    private void CardLoseExplosion()
    {
        GameObject bombEffect = Instantiate(assetRef.Asset) as GameObject;
        Vector3 bombPos = enemyGo.transform.position;
        // The explosion is placed 10 units lower on z than the enemy.
        bombPos.z -= 10;
        bombEffect.transform.position = bombPos;
    }

    private void ShakeUICamera()
    {
        Animation anim = (UICamera.mainCamera.GetComponent(typeof(Animation)) as Animation);
        // Skips the shake if the camera clip is already playing, so overlapping fights don't
        // restart it.
        if (anim.IsPlaying(this.shakeUICamera))
        {
            return;
        }
        anim.Play(shakeUICamera);
    }

    private void DestroyEnemyGo()
    {
        if (null != enemyGo)
        {
            enemyGo.SetActiveRecursively(false);
        }
    }

    private void PlayBombAudio()
    {
        SoundMgr.GetInstance().Play("CardFightBOMB1");
    }

    private void MoveBack()
    {
        // sc is assigned only in MoveToEnemy, so step 1 must have run before this.
        Logger.Assert(null != sc, "card fight splineController is Null!");
        sc.TempFollowSpline(this.gameObject, null, this.recLocGo, true, string.Empty, false, 0.05f);
    }
}
