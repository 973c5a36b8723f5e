/*
 * Loads and unloads map resources as the PanWithMultiLayerSky camera on the same object changes
 * page. Awake registers a handler on its onPageScroll callback and indexes every MapResLoader on
 * this object by its loaderIdx. On each page change, both pages are mapped to loader indices
 * through useLoaderForPage; the old loader unloads and the new one loads only when the two indices
 * differ.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Res;

[RequireComponent(typeof(PanWithMultiLayerSky))]
public class MapResLoaderMgr : MonoBehaviour
{
  public List<int> useLoaderForPage = new List<int>();  // 每个地图页面对应的资源加载器的序号
  public List<bool> ignoreLayers = new List<bool>();    // 为 true 时，当前层的资源不会被加载
  public int delay = 0;                                 // 资源加载过程中的延时，主要用于消去镜头行进过程中滞后问题，推荐值 1
  private PanWithMultiLayerSky panMultiLayer;
  private Dictionary<int, MapResLoader> resLoaderComps = new Dictionary<int, MapResLoader>();

  void Awake()
  {
    panMultiLayer = gameObject.GetComponent<PanWithMultiLayerSky>();
    panMultiLayer.onPageScroll += this.OnPageScroll;

    MapResLoader[] resLoaders = gameObject.GetComponents<MapResLoader>();
    resLoaderComps.Clear();
    for (int i = 0, idxCount = resLoaders.Length; i != idxCount; ++i)
    {
      // Dictionary.Add throws on a duplicate key, so each MapResLoader needs a distinct loaderIdx.
      resLoaderComps.Add(resLoaders[i].loaderIdx, resLoaders[i]);
    }
  }

  void Start()
  {
  }

  /// <summary>
  /// With useLoaderForPage [0,0,1], going from page 1 to page 2 maps loaders 0 to 1, so loader 0
  /// unloads and loader 1 loads. Going from page 0 to page 1 maps to 0 on both sides, so nothing
  /// changes and the method returns false. A page outside the list, such as -1 before any page is
  /// set, maps to -1, and only the other side acts.
  /// </summary>
  private bool OnPageScroll(int desPageIdx, int curPageIdx)
  {
    if (curPageIdx == desPageIdx)
    {
      return false;
    }

    int curLoaderIdx = -1;
    int desLoaderIdx = -1;

    if (curPageIdx >= 0 && curPageIdx < useLoaderForPage.Count)
    {
      curLoaderIdx = useLoaderForPage[curPageIdx];
    }

    if (desPageIdx >= 0 && desPageIdx < useLoaderForPage.Count)
    {
      desLoaderIdx = useLoaderForPage[desPageIdx];
    }

    if (curLoaderIdx == desLoaderIdx)
    {
      return false;
    }

    Debug.LogError("========= curLoaderIdx = " + curLoaderIdx.ToString());

    // The bound is the loader count, so loaderIdx values are expected to run from 0 to count-1; an
    // in-range index with no loader would throw on lookup.
    if (curLoaderIdx >= 0 && curLoaderIdx < resLoaderComps.Count)
    {
      Debug.LogError("========= UnloadRes = " + curLoaderIdx.ToString());
      MapResLoader mapRes = resLoaderComps[curLoaderIdx];
      mapRes.UnloadRes(ignoreLayers);
    }

    if (desLoaderIdx >= 0 && desLoaderIdx < resLoaderComps.Count)
    {
      Debug.LogError("========= LoadRes = " + desLoaderIdx.ToString());
      MapResLoader mapRes = resLoaderComps[desLoaderIdx];
      mapRes.LoadRes(ignoreLayers);
    }

    return true;
  }
}
