/*
 * Guide steps that switch input colliders and finish in the same call. Step_EnableColliders walks
 * NewbieCommon.boxColliderDic and, depending on type, leaves just one collider on, turns all on or
 * turns all off. It then records that state in NewbieGuideStepMgr and sets UI input and camera
 * panning to match. Step_EnableListItemColliders hands a name and a flag to
 * UICommonUtil.EnableManageList, and Step_EnableCollider sets a single named BoxCollider.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Base.UI;
using Welvavex.Logic.UI;

namespace Welvavex.Logic.NewbieGuide
{
    //阻挡碰撞组
    public class Step_EnableColliders : Step
    {
        /// <summary>
        /// Holds an EColliderState value as an int. Enter acts only on specVisible, defaultVisible
        /// and closeVisible; any other value, such as EnableType.eHeroType (4), changes nothing
        /// before Exit.
        /// </summary>
        public int type;
        /// <summary>
        /// Further values of type: eDisable closes every collider like closeVisible, eHeroType
        /// leaves the colliders of the hero list as they are.
        /// </summary>
        public static class EnableType
        {
            public const int eDisable = (int)EColliderState.closeVisible;
            public const int eHeroType = 4;
        }
        private ENewbieColliderID mColliderID;
        /// <summary>
        /// Setting a positive id forces type to specVisible, while zero or less leaves type as it
        /// was.
        /// </summary>
        public ENewbieColliderID _colliderID
        {
            get { return mColliderID; }
            set
            {
                mColliderID = value;
                if (0 < mColliderID)
                {
                    type = (int)EColliderState.specVisible;
                }
            }
        }

        public Step_EnableColliders()
        {

        }

        //EColliderState :0只开启指定碰撞盒，1开启默认碰撞，2关闭全部碰撞
        public Step_EnableColliders(EColliderState aType, ENewbieColliderID id = 0)
        {
            type = (int)aType;
            // This is assigned after type, so the setter wins: (defaultVisible, an id above 0)
            // ends up as specVisible.
            _colliderID = id;
        }

        public override void Enter()
        {
            base.Enter();
            if (type == (int)EColliderState.specVisible)   //0:只开启指定碰撞盒
            {
                // Only the entry keyed by _colliderID is enabled, and every other non-null
                // collider is disabled; if no key matches, all of them end up disabled.
                foreach (KeyValuePair<ENewbieColliderID, BoxCollider> kvp in NewbieCommon.boxColliderDic)
                {
                    if (null == kvp.Value)
                    {
                        continue;
                    }

                    if (kvp.Key == _colliderID)
                    {
                        kvp.Value.enabled = true;
                    }
                    else
                    {
                        kvp.Value.enabled = false;
                    }
                }
                // UI input is turned on, the manager records the default colliders as off with
                // _colliderID as the special one, and camera panning is blocked.
                UIUtil.EnableUIInput(true);
                NewbieGuideStepMgr.GetInstance().SetColliderDefautState(false, ENewbieColliderID.eNone);
                NewbieGuideStepMgr.GetInstance().SetSpecColliderId(_colliderID);
                Welvavex.Logic.Stage.StageMgr.GetInstance().EnableCameraPan(false);
                
            }
            else if (type == (int)EColliderState.defaultVisible)  //1:开启默认碰撞
            {
                // default show all default collider.
                foreach (KeyValuePair<ENewbieColliderID, BoxCollider> kvp in NewbieCommon.boxColliderDic)
                {
                    if (null == kvp.Value)
                    {
                        continue;
                    }

                    kvp.Value.enabled = true;
                }
                // Restores the free state: input on, default colliders marked on, no special id
                // and camera panning allowed.
                UIUtil.EnableUIInput(true);
                NewbieGuideStepMgr.GetInstance().SetColliderDefautState(true, ENewbieColliderID.eNone);
                NewbieGuideStepMgr.GetInstance().SetSpecColliderId(ENewbieColliderID.eNone);
                Welvavex.Logic.Stage.StageMgr.GetInstance().EnableCameraPan(true);
                
                
            }
            else if (type == (int)EColliderState.closeVisible)
            {
                foreach (KeyValuePair<ENewbieColliderID, BoxCollider> kvp in NewbieCommon.boxColliderDic)
                {
                    if (null == kvp.Value)
                    {
                        continue;
                    }
                    UnityEngine.Debug.Log(kvp.Value.gameObject.name.ToString());
                    kvp.Value.enabled = false;
                }

                // Input is disabled only when UICamera.current is set; the colliders, camera
                // panning and manager state change either way.
                if (null != UICamera.current)
                {
                    UIUtil.EnableUIInput(false);
                }
                Welvavex.Logic.Stage.StageMgr.GetInstance().EnableCameraPan(false);

                NewbieGuideStepMgr.GetInstance().SetColliderDefautState(false, ENewbieColliderID.eNone);
                NewbieGuideStepMgr.GetInstance().SetSpecColliderId(ENewbieColliderID.eNone);
                
                

            }
            // Every branch, including an unmatched type, ends the step in the same Enter call.
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }

    }

    public class Step_EnableListItemColliders : Step
    {
        public bool _b;
        public string _name = string.Empty;
        public Step_EnableListItemColliders()
        {

        }

        public override void Enter()
        {
            base.Enter();
            // _b is passed straight through as the on or off flag for the list named _name.
            Welvavex.Logic.UI.Frame.UICommonUtil.EnableManageList(_name, _b);
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }

    public class Step_EnableCollider : Step
    {
        public bool _b;
        public string _name = string.Empty;

        public Step_EnableCollider()
        {

        }

        public override void Enter()
        {
            base.Enter();
            // _name must resolve to an object with a BoxCollider. GameObject.Find returns null for
            // a missing name, and the chained calls then throw.
            BoxCollider c = GameObject.Find(_name).GetComponent<BoxCollider>();
            c.enabled = _b;
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
