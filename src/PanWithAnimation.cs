/*
 * Moves the camera rig, which is this object, between fixed positions by playing legacy Animation
 * clips: clip i moves from position i to i+1 when played forward, and back when played in reverse.
 * ReStart registers the clips and builds the forward and reverse lookup tables once. A horizontal
 * drag past pageScrollDistThreshold picks the next or previous position. OnPageScroll then looks
 * up the node for that move and PlayAnim plays it. No new move starts while a clip is playing.
 */
using System.Collections.Generic;
using Welvavex.Base.Util;
using UnityEngine;

// 利用 Animation 组件的动画来实现摄像机播放的逻辑
[RequireComponent(typeof(Animation))]
public class PanWithAnimation : PanCamera
{
  public int startPosIdx = 0;                           // 播放起始位置动画索引
  public bool loop = true;                              // 最后一个动画节点和第一个动画节点间是否为循环播放
  public List<AnimationClip> animList = new List<AnimationClip>(); // 动画列表

  public float animSpeed = 1.0f;                        // 动画播放速度
  public float pageScrollDistThreshold = 200;           // 标签页切换灵敏度，手势移动距离（像素）大于该值才会触发页切换
  public float pageScrollTimeThreshold = 0.2f;          // 标签页切换灵敏度，手势移动时间（秒）小于该值才会触发页切换
  private Animation animComp;
  private int maxAnimCount = 0;
  private bool inited = false;

  /// <summary>
  /// One table entry: which clip to play and in which direction.
  /// </summary>
  private class AnimNode
  {
    public AnimNode(int aAnimIdx, bool aForwardPlay)
    {
      animIdx = aAnimIdx;
      forwardPlay = aForwardPlay;
    }
    public int animIdx;                                 // 动画索引
    public bool forwardPlay;                            // true则顺序播放，false则逆序播放
  }

  private int curPosIdx = -1;                           // 当前节点位置索引
  private int wantedPosIdx = -1;

  // 正序现播放 1 > 点 2 > 点 3 > 点 ...
  private Dictionary<int, Dictionary<int, AnimNode>> animDic = new Dictionary<int, Dictionary<int, AnimNode>>();

  // 倒序现播放 1 < 点 2 < 点 3 < 点 ...
  private Dictionary<int, Dictionary<int, AnimNode>> animDicRev = new Dictionary<int, Dictionary<int, AnimNode>>();

  /// <summary>
  /// Runs only until inited is set; a second call returns at once until Reset clears the flag.
  /// Clips already registered under their name are not added again.
  /// </summary>
  public override void ReStart(bool setCamPosSoon = true)
  {
    if (inited)
    {
      return;
    }
    targetCameraRootGo = gameObject;
    animComp = GetComponent(typeof(Animation)) as Animation;
    maxAnimCount = animList.Count;

    // 导入动画片断
    for (int i = 0, icount = animList.Count; i != icount; ++i)
    {
      if (null != animComp.GetClip(animList[i].name))
      {
        continue;
      }
      animComp.AddClip(animList[i], animList[i].name);
    }

    // 构建正向数据
    for (int i = 0; i < maxAnimCount - 1; ++i)
    {
      Dictionary<int, AnimNode> dic = new Dictionary<int, AnimNode>(1);
      dic.Add(i + 1, new AnimNode(i, true));
      animDic.Add(i, dic);
    }
    if (loop)
    {
      Dictionary<int, AnimNode> dic = new Dictionary<int, AnimNode>(1);
      dic.Add(0, new AnimNode(maxAnimCount - 1, true));
      animDic.Add(maxAnimCount - 1, dic);
    }

    // 构建逆向数据
    for (int i = maxAnimCount - 1; i > 0; --i)
    {
      Dictionary<int, AnimNode> dic = new Dictionary<int, AnimNode>(1);
      dic.Add(i - 1, new AnimNode(i - 1, false));
      animDicRev.Add(i, dic);
    }
    if (loop)
    {
      Dictionary<int, AnimNode> dic = new Dictionary<int, AnimNode>(1);
      dic.Add(maxAnimCount - 1, new AnimNode(maxAnimCount - 1, false));
      animDicRev.Add(0, dic);
    }

    curPosIdx = startPosIdx;
    inited = true;
    base.ReStart(true);
  }

