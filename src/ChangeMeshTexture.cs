/*
 * Switches a mesh renderer's texture and tint by index. ChangeTexture starts an async load of
 * texPath + name + ".png". OnLoadOverTexture then swaps in the texture, holds a reference on the
 * new asset while releasing the old one, and reapplies the color at the same index. Release
 * detaches the material and drops the held asset.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

using Welvavex.Base.Res;
using Welvavex.Base.NetWork;
using Welvavex.Base.Util;
using Welvavex.Base.MLan;
using SimpleJson;

[RequireComponent(typeof(MeshRenderer))]
public class ChangeMeshTexture : MonoBehaviour {
    public List<string> texFileNames = new List<string>();
    public List<Color> colors = new List<Color>(){Color.white, new Color(0.5019608f, 0.5019608f, 0.5019608f, 1.0f)};
    public string texPath = "UI/Textures/Scene/";
    public int curShowIdx = 0;

    private MeshRenderer renderComp;
    private AssetRef asset;

    private Color curColor = Color.white;

    void Start() {
        renderComp = GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so renderComp is still null then
    /// and that first call loads nothing.
    /// </summary>
    void OnEnable() {
        ChangeTexture(curShowIdx);
	}

    public void ChangeTexture(int idx) {
        if (null == renderComp) {
            return;
        }
        if (idx >= texFileNames.Count || idx < 0) {
            return;
        }
        string texFile = texFileNames[idx];
        if (string.IsNullOrEmpty(texFile)) {
            return;
        }

        string fileName = Path.GetFileNameWithoutExtension(texFile); ;
        // The load is skipped when the material name already equals the file name without its
        // extension, for example "bridge" for "bridge.png".
        if (fileName == renderComp.material.name)
        {
            return;
        }

        IResFact.Inst().LoadAssetAsync(
            texPath + texFile + ".png", this, "OnLoadOverTexture");
        curShowIdx = idx;
    }

    public void ChangeColor(int idx) {
        if (null == renderComp) {
            return;
        }
        if (idx >= colors.Count || idx < 0) {
            return;
        }
        Color color = colors[idx];
        if (color == curColor) {
            return;
        }
        renderComp.material.color = color;
        curColor = color;
    }

    public void Release() {
        this.enabled = false;
        renderComp.material = null;
        if (asset != null) {
            asset.Release();
            asset = null;
        }
    }

    void OnLoadOverTexture(string name, AssetRef ar) {
        // Results that arrive after Release has disabled the component are dropped.
        if (!this.enabled)
        {
            return;
        }
        if (renderComp.material == null)
        {
            return;
        }

        if (asset != null) {
            asset.Release();
        }
        asset = ar;
        asset.AddRef();
        renderComp.material.mainTexture = ar.Asset as Texture2D;
        ChangeColor(curShowIdx);
    }
}
