/*
 * Pans a camera between pages; each page is defined by the initTrans, beginTrans and endTrans
 * entries at the same index. Every Update, each layer root moves by a fraction of the camera's
 * local position change, which gives a parallax effect. While dragging, ClampOffsetPos tracks the
 * page nearest the camera and allows or blocks movement past the pan bounds according to canCross.
 * At touch end, the camera settles on the nearest page, the swiped-to page, or the current page.
 * ChangePage sets the inherited pan targets, fires onPageScroll, and either restarts the pan or
 * has a FollowTargetCamera glide there.
 */
using System;
using System.Collections.Generic;
using Welvavex.Base.Util;
using UnityEngine;

// 弃用，具体使用看 FollowTargetCamera 的相关讲解 
[ExecuteInEditMode]
public class PanWithMultiLayerSky : PanCamera
{
  /// <summary>
  /// The new index comes first, then the current one; the current index is -1 before any page has
  /// been set.
  /// </summary>
  public delegate bool OnPageScrollCB(int desSceneIdx, int curSceneIdx);
  public OnPageScrollCB onPageScroll;                   // 通知有镜头切换行为

  public bool dragForward;                              // 镜头移动的方向

  // 镜头的目标点
  public List<Transform> initTrans = new List<Transform>();

  // 目标点行进圆弧的起始点
  public List<Transform> beginTrans = new List<Transform>();

  // 目标点行进圆弧的结束点
  public List<Transform> endTrans = new List<Transform>();

  // 多层背景
  public List<Transform> layerRoots = new List<Transform>();
  public List<float> layerMovePercent = new List<float>();

  // 收集每帧镜头变化的距离信息
  private Vector3 lastPos = Vector3.zero;

  public float pageScrollDistThreshold = 200f;          // 镜头切换灵敏度，手势移动距离（像素）大于该值才会触发镜头切换
  public float pageScrollTimeThreshold = 0.2f;          // 镜头切换灵敏度，手势移动时间（秒）小于该值才会触发镜头切换
  public float centerCameraDuration = 0.5f;             // 瞬时切换镜头时，镜头行进的时间
  private int curSceneIdx = -1;                         // 镜头当前注视点索引
  private int wantedSceneIdx = -1;                      // 镜头将注视点索引
  public int delayPageScroll = 1;                       // 延时切换镜头
  public List<bool> canCross = new List<bool>();        // 对应注视点是否允许跨越
  FollowTargetCamera followCam;

  /// <summary>
  /// A non-negative duration replaces centerCameraDuration for this one change only and is then
  /// restored; 0 takes the immediate-restart branch. Out-of-range indices are ignored.
  /// </summary>
  public void PanMovePage(int idx, bool forceMove = false, float duration = -1)
  {
    if (idx >= initTrans.Count || idx < 0)
    {
      return;
    }
    if (duration >= 0)
    {
      float oldDuration = centerCameraDuration;
      centerCameraDuration = duration;
      ChangePage(idx, forceMove);
      centerCameraDuration = oldDuration;
    }
    else
    {
      ChangePage(idx, forceMove);
    }
  }

  public void SetCanCross(int idx, bool yes)
  {
    if (idx < 0 || idx >= canCross.Count)
    {
      return;
    }
    canCross[idx] = yes;
  }

  // 跟随镜头的目标物体系统都会开启和关闭，这里不会再调用 Start()
  protected override void Awake()
  {
    base.Awake();
    // lastPos is synced before calling Update, so that call sees no movement and leaves the layers
    // in place while still running base.Update.
    lastPos = this.transform.localPosition;
    followCam = GetComponent(typeof(FollowTargetCamera)) as FollowTargetCamera;

    // 会在第一次避免进行场景不同轴的背景偏移
    Update();
  }

  protected override void Start()
  {
    base.Start();
    lastPos = this.transform.localPosition;
    followCam = GetComponent(typeof(FollowTargetCamera)) as FollowTargetCamera;

    // 会在第一次避免进行场景不同轴的背景偏移
    Update();
  }

  void OnEnable()
  {
    // 会在第一次避免进行场景不同轴的背景偏移
    lastPos = this.transform.localPosition;
    Update();
  }

  // 检测镜头位移的距离，然后应用到各个背景图层上，产生整体的偏移
  protected override void Update()
  {
    base.Update();

    if (layerRoots.Count != layerMovePercent.Count)
    {
      return;
    }
    Vector3 curPos = this.transform.localPosition;
    if (lastPos == curPos)
    {
      return;
    }

    Vector3 deltaPos = curPos - lastPos;
    lastPos = curPos;
    for (int i = 0, iCount = layerRoots.Count; i != iCount; ++i)
    {
      Transform root = layerRoots[i];
      if (null == root)
      {
        continue;
      }
      float movePercent = layerMovePercent[i];
      root.position += deltaPos * movePercent;
    }
  }

