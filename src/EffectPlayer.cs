/*
 * Spawns configured effect prefabs under attachment objects and plays configured audio clips, but
 * only while this object's legacy Animation is playing the assigned clip. The lists are parallel
 * and indexed by attachment: hangePoint[j] pairs with effectPrefab[j], and the offset, ignore-flag
 * and scale entries at the same j apply to that pair. Awake pads the offset lists so each
 * attachment has an entry. Play and PlayAudio are public entry points that read this per-index
 * configuration and act on the current frame.
 */
using Welvavex.Base.Util;
using Welvavex.Logic.Audio.Mgr;
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Db;

public class EffectPlayer : MonoBehaviour 
{
  public AnimationClip clip;
  public AudioClip[] aClips;
  /// <summary>
  /// A true entry makes Play skip that effect unless it is called with playWithIgnoreEffect true;
  /// an index past the end of this list counts as not ignorable.
  /// </summary>
  public List<bool> canIgnore = new List<bool>();
  public List<GameObject> hangePoint = new List<GameObject>();
  public List<GameObject> effectPrefab = new List<GameObject>();
  public List<Vector3> offsetPosition = new List<Vector3>();
  public List<Vector3> offsetRotation = new List<Vector3>();
  public List<Vector3> offsetScale = new List<Vector3>();
  public List<float> effectScaleUI = new List<float>();
  public List<float> effectScaleBattle = new List<float>();

  void Awake()
  {
    Init();
  }

  /// <summary>
  /// Pads offsetPosition, offsetRotation and offsetScale with Vector3.zero up to hangePoint.Count,
  /// e.g. 3 attachments and 1 position offset append two zeros; longer lists are left as they are.
  /// </summary>
  private void Init()
  {
    int count = 0;

    if (0 < (count = hangePoint.Count - offsetPosition.Count) )
    {
      for (int iLoop = 0, icount = count; iLoop < icount; ++iLoop)
      {
        this.offsetPosition.Add(Vector3.zero);
      }
    }

    if (0 < (count = hangePoint.Count - offsetRotation.Count))
    {
      for (int iLoop = 0, icount = count; iLoop < icount; ++iLoop)
      {
        this.offsetRotation.Add(Vector3.zero);
      }
    }

    if (0 < (count = hangePoint.Count - offsetScale.Count))
    {
      for (int iLoop = 0, icount = count; iLoop < icount; ++iLoop)
      {
        this.offsetScale.Add(Vector3.zero);
      }
    }
  }

  public void PlayAudio(int index, bool playwithIgnorEffect)
  {
    if (SoundMgr.CLOSE_SOUND)
    {
      return;
    }

    if (null == animation)
    {
      return;
    }

    if (aClips == null || aClips.Length <= 0)
    {
      return;
    }

    if (!animation.IsPlaying(clip.name))
    {
      // 如果动作没有在播放。。那么也应该跳过
      return;
    }

    if (aClips == null || index >= aClips.Length || 0 > index)
    {
      Logger.Assert(false, "配置的 index 大于特效中的驱动器个数了!");

      return;
    }

    // PlayClipAtPoint plays through a temporary audio source placed at the world origin, so the
    // sound is not tied to this object's position.
    AudioSource.PlayClipAtPoint(aClips[index], Vector3.zero);
  }

  /// <summary>
  /// A hangeIndex of -1 plays every eligible effect; any other value plays only the effect at that
  /// index, and an out-of-range value spawns nothing.
  /// </summary>
  public void Play(int hangeIndex, bool playWithIgnoreEffect)
  {
    if (null == animation)
    {
      return;
    }

    if (null == clip)
    {
      return;
    }

    if (!animation.IsPlaying(clip.name))
    {
      // 如果动作没有在播放。。那么也应该跳过
      return;
    }

    // The two lists must be the same length, otherwise no effect is spawned at all.
    if (hangePoint.Count != effectPrefab.Count)
    {
      return;
    }

    for (int j = 0, icount = hangePoint.Count; j != icount; ++j)
    {
      if (canIgnore.Count > j && !playWithIgnoreEffect && canIgnore[j])
      {
        continue;
      }
      if (-1 != hangeIndex && hangeIndex != j)
      {
        continue;
      }

      GameObject HomePoint = hangePoint[j];
      if (null == HomePoint)
      {
        continue;
      }
      if (effectPrefab.Count <= j)
      {
        continue;
      }
      GameObject go = effectPrefab[j];
      if (null == go)
      {
        continue;
      }

      // The scale stays 1 unless the loaded level is exactly "Home" (UI list) or its name contains
      // "Battle" (battle list); it only matters when offsetScale is non-zero.
      float effectScale = 1.0f;
      if (Application.loadedLevelName.Equals("Home"))
      {
        if (effectScaleUI.Count > j)
        {
          effectScale = effectScaleUI[j];
        }
      }
      else if (Application.loadedLevelName.Contains("Battle"))
      {
        if (effectScaleBattle.Count > j)
        {
          effectScale = effectScaleBattle[j];
        }
      }

      GameObject eff = Object.Instantiate(go) as GameObject;

      // Assigning the parent keeps the world pose, so the local scale, position and rotation are
      // reset afterwards to place the effect exactly on the attachment point before offsets are
      // applied.
      eff.transform.parent = HomePoint.transform;
      eff.transform.localScale = Vector3.one;
      eff.transform.localPosition = Vector3.zero;
      eff.transform.localRotation = Quaternion.identity;

      if (offsetPosition.Count > j)
      {
        eff.transform.localPosition = offsetPosition[j];
      }

      if (offsetRotation.Count > j)
      {
        // The rotation offset is read as Euler angles in degrees.
        eff.transform.localRotation = Quaternion.Euler(offsetRotation[j]);
      }

      if (offsetScale.Count > j)
      {
        // Searches the newly spawned effect and its children. A zero
        // offsetScale keeps each scaler's current scale; otherwise only x is used, e.g. x 2 with
        // effectScale 0.5 gives 1.
        Component[] comps = eff.GetComponentsInChildren(typeof(ParticleScaler));
        for (int i = 0; i != comps.Length; ++i)
        {
          ParticleScaler pscaler = comps[i] as ParticleScaler;
          // Scalers flagged is_alone are left untouched and are not refreshed.
          if (pscaler.is_alone)
          {
            continue;
          }
          
          if (offsetScale[j] != Vector3.zero)
          {
            pscaler.particleScale = offsetScale[j].x * effectScale;
          }

          pscaler.UpdateNow();
        }
      }

      // NGUITools.SetLayer moves the effect and its children to this object's layer, so the same
      // camera layer mask applies to them.
      NGUITools.SetLayer(eff, gameObject.layer);
    }
  }
}
