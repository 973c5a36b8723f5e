/*
 * Swaps a grid cell's child between a placeholder prefab and a full prefab, whose paths come from
 * dummyPrefabFile and realPrefabFile. Start loads the dummy synchronously. Each later change of
 * display requests the other prefab asynchronously and destroys the current instance.
 * OnLoadFinished instantiates the loaded asset under this transform and wires its UIDragCamera to
 * draggableCamera; for the real prefab it also calls refeshCallback with userData.
 */
using UnityEngine;

/// <summary>
/// 配合UIDraggableCameraNotify，需求必须给Grid下面的每一个孩子都加上该Component
/// swap dummy and real prefab if and only if display is changed
/// </summary> 
public class UIGridContent : MonoBehaviour
{
    //note：必须选择从Resources下开始的文件路径如“Prefabs/NewDummyPrefab”
    public string dummyPrefabFile=string.Empty;
    public string realPrefabFile=string.Empty;
    private bool mDisplay;
    public bool display
    {
        get { return mDisplay; }
        set
        {
            // Assigning the current value again is ignored, so repeated notifications trigger no
            // reload or destroy.
            if (mDisplay == value)
                return;
            mDisplay = value;
            string _file = mDisplay ? realPrefabFile : dummyPrefabFile;
            // The instance being replaced is destroyed right away, so the cell is empty until the
            // new load finishes.
            GameObject replaceGo = mDisplay ? dummyGo : realGo;
            Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync(_file, this, "OnLoadFinished", true);
            GameObject.Destroy(replaceGo);
            
        }
    }
    void Start()
    {
        if (!string.IsNullOrEmpty(dummyPrefabFile))
        {
            Welvavex.Base.Res.AssetRef ar = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately(dummyPrefabFile, true);
            OnLoadFinished(dummyPrefabFile, ar);
        }
    }
    GameObject dummyGo;
    GameObject realGo;
    public UIDraggableCamera draggableCamera;

    public delegate void RefreshContentCallback(GridContentUserData userData, GameObject itemGo);
    public RefreshContentCallback refeshCallback;
    public GridContentUserData userData;

    void OnLoadFinished(string name, Welvavex.Base.Res.AssetRef ar)
    {
        // A load that finishes after display has flipped again is dropped, because its file no
        // longer matches the current state.
        if (name != (display ? realPrefabFile : dummyPrefabFile))
            return;
        GameObject go = GameObject.Instantiate(ar.Asset, transform.position, transform.rotation) as GameObject;
        go.transform.parent = transform;
        go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
        // Makes the new instance forward drags to the scrolling camera, adding the component when
        // the prefab lacks one.
        UIDragCamera tempdragCamComp = go.transform.GetComponent("UIDragCamera") as UIDragCamera;
        if (null == tempdragCamComp)
        {
            tempdragCamComp = go.AddComponent("UIDragCamera") as UIDragCamera;
        }
        tempdragCamComp.draggableCamera = draggableCamera;

        if (display)
        {
            realGo = go;
            if (refeshCallback != null)
                refeshCallback(userData, realGo);
        }
        else { dummyGo = go; }
    }
}