  /// <summary>
  /// The base clamp is worked out on a copy. Its clamped offset is used only when the base flagged
  /// an x bound and the current and nearest pages cannot both be crossed; otherwise the unclamped
  /// offset goes through. wantedSceneIdx takes whatever SysUtil.MinSquareDistance returns for
  /// srcPos over initTrans.
  /// </summary>
  protected override EPanOutType ClampOffsetPos(Vector3 srcPos, ref Vector3 offset)
  {
    Vector3 tstOffset = offset;
    EPanOutType flag = base.ClampOffsetPos(srcPos, ref tstOffset);

    wantedSceneIdx = SysUtil.MinSquareDistance(initTrans, srcPos);

    // 往左拖动而且无法继续往左偏
    if (SysUtil.IsCombineFlag((int)flag, (int)EPanOutType.EPanOutType_LeftX)
      || SysUtil.IsCombineFlag((int)flag, (int)EPanOutType.EPanOutType_RightX))
    {
      if (!CanCross(curSceneIdx, wantedSceneIdx))
      {
        // 无法跨越时使用限制后的偏移值
        offset = tstOffset;
      }
    }

    // 先禁用掉y轴的移动
    offset.y = 0;

    return flag;
  }

  /// <summary>
  /// Both pages must be flagged in canCross; negative or out-of-range indices give false. With
  /// [true,false,true], a move from 0 to 2 is allowed, but 0 to 1 is not.
  /// </summary>
  protected bool CanCross(int srcIdx, int desIdx)
  {
    if (srcIdx < 0 || desIdx < 0)
    {
      return false;
    }
    if (srcIdx >= canCross.Count || desIdx >= canCross.Count)
    {
      return false;
    }
    return canCross[srcIdx] && canCross[desIdx];
  }

  // 根据触发滑动手势的灵敏度标准，从而检测是否有镜头切换行为
  protected override void OnTouchEnd(Vector3 deltaTouch, float deltaTime)
  {
    base.OnTouchEnd(deltaTouch, deltaTime);

    if (curSceneIdx != wantedSceneIdx)
    {
      PanMovePage(wantedSceneIdx);
    }
    else if (deltaTouch.magnitude > pageScrollDistThreshold && deltaTime < pageScrollTimeThreshold)
    {
      // 切换镜头
      OnPageScroll(deltaTouch.x < 0f);
    }
    else
    {
      PanMovePage(curSceneIdx);
    }
  }

  // 由子类实现，该切换页的逻辑
  protected virtual bool OnPageScroll(bool next)
  {
    if (!CanCross(curSceneIdx, next ? curSceneIdx + 1 : curSceneIdx - 1))
    {
      PanMovePage(curSceneIdx, false);
      return false;
    }

    int desIdx = next ? curSceneIdx + 1 : curSceneIdx - 1;
    PanMovePage(desIdx, false);

    return false;
  }

  /// <summary>
  /// Negative indices are filtered by PanMovePage. canCross, beginTrans and endTrans are indexed
  /// directly with pageIndex, so each must be at least as long as initTrans.
  /// </summary>
  private bool ChangePage(int pageIndex, bool forceMove)
  {
    // 非法的索引
    if (pageIndex >= initTrans.Count)
    {
      return false;
    }

    if (!forceMove && !canCross[pageIndex])
    {
      return false;
    }

    // 切换滚动条
    if (curSceneIdx != pageIndex && null != onPageScroll)
    {
      onPageScroll(pageIndex, curSceneIdx);
    }
    curSceneIdx = pageIndex;
    wantedSceneIdx = pageIndex;

    beginTran = beginTrans[pageIndex];
    endTran = endTrans[pageIndex];

    // 设置初始点，部署相关的的镜头位置
    initTransform = initTrans[pageIndex];

    // A near-zero duration restarts the pan at once.
    if (centerCameraDuration <= float.Epsilon)
    {
      ReStart();
      if (null != followCam)
        followCam.LookAtOtherAndMoveGO(initTransform.gameObject, null, false, true, true, centerCameraDuration);
    }
    else if (null != followCam)
    {
      followCam.LookAtOtherAndMoveGO(initTransform.gameObject, null, false, true, true, centerCameraDuration);
    }

    return true;
  }
}
