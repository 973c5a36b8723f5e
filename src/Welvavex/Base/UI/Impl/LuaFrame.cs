/*
 * A frame driven by Lua: OnLoadAsset first calls the Lua function LoadPrefab plus the id, for
 * example LoadPrefab23. OnLoadFinished instantiates the loaded asset as the root, then calls
 * OnLoadFinished plus the id. The other hooks only defer to the base class.
 */
using Welvavex.Base.Res;
using UnityEngine;

namespace Welvavex.Base.UI.Impl
{
    public class LuaFrame : GUIFrameDefaultImpl
    {
        public LuaFrame(int id) : base(id) { }
        public override void OnInitOnce ()
        {
			
        }
        public override void OnActive()
        {
            base.OnActive();
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
        }
        public override void OnLoadAsset()
        {
            GUIFrameMgrFactory.GetInstance().CallMethod("LoadPrefab" + GetID());
            base.OnLoadAsset();
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        public void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject go = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(go);
            GUIFrameMgrFactory.GetInstance().CallMethod("OnLoadFinished" + GetID());
        }

    }
}
