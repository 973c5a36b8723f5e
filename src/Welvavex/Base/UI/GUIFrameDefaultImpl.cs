/*
 * Default frame behaviour: owns a root GameObject, scales it and shows or hides it on activation,
 * and fires the GUIEventMgr frame hooks. It switches registered sub-frames on and off, finding
 * each one by path under the root the first time it is used, and keeps rollback callbacks that
 * ActiveSub can run or discard. It also plays Animation states forward or in reverse and installs
 * a completion callback on an AnimationEventHandler. A root must be set through SetRoot before
 * activation: OnIsReadyActive is false without one, and sub-frame lookups dereference it.
 */
using Welvavex.Base.Res;
using Welvavex.Base.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.Base.UI
{
	public class GUIFrameDefaultImpl : GUIFrame
	{
        public delegate void RollBackFunc(UnityEngine.Object go);

        /// <summary>
        /// InstantiateFrame places new instances at this position and rotation instead of the
        /// origin.
        /// </summary>
        public UnityEngine.Vector3 defaultPos_OutOfUICameraField = new UnityEngine.Vector3( 10000, 10000, 1 );
        public UnityEngine.Quaternion defaultQua_OutOfUICameraField = UnityEngine.Quaternion.identity;

        public IAssetCacher assetCacher = AssetCacherFactory.CreateInstance();
        public GUIAssetType assetResoType = new GUIAssetType();

        /// <summary>
        /// Only ids present here can be switched by SetSubActive; any other id is ignored.
        /// </summary>
        public Dictionary<GUISubFrameID, SubFrameData> subFrameDic = new Dictionary<GUISubFrameID, SubFrameData>();
        /// <summary>
        /// Ids in the order they were deactivated; each appears at most once and is removed when it
        /// is activated again.
        /// </summary>
        public LinkedList<GUISubFrameID> deActiveSubFrameLink = new LinkedList<GUISubFrameID>();

        /// <summary>
        /// Keyed by delegate, so there is one entry per callback; the value is the object passed to
        /// it during a rollback.
        /// </summary>
        public Dictionary<RollBackFunc, UnityEngine.Object> rollBackFuncs = new Dictionary<RollBackFunc, UnityEngine.Object>();

        private int id;
        protected bool active;
        protected GameObject root;
        protected bool allowMultiTouch;
        /// <summary>
        /// After SetAnimCB at most one of these two is non-null.
        /// </summary>
        private AnimationEventHandler.AnimationEventCB onAnimPlayFinCB;
        private AnimationEventHandler.AnimationEventCB onAnimRevPlayFinCB;

        public GUIFrameDefaultImpl(int aId)
        {
            id = aId;
        }

        public virtual void OnEventRefreshUICB()
        {
            
        }

        public void SetAssetType(GUIAssetType.EResoType type)
        {
            // The setter stores the type as given; the getter turns an unset type into medium.
            assetResoType.resoType = type;
        }

        public GUIAssetType.EResoType GetAssetType() 
        {
            return assetResoType.resoType;
        }

        public virtual void OnInitOnce()
        {
        }

		/// <summary>
		/// The scale is applied before the root is shown, so the screen never appears at the wrong
		/// size. The active flag and the eFrameActived hook are set even when no root exists.
		/// </summary>
		public virtual void OnActive()
		{
            if (root != null)
            {
                assetResoType.AdjustFrameReso(root);
                NGUITools.SetActive(root, true);
            }
            active = true;
            if (GUIEventMgr.funcs[GUIFrameEventID.eFrameActived] != null)
            {
                GUIEventMgr.funcs[GUIFrameEventID.eFrameActived](root, null, string.Empty);
            }   
		}

        public virtual void OnDeactive()
        {
            if (root != null)
            {
                NGUITools.SetActive(root, false);
            }
            // The eFrameDeactived hook still fires with a null root when none was set.
            active = false;
            if (GUIEventMgr.funcs[GUIFrameEventID.eFrameDeactived] != null)
            {
                GUIEventMgr.funcs[GUIFrameEventID.eFrameDeactived](root, null, string.Empty);
            }   
        }

        public virtual void OnRelease()
        {
            if( root != null && root.transform.parent != null )
            {
                // Destroying the parent takes the root down with it. A root with no parent is
                // neither destroyed nor cleared here.
                UnityEngine.Object.Destroy( root.transform.parent.gameObject );
                root = null;
            }
            // Called with null in every case; the cacher decides what that releases.
            assetCacher.Release(null);
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnUpdate()
        {
            if (!active)
            {
                return;
            }
        }

        public virtual void OnLoadAsset()
        {
        }

        public virtual bool OnIsReadyActive()
        {
            return root != null;
        }

        public int GetID()
        {
            return id;
        }

        public void SetID(int aId)
        {
            id = aId;
        }

        public bool IsActive()
        {
            return active;
        }

        public virtual GameObject GetRoot()
        {
            return root;
        }

        public virtual void SetRoot(GameObject aRoot)
        {
            // The previous root is destroyed before being replaced. The new root is kept across
            // scene loads.
            if (root != null)
            {
                UnityEngine.Object.Destroy(root);
            }

            root = aRoot;
            UnityEngine.Object.DontDestroyOnLoad(root);
        }

        public GameObject InstantiateFrame( UnityEngine.Object obj )
        {
            // The result is null when obj is not a GameObject.
            return UnityEngine.Object.Instantiate( obj, defaultPos_OutOfUICameraField, defaultQua_OutOfUICameraField ) as GameObject;
        }

        public virtual bool AllowMutiTouch()
        {
            return allowMultiTouch;
        }

        public virtual void SetMultiTouch(bool aAllowed)
        {
            allowMultiTouch = aAllowed;
        }

        public virtual void ActiveSub(GUISubFrameID id, bool rollBackChange = false)
        {
            // Without rollBackChange the stored callbacks are discarded without running. With it,
            // each one runs and the dictionary keeps them.
            if (!rollBackChange)
            {
                rollBackFuncs.Clear();
            }
            else
            {
                RollBackChanges();
            }

            SetSubActive(id, true);

            if (deActiveSubFrameLink.Contains(id))
            {
                deActiveSubFrameLink.Remove(id);
            }
        }

        public virtual void DeActiveSub(GUISubFrameID id)
        {
            SetSubActive(id, false);

            // Appended only when absent, so the order reflects the first deactivation since the
            // last activation.
            if (!deActiveSubFrameLink.Contains(id))
            {
                deActiveSubFrameLink.AddLast(id);
            }
        }

        public virtual void SetSubActive(GUISubFrameID id, bool activeState)
        {
            if (!subFrameDic.ContainsKey(id))
            {
                return;
            }

            SubFrameData subFrameData = subFrameDic[id];

            // The GameObject is found under the root on first use and cached on the shared
            // SubFrameData, so later calls skip the search.
            if (null == subFrameData.go)
            {
                // FindChild returns null for a missing path, which the null check below reports.
                Transform subTransform = root.transform.FindChild(subFrameData.path);
                subFrameData.go = null != subTransform ? subTransform.gameObject : null;

                if (null == subFrameData.go)
                {
                    Logger.LogError("Frame:" + GetType() + " Active SubFrame {path = " + subFrameData.path + " }fail!!");
                    return;
                }
            }
            NGUITools.SetActive(subFrameData.go, activeState);

            // The flag is updated only when the GameObject was found; failures return above and
            // leave it as it was.
            subFrameData.IsActive = activeState;
        }

        public virtual void RollBackChanges()
        {
            foreach (KeyValuePair<RollBackFunc, UnityEngine.Object> rollBackFunc in rollBackFuncs)
            {
                // Unity's null check also skips objects that have already been destroyed.
                if (null != rollBackFunc.Value)
                {
                    rollBackFunc.Key.Invoke(rollBackFunc.Value);
                }
            }
        }

        public virtual void PlayAnimation(string animName = "",
                                          string path = "",
                                          bool reverse = false,
                                          AnimationEventHandler.AnimationEventCB onAnimFinCB = null)
        {
            GameObject go = GetRoot();

            //  查找动画GO
            if (path != string.Empty)
            {
                Transform transform = go.transform.Find(path);

                if (null == transform)
                {
                    return;
                }
                
                go = transform.gameObject;
            }
            Animation anim = go.GetComponent(typeof(Animation)) as Animation;
            
            if (null == anim)
            {
                return;
            }
            //  查找动画
            AnimationState state = null;
            // With no name given, the clip's default state is used; that needs a default clip.
            if (animName == string.Empty)
            {
                if (null != anim.clip)
                {
                    state = anim[anim.clip.name];
                }
            }
            else
            {
                state = anim[animName];
            }

            if (null == state)
            {
                return;
            }

            if (reverse)
            {
                // Example: a 2-second clip played in reverse starts at time 2 and runs back
                // towards 0.
                state.speed = -1;
                state.time = state.length;
            }
            else
            {
                state.speed = 1;
                state.time = 0f;
            }
            //  动画播放完成回调
            SetAnimCB(go, reverse, onAnimFinCB);

            //  播放动画
            if (animName == string.Empty)
            {
                anim.Play();
            }
            else
            {
                anim.Play(animName);
            }
        }

        protected virtual void SetAnimCB(GameObject animRootGo, 
                                         bool reverse, 
                                         AnimationEventHandler.AnimationEventCB onAnimFinCB = null)
        {
            AnimationEventHandler animHandler = animRootGo.GetComponent(typeof(AnimationEventHandler)) as AnimationEventHandler;
            
            // With no handler on the animated object, the two callback fields keep their previous
            // values.
            if (null == animHandler)
            {
                return;
            }
            if (reverse)
            {
                onAnimPlayFinCB = null;
                onAnimRevPlayFinCB = onAnimFinCB;
            }
            else
            {
                onAnimPlayFinCB = onAnimFinCB;
                onAnimRevPlayFinCB = null;
            }
            
            // When onAnimFinCB is null, neither branch runs and the handler keeps whatever
            // callbacks it had before.
            if (onAnimPlayFinCB != null)
            {
                animHandler.onAnimPlayFin = onAnimPlayFinCB;
                animHandler.onAnimRevPlayFin = null;
            }
            
            if (onAnimRevPlayFinCB != null)
            {
                animHandler.onAnimPlayFin = null;
                animHandler.onAnimRevPlayFin = onAnimRevPlayFinCB;
            }
        }
	}
}
