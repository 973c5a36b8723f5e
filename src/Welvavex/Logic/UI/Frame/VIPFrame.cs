/*
 * Lets the player page through VIP level descriptions, starting from their own level. Activation
 * subscribes the left and right arrow events, caches the labels and arrow objects from the loaded
 * root, and shows the starting level. Each arrow press moves vip by one and redraws. ShowVIP hides
 * the left arrow at level 1 and the right arrow at level len. The asset reference is held until
 * OnRelease.
 */
using System;
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using Welvavex.Base.Time;
using Welvavex.Base.NetWork;
using Welvavex.Base.Db;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Base.MLan;

namespace Welvavex.Logic.UI.Frame
{
    public class VIPFrame : GUIFrameDefaultImpl
    {
        public VIPFrame(int id) : base(id)
        {
        }
        
        /// <summary>
        /// Set when the prefab loads; released and cleared in OnRelease.
        /// </summary>
        protected AssetRef assetRef;

        public int vip;
        public UILabel num;            //当前vip等级
        public UILabel content;        //描述
        public GameObject go_left;     //左边UI框vip为1不显示
        public GameObject go_right;    //右边UI框，当vip == vip_max时，为 0
        private vip_info.vip_info_data data;
        /// <summary>
        /// Highest level shown: the VIP table row count minus one, so a table with 11 rows gives
        /// len 10.
        /// </summary>
        private int len;

        public override void OnRelease()
        {
            base.OnRelease();

            if( assetRef != null )
                {
                    assetRef.Release();
                    assetRef = null;
                }
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(ushort)EUIEvent.VIP_LEFT] += OnVIPLeft;
            GUIEventMgr.funcs[(ushort)EUIEvent.VIP_RIGHT] += OnVIPRight;

            InitVIP();
            ShowVIP( vip ); 
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(ushort)EUIEvent.VIP_LEFT] -= OnVIPLeft;
            GUIEventMgr.funcs[(ushort)EUIEvent.VIP_RIGHT] -= OnVIPRight;
            base.OnDeactive();
        }
        
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/VIP_info.prefab", this, "OnLoadFinished", true);
        }
        
        protected virtual void OnLoadFinished( string name, AssetRef asset )
        {
            GameObject obj = UnityEngine.Object.Instantiate( asset.Asset, Vector3.zero, Quaternion.identity ) as GameObject;
            asset.AddRef();
            assetRef = asset;
            
            SetRoot( obj );
        }


        #region VIP 活动实现

        private void OnVIPLeft(GameObject go, UnityEngine.Object obj, string command)
        {
            // No bound is checked here; the left arrow is hidden at level 1.
            vip--;
            ShowVIP(vip);
        }

        private void OnVIPRight(GameObject go, UnityEngine.Object obj, string command)
        {
            // No bound is checked here; the right arrow is hidden at level len.
            vip++;
            ShowVIP(vip);
        }

        private void InitVIP()
        {
            vip = LocalUserData.GetInstance().userListData.vip;
            // Level 0 has no page of its own; the viewer starts at 1.
            if( vip == 0 )
            {
                vip++;

            }

            // These lookups need the root set in OnLoadFinished, because InitVIP runs from
            // OnActive.
            num = GetRoot().transform.Find("main/num").gameObject.GetComponent<UILabel>();
            content = GetRoot().transform.Find("main/text").gameObject.GetComponent<UILabel>();

            go_left = GetRoot().transform.Find("Btn_one").gameObject;
            go_right = GetRoot().transform.Find("Btn_two").gameObject;
            len = vip_info.GetDataCount() - 1;
        }
        
        private void ShowVIP( int vip )
        {
            // Loads the row for the level; its des key is translated for the description label.
            data = Formula_cs.GetVIPData( vip );

            num.text = vip.ToString();
            content.text = MLangMgr.Inst().GetText( data.des );

            // Level 1 shows only the right arrow, labelled with the next level (VIP2). Level len
            // shows only the left arrow, labelled len minus one. Any other level shows both
            // arrows, for example VIP2 and VIP4 at level 3.
            if ( vip == 1 )
            {
                go_left.SetActive(false);
                go_right.SetActive(true);
                go_right.transform.Find("vip2").GetComponent<UILabel>().text = "VIP" + (vip + 1).ToString();
            }
            else if (vip == len)
            {
                go_left.SetActive(true);
                go_right.SetActive(false);
                go_left.transform.Find("vip1").GetComponent<UILabel>().text = "VIP" + (vip - 1).ToString();
            }
            else
            {
                go_right.SetActive(true);
                go_left.SetActive(true);
                go_right.transform.Find("vip2").GetComponent<UILabel>().text = "VIP" + (vip + 1).ToString();
                go_left.transform.Find("vip1").GetComponent<UILabel>().text = "VIP" + (vip - 1).ToString();

            }

        }

        #endregion
        

    }
}
