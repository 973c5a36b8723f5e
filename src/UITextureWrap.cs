/*
 * Loads a texture by file name into the material of the UITexture on the same GameObject and holds
 * a reference-counted AssetRef for it. Setting textureFileName appends .png when the name has no
 * extension. Once Start has run, each new name starts an asynchronous load; before that, Start
 * performs the load itself. OnLoadOverTexture releases the previous asset, takes a reference on
 * the new one, assigns it as mainTexture, optionally resizes and calls finishHandler. Release
 * clears the material and drops the held reference.
 */
using UnityEngine;

/// <summary>
/// 1 脚本添加在UITexture上
/// 2 每次只能有一个贴图
/// 3 自己控制自己Texture的显示和隐藏
/// 4 Texture的存活与Html控制
/// 5 如果设置自动仍然了贴图的大小则不会受相关设置受影响
/// </summary>
[AddComponentMenu("NGUI/UI/UITextureWrap")]
[RequireComponent(typeof(UITexture))]
[ExecuteInEditMode]
public class UITextureWrap : MonoBehaviour
{
    #region Unity回调

    void Start()
    {
        uiTexComp = GetComponent<UITexture>();
        //依赖于html外部的创建和销毁，不自动设置texture，存在此文件（hide，way点移动后导致时序有问题）
        if (texFileName == string.Empty)
            return;

        //设置了默认的贴图
        if (!string.IsNullOrEmpty(defaultTextureName))
            textureFileName = defaultTextureName;

        // Reached when a name was set before Start or a default applies; defaultTextureName, when
        // present, replaces any name set earlier.
        if (texFileChanged)
        {
            texFileChanged = false;
            // 加载新图片
            Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync(texFileName, this, "OnLoadOverTexture", isUseLocalRes);
        }
        // From here on the textureFileName setter loads directly. An early return above leaves
        // init false, so later names only mark texFileChanged and start no load.
        init = true;
    }
    #endregion

    #region functions

    void OnLoadOverTexture(string name,Welvavex.Base.Res.AssetRef ar)
    {
        // Drops a load that completes after Release, which clears this flag.
        if(!enabled)
        return;

        // Creates a white transparent material the first time, and again after Release has set the
        // material to null.
        if (uiTexComp.material == null)
        {
            Shader shaderTrans = Shader.Find("Unlit/Transparent Colored");
            uiTexComp.material = new Material(shaderTrans);
            uiTexComp.material.color = Color.white;
            
        }

        // 之前的以释放
        if (asset != null)
            asset.Release();
        // 新addref
        asset = ar;
        // The reference taken here is given back when the next load replaces this asset or when
        // Release runs.
        asset.AddRef();
        uiTexComp.material.mainTexture = asset.Asset as Texture2D;

        // MakePixelPerfect sizes the widget to the loaded texture.
        if (autoResize)
        {
            uiTexComp.MakePixelPerfect();
        }
        if (finishHandler != null) { finishHandler(null,null); }
    }
    #endregion

    #region members
    public System.Timers.ElapsedEventHandler finishHandler;
    public bool isUseLocalRes = true;
    public string defaultTextureName;
    public bool autoResize;
    bool texFileChanged;
    bool init;
    // 资源引用管理器
    private Welvavex.Base.Res.AssetRef asset;

    //这是为了UnityEditor预览状态下添加的==
    //因为此时Unloadasset后再LoadAssetAsync，而UnloadAsset不支持异步调用
    private bool enabled;
    #endregion

    #region Properties
    string texFileName;
    public string textureFileName
    {
        get { return  texFileName; }
        set 
        {
            texFileName = value;
            // An empty or null name is stored but starts no load and leaves enabled and
            // texFileChanged as they were.
            if (value == string.Empty || value == null || value.Length == 0)
                return;

            // 检查是否后缀存在,否则加后缀
            string ext = System.IO.Path.GetExtension(texFileName);
            // Example: "Icons/sword" becomes "Icons/sword.png", while "Icons/sword.jpg" is kept as
            // is.
            if (ext == string.Empty)
            {
                texFileName+=".png";
            }

            enabled = true;
            texFileChanged = true;
            if (init)
            {
                Debug.Log("set textureFileName 2");
                // 加载新图片
                Welvavex.Base.Res.IResFact.Inst().LoadAssetAsync(texFileName, this, "OnLoadOverTexture", isUseLocalRes);
            }
        }
    }

    public UITexture uiTexComp;
    #endregion

    #region properie functions

    /// <summary>
    /// release asset material, will be invvoked from html
    /// </summary>
    public void Release()
    {
        // Clearing this flag first makes any load still in flight return early in
        // OnLoadOverTexture.
        enabled = false;
        uiTexComp.material = null;
        if (asset != null)
        {
            asset.Release();
            asset = null;
        }
    }
    #endregion
}
