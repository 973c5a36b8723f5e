/*
 * Loads one set of map prefabs synchronously, one per layer, and instantiates each under the
 * matching layer root of the PanWithMultiLayerSky on the same object. Each clone is named mapName
 * so UnloadRes can find it again, and each loaded AssetRef gets a reference added and is kept.
 * UnloadRes destroys the clones and releases those references, so each LoadRes is meant to be
 * followed by one UnloadRes.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.Res;

// 加载指定 Prefab 值的地图资源，加载方式为 IResFact.LoadAssetImmediately
[RequireComponent(typeof(PanWithMultiLayerSky))]
public class MapResLoader : MonoBehaviour
{
  public int loaderIdx;                                 // 加载资源的序号
  public string mapName = string.Empty;                 // 地图资源名称
  public string resPath = string.Empty;                 // 地图资源文件夹路径
  public List<string> layerPrefab = new List<string>(); // 每层对应的 prefab，如果字符串为空表示该层没有资源需要加载
  private PanWithMultiLayerSky panMultiLayer;
  private List<AssetRef> assetRefs = new List<AssetRef>();

  void Awake()
  {
    panMultiLayer = GetComponent<PanWithMultiLayerSky>();
  }

	void Start () 
  {
	}
	
	void Update () 
  {
  }

  // ignoreLayer = 为 true 时，则不加载该层资源
  public void LoadRes(List<bool> ignoreLayers)
  {
    string assetPath = string.Empty;
    for (int i = 0, layerCount = layerPrefab.Count; i != layerCount; ++i)
    {
      if (ignoreLayers[i])
      {
        continue;
      }

      if (string.IsNullOrEmpty(layerPrefab[i]))
      {
        continue;
      }

      // 加载资源
      assetPath = resPath + layerPrefab[i] + ".prefab";
      AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(assetPath, true);
      // The added reference is kept in assetRefs and matched by one Release in UnloadRes.
      assetRef.AddRef();
      assetRefs.Add(assetRef);

      // 实例化 Prefab
      GameObject goClone = Object.Instantiate(assetRef.Asset) as GameObject;
      // When there is no root for this layer, the loop ends, and the clone just made is neither
      // parented nor renamed.
      if (panMultiLayer.layerRoots.Count <= i)
      {
        break;
      }

      // 设置父节点和实例化 Prefab 的名称
      Transform parentTrans = panMultiLayer.layerRoots[i] as Transform;
      // Setting the parent keeps the world position, so the clone's local position is zeroed after
      // it to sit on the layer root.
      goClone.transform.parent = parentTrans;
      goClone.transform.localPosition = Vector3.zero;
      goClone.name = mapName;
    }
  }

  /// <summary>
  /// Loops over layerRoots, so ignoreLayers needs at least that many entries. FindChild returns
  /// only a direct child named mapName, so at most one clone per layer is destroyed per call.
  /// </summary>
  public void UnloadRes(List<bool> ignoreLayers)
  {
    // 挂接在每层根节点下的 Prefab 进行删除
    for (int i = 0, layerCount = panMultiLayer.layerRoots.Count; i != layerCount; ++i)
    {
      if (ignoreLayers[i])
      {
        continue;
      }

      Transform owner = null;
      if (null != panMultiLayer.layerRoots[i])
      {
        owner = panMultiLayer.layerRoots[i].transform.FindChild(mapName);
      }

      if (null != owner)
      {
        Object.Destroy(owner.gameObject);
      }
    }

    // 加载的 prefab 引用计数减少
    for (int i = 0, refCount = assetRefs.Count; i != refCount; ++i)
    {
      assetRefs[i].Release();
    }
    assetRefs.Clear();
  }
}
