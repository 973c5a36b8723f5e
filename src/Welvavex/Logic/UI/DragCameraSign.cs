/*
 * Singleton drag hint shown while the camera is being dragged. DragCameraBegin subscribes
 * OnPanTouchMove to the PanCamera's touch-move callback, loads the DragSign prefab, places one
 * instance under the UI anchor panel and plays its animation. OnPanTouchMove then keeps that sign
 * at the touch position, converting bottom-left screen coordinates to centre-based local ones with
 * the screen size captured at the start. DragCameraEnd, also reached through ReleaseAsset,
 * destroys the sign and releases the asset.
 */
using UnityEngine;

using Welvavex.Base.Res;
using Welvavex.Base.Util;


namespace Welvavex.Logic.UI
{
    public class DragCameraSign
    {
        static DragCameraSign instance = null;

        #region   拖动提示
        private bool isMoveing = false;

        private string signGoPath = "Anchor/Panel";
        private string signPrefabPath = "UI/Effect/DragSign.prefab";
        private AssetRef signAssetRef = null;
        private GameObject signGo = null;

        /// <summary>
        /// Captured at each DragCameraBegin so every later move uses the same screen size.
        /// </summary>
        private float SWidth = 0;
        private float SHeight = 0;
        #endregion

        private DragCameraSign()
        {
        }

        public void DragCameraBegin(Vector3 aGroundPos, Vector3 aScreenPos)
        {
  
            SWidth = Screen.width;
            SHeight = Screen.height;

            Camera ca = UnityEngine.Camera.mainCamera;
            if (null == ca)
            {
                Logger.Assert(false, "MainCamera is Null!");
                return;
            }
            // PanCamera is looked up on the main camera's parent, so the camera must sit under an
            // object that has that component.
            PanCamera panCamera = UnityEngine.Camera.mainCamera.transform.parent.GetComponent(typeof(PanCamera)) as PanCamera;
            if (null == panCamera)
            {
                Logger.Assert(false, "PanCamera is Null!");
                return;
            }
            panCamera.onTouchMoveCb += OnPanTouchMove;
            // The asset is loaded once and kept until DragCameraEnd releases it.
            if (null == signAssetRef)
            {
                signAssetRef = Welvavex.Base.Res.IResFact.Inst().LoadAssetImmediately(signPrefabPath, true);
            }
            if (null == signAssetRef) return;
            if (null == signGo)
            {
                // The starting world position is overwritten right after parenting, when
                // localPosition is set.
                signGo = GameObject.Instantiate(signAssetRef.Asset, new Vector3(10000, 1, 1), Quaternion.identity) as GameObject;
                // The parent is found by the path "Anchor/Panel" under the UI camera's parent.
                signGo.transform.parent = UICamera.mainCamera.transform.parent.FindChild(signGoPath);
                signGo.transform.localPosition = MathUtil.LeftBottomToCenter(aScreenPos, SWidth, SHeight);
                signGo.transform.localScale = Vector3.one;

                Animation anima = signGo.GetComponentInChildren(typeof(Animation)) as Animation;
                anima.Play();
            }else{
                OnPanTouchMove(aGroundPos, aScreenPos);
            }

        }


        public void ReleaseAsset()
        {
            DragCameraEnd();
        }

        public void OnPanTouchMove(Vector3 aGroundPos, Vector3 aScreenPos)
        {
            // Without a sign there is nothing to move, e.g. after DragCameraEnd.
            if (null == signGo) return;

            // Only this path zeroes z; the first placement in DragCameraBegin passes aScreenPos
            // unchanged.
            aScreenPos.z = 0;

            signGo.transform.localPosition = MathUtil.LeftBottomToCenter(aScreenPos, SWidth, SHeight);
        }

        public void DragCameraEnd()
        {
            if (null != signGo)
            {
                GameObject.DestroyImmediate(signGo);
                signGo = null;
            }

            if (null != signAssetRef)
            {
                signAssetRef.Release();
                signAssetRef = null;
            }
        }

        public static DragCameraSign GetInstance()
        {
            if (instance == null)
            {
                instance = new DragCameraSign();
            }
            return instance;
        }
    }
}
