/*
 * Moves this object horizontally toward a weighted center of the tracked objects that are on
 * screen and within MAX_VIEW_RANG of its last position. Begin selects the offense or defense child
 * point, caches the objects' transforms, computes a first position and aims that child at this
 * object. Update then recomputes every few frames unless paused, and runs the attached callbacks
 * every unpaused frame. Stop drops the cache and pauses, and Clear resets every field to its
 * starting value.
 */
using UnityEngine;
using Welvavex.Base.Util;
using System.Collections.Generic;

public class CenterOfLegionMono : MonoBehaviour {
    public const float MAX_VIEW_RANG= 90.0f;
    public const float MIN_VIEW_RANG = 30.0f;
    public List<GameObject> itemGos;
    public Camera curCam;
    //摄像机动画延时帧数，间隔多帧取一次集团中心，减少频繁计算    
    //摄像机动画播放时不受影响
    private bool pause;
    public string OffenesPath = "OffensePos";
    public string DefensePath = "DefensePos";
    //取集团中心使用的坐标---
    private List<Transform> cacheTrans;
    private GameObject CurCamPos;

    private int delayTimes;
    private int frameDelta = 2;
    //取集团中心使用的坐标---

    //缓存屏幕宽高防止计算中判断出界时频繁调用
    private int SW;
    private int SH;

    //每次更新上一帧的位置信息，处理后将本帧作为下帧的上一帧
    private Vector3 lastCamPos;
    //拟合y=ax+b曲线
    private float a = 1f;
    private float b;

    

    private event Void_Void updateCb;
    void Start () {
        lastCamPos = transform.position;
        a = -50f / 120;
        // With a = -50/120 (about -0.417), b is 37.5, so MagWeight maps a distance of 30 to a
        // length of 25 and a distance of 90 to 0, pulling less toward farther points.
        b = a * MAX_VIEW_RANG * -1;

        // Screen size is read only here, so the on-screen test in CalCamPos keeps using the size
        // from Start.
        SW = Screen.width;
        SH = Screen.height;
    }
    public void SetMainCam(Camera aCam) {
        curCam = aCam;
    }
    public void Begin(bool offense) {
        if (null == itemGos) {
            Welvavex.Base.Util.Logger.Assert(false, " need set itemGos first!");
            return;
        }
        // A child with the OffensePos or DefensePos name must exist under this transform, since
        // its gameObject is read straight away.
        CurCamPos = transform.FindChild(offense ? OffenesPath : DefensePath).gameObject;
        if (null == curCam) {
            curCam = Camera.main;
        }
        pause = false;
        UpdateItems(itemGos);
        CalCamPos();
        CurCamPos.transform.LookAt(transform);
        delayTimes = 0;
    }
    public void UpdateItems(List<GameObject> gos) {
        itemGos =gos;
        // The cache is rebuilt on each call and null entries are skipped; a null or empty list
        // leaves an empty cache, which CalCamPos treats as nothing to do.
        cacheTrans = new List<Transform>();
        if (null == itemGos || 0 >= itemGos.Count) {
            return;
        }
        for (int i = 0, max = itemGos.Count; i < max; i++) {
            if (null == itemGos[i]) {
                continue;
            }
            cacheTrans.Add(itemGos[i].transform);
        }
    }
    public void Stop() {
        cacheTrans = null;
        pause = true;
    }
    public void Pause(bool pause) { 
        this.pause = pause;
        //恢复时重新设置位置
        CalCamPos();
        delayTimes=0;
    }
    void Update() {
        if (pause) {
            return;
        }
        // delayTimes is raised twice on a waiting frame: with frameDelta 2 it goes from 0 to 2,
        // the next frame fails the test and recomputes, so the center is updated every other
        // frame.
        if (delayTimes++ < frameDelta) {
            delayTimes++;
        }else {
            CalCamPos();
            delayTimes = 0;
        }
        //执行外界的更新函数
        if (null != updateCb) {
            updateCb();
        }
    }

    public void AttachUpdate(Void_Void updateCb) {
        this.updateCb += updateCb;
    }
    public void DetachUpdate(Void_Void updateCb) {
        this.updateCb -= updateCb;
    }
    public void CalCamPos() {
        Vector3 sum =  Vector3.zero;
        //传入的参数的格式或数量有问题
        if (null == cacheTrans || 0 >= cacheTrans.Count) {
            return;
        }
        List<int> removeIndex = new List<int>();
        //计数器用来记录需要计算的点
        int counter = 0;
        
        Vector3 pos = Vector3.zero;
        Vector3 screenPos = Vector3.zero;
        for (int i = 0, max = cacheTrans.Count; i < max; i++) {
            //此处用于清理动态add进来的空Trans对象，防止存在空对

            if (null == cacheTrans[i]) {
                // Null indices are removed after the loop, highest first, so each removal leaves
                // the indices still waiting unchanged.
                removeIndex.Add(i);
                continue;
            }
            pos = cacheTrans[i].position;
            //出视野的点不计算        
            screenPos = Camera.main.WorldToScreenPoint(pos);
            if (screenPos.x <= 0 || screenPos.x >= SW || screenPos.y <= 0 || screenPos.y >= SH) {
                continue;
            }
            pos -= lastCamPos;
            float mag = pos.magnitude;
            //出域值的点不计算
            if (mag > MAX_VIEW_RANG) {
                continue;
            }
            sum += MagWeight(pos, mag);
            counter++;
        }
        // Scales the weighted sum by the MathUtil.OneDivIndex entry for counter, the number of
        // points that passed both tests.
        sum *= MathUtil.OneDivIndex[counter];
        for (int i = removeIndex.Count - 1; i >= 0; i--) {
            cacheTrans.RemoveAt(removeIndex[i]);
        }
        //赋值给摄像机
        sum.y = 0;
        lastCamPos = transform.position + sum;
        transform.position = lastCamPos;
    }
    public Vector3 MagWeight(Vector3 vec,float mag) {
        //30极限最近
        if (mag < MIN_VIEW_RANG) {
            return vec;
        }
        //使用拟合函数计算后映射
        return vec.normalized * (vec.magnitude * a + b);
    }
    public GameObject GetCurCenter() {
        return CurCamPos;
    }
    public void Clear() {
        updateCb = null;
        itemGos = null;
        curCam = null;
        pause = false;
        cacheTrans = null;
        CurCamPos = null;
        delayTimes = 0;
        frameDelta = 2;
        lastCamPos = Vector3.zero;
    }
}