  /// <summary>
  /// Clearing both tables matters because ReStart fills them with Dictionary.Add, which would throw
  /// on the keys left from an earlier build.
  /// </summary>
  void Reset()
  {
    animDic.Clear();
    animDicRev.Clear();
    inited = false;
  }

	// IPanController 接口
	protected override void RecordTouch(Touch touch)
  {
    base.RecordTouch(touch);

    // 记录滑动手势的起始位置，用于检测该手势是否造成了标签页的切换
    if (TouchPhase.Began == touch.phase
      || TouchPhase.Stationary == touch.phase)
    {
      firstTouchPos = touch.position;
    }
  }
  
  /// <summary>
  /// With the threshold at 200, a start x of 500 and a current x of 250 give a delta of -250, which
  /// counts as a move to the next position. A rightward drag past 200 goes to the previous one.
  /// This runs on every move, so the isPlaying check in OnPageScroll stops repeat triggers while
  /// the clip plays.
  /// </summary>
  protected override void OnTouchMove(Vector3 aGroundPos, Vector3 aScreenPos)
  {
    base.OnTouchMove(aGroundPos, aScreenPos);

    // 检测手势造成切换标签
    bool pageScrollMove = false;
    Vector3 deltaMove = aScreenPos - firstTouchPos;

    if (deltaMove.x > 0f)
    {
      if (deltaMove.x > pageScrollDistThreshold)
      {
        pageScrollMove = true;
      }
    }
    else
    {
      if (deltaMove.x < -pageScrollDistThreshold)
      {
        pageScrollMove = true;
      }
    }

    if (pageScrollMove)
    {
      OnPageScroll(deltaMove.x < 0f);
    }
  }

  // 开启下一个动画或是上一个动画
  private bool OnPageScroll(bool next)
  {
    if (animComp.isPlaying)
    {
      return false;
    }

    wantedPosIdx = GetNextPosIdx(next);
    if (curPosIdx == wantedPosIdx)
    {
      return false;
    }

    AnimNode node = null;
    // Without loop, the end positions have no entry in one of the tables, so each table is checked first.
    if (animDic.ContainsKey(curPosIdx) && animDic[curPosIdx].ContainsKey(wantedPosIdx))
    {
      node = animDic[curPosIdx][wantedPosIdx];
    }
    else if (animDicRev.ContainsKey(curPosIdx) && animDicRev[curPosIdx].ContainsKey(wantedPosIdx))
    {
      node = animDicRev[curPosIdx][wantedPosIdx];
    }

    PlayAnim(node);

    curPosIdx = wantedPosIdx;

    return false;
  }

  private void PlayAnim(AnimNode node)
  {
    if (null == node)
    {
      return;
    }

    if (animComp.isPlaying)
    {
      return;
    }

    AnimationClip clip = animList[node.animIdx];
    AnimationState state = animComp[clip.name];

    Debug.Log("========= PlayAnim=" + clip.name);
    // A reverse move uses negative speed and starts from the clip's end, so an animSpeed of 1.5
    // plays at -1.5 from normalizedTime 1 back to 0.
    state.speed = node.forwardPlay ? animSpeed : -animSpeed;
    state.normalizedTime = node.forwardPlay ? 0 : 1;
    animComp.Play(clip.name);
  }

  /// <summary>
  /// With 4 clips and cur 3, next gives 4, which wraps to 0 with loop or clamps to 3 without it. In
  /// the clamped case, OnPageScroll sees no change and returns. Going back from 0 wraps to 3 with
  /// loop or stays at 0 without it.
  /// </summary>
  private int GetNextPosIdx(bool next)
  {
    int nextIdx = next ? curPosIdx + 1 : curPosIdx - 1; 
    if (nextIdx >= maxAnimCount)
    {
      nextIdx = loop ? 0 : maxAnimCount - 1;
    }
    if (nextIdx < 0)
    {
      nextIdx = loop ? maxAnimCount - 1 : 0;
    }

    return nextIdx;
  }
}
