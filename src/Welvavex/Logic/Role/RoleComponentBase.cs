/*
 * Gives every part of a role, such as brain and animation components, shared access to its scene
 * objects, its parameters and a set of callbacks. A component passes all three to another through
 * SetCommonParameters, which copies references, so every component set this way reads and writes
 * the same parameter and callback objects. The Attach/Invoke wrappers route state-change,
 * animation-hit, killer and death notifications through the shared RoleCommonCallback. Destroy
 * tears down the shared scene objects and clears the callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.Brain;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role
{
    public abstract class RoleComponentBase
    {
        public RoleCommonObject roleCommonObj;
        public RoleCommonParameter roleCommonParam = new RoleCommonParameter();
        public RoleCommonCallback roleCommonCb = new RoleCommonCallback();

        protected RoleComponentBase()
        {
        }

        /// <summary>
        /// Only references are copied. A change to a parameter, or a callback attached through one
        /// component, is seen by every other component that shares them.
        /// </summary>
        public void SetCommonParameters(RoleComponentBase compBase)
        {
            roleCommonObj = compBase.roleCommonObj;
            roleCommonParam = compBase.roleCommonParam;
            roleCommonCb = compBase.roleCommonCb;
        }

        public void AttachChangeStateCb(ChangeStateCb cb)
        {
            roleCommonCb.AttachChangeStateCb(cb);
        }

        public void InvokeChangeState(string cmd, BrainCmdParameter param = null)
        {
            roleCommonCb.InvokeChangeState(cmd, param);
        }

        /// <summary>
        /// The engine's object calls, for the role components that make and drop their effects
        /// as engine scripts do.
        /// </summary>
        protected static UnityEngine.Object Instantiate(UnityEngine.Object original, Vector3 position, Quaternion rotation)
        {
            return UnityEngine.Object.Instantiate(original, position, rotation);
        }

        protected static void Destroy(UnityEngine.Object obj)
        {
            UnityEngine.Object.Destroy(obj);
        }

        public void AttachOnAnimHitCb(OnAnimHitCb cb)
        {
            roleCommonCb.AttachOnAnimHitCb(cb);
        }

        public void InvokeOnAnimHit()
        {
            roleCommonCb.InvokeOnAnimHitCb();
        }

        public void AttachOnIAmKillerCb(OnIAmKillerCb cb)
        {
            roleCommonCb.AttachOnIAmKillerCb(cb);
        }

        public void InvokeOnIAmKillerCb()
        {
            roleCommonCb.InvokeOnIAmKillerCb();
        }

        public void AttachOnDead(OnDead cb)
        {
            roleCommonCb.AttachOnDead(cb);
        }

        public void InvokeOnDead()
        {
            roleCommonCb.InvokeOnDead();
        }

        /// <summary>
        /// Because the objects are shared, one component's Destroy also tears them down for every
        /// component linked to it.
        /// </summary>
        public void Destroy()
        {
            if (roleCommonObj != null)
            {
                roleCommonObj.Destroy();
            }
            if (roleCommonCb != null)
            {
                roleCommonCb.Destroy();
            }
        }
    }

    public class RoleCommonObject
    {
        public RoleMonoHandler roleMonoHandler;

		/// <summary>
		/// Scene-side handles of one role: its Unity host, navigation agent, animation manager,
		/// root GameObject, current targets and the actor and brain that own it.
		/// </summary>
		public UnityEngine.NavMeshAgent navAgent;
        public AnimBase animMgr;
        public GameObject go;
        public ITargetActor targetActor;
        public List<ITargetActor> targetActorList;
        public ITargetFlag targetFlag;
        public Legion targetLegion;
        public BattleTeam.Imple.Flag centerFlag;
        public Imple.Actor thisActor;
        public BrainBase brain;

        public List<GameObject> deathNameList = new List<GameObject>();

        public void SetNavDestination(Vector3 targetPos)
        {
            // A missing agent is logged and the request dropped. A disabled agent is turned back
            // on so that SetDestination can run.
            if (null == navAgent)
            {
                Logger.LogError("NavMeshAgent is Null!");
                return;
            }
            if (!navAgent.enabled)
            {
                navAgent.enabled = true;
            }
            if (!navAgent.SetDestination(targetPos))
            {
                Logger.LogError(" navMeshAgent SetDestination Failed! " + targetPos.ToString());
                // When SetDestination fails, the agent is turned off and on again. Unity rebuilds
                // a NavMeshAgent's internal state when it is re-enabled.
                navAgent.enabled = false;
                navAgent.enabled = true;
            }
        }

        public void Destroy()
        {
            // Only this reference is dropped. The agent component goes away with go below.
            navAgent = null;


            if (animMgr != null)
            {
                animMgr.Destroy();
                animMgr = null;
            }

            if (null != deathNameList)
            {
                foreach (GameObject item in deathNameList)
                {
                    // These objects are removed at once with DestroyImmediate, while the role's
                    // own GameObject below is destroyed through Destroy, which Unity defers until
                    // the end of the frame.
                    GameObject.DestroyImmediate(item);
                }
            }

            if (null != go)
            {
                GameObject.Destroy(go);
            }
        }
    }

    public class RoleCommonParameter
    {
        /// <summary>
        /// teamNumber and roleLevel start at -1 and playerSide at ePlayerCount until the role is
        /// set up. killerPos starts at Vector3.up.
        /// </summary>
        public int teamNumber = -1;
        public int showType;
        public int roleType;
        public int roleLevel = -1;
        public ESuit roleColor;
        public ESoldierCarceer soldierCarceer;
        public Welvavex.Logic.CoDef.EPlayerSide playerSide = Welvavex.Logic.CoDef.EPlayerSide.ePlayerCount;
        public Vector3 targetPos;
        public Property property;
        public Vector3 relaPosInForm;
        public float radius;
        public bool isOffense;
        public bool isOver;
        public EAttackType killed_type;
        public ITargetFlag killed_targetFlag;
		public Vector3 killerPos = Vector3.up;
        public Vector3 absoluteDefensePos = Vector3.zero;

        public void Destroy()
        {
            property = null;
        }
    }

    public class RoleCommonCallback
    {
        #region about callback

        public RoleCommonCallback()
        {
        }

        private event ChangeStateCb changeStateCb;

        /// <summary>
        /// Assigns with = instead of +=, so each Attach replaces the previous handler and at most
        /// one listener is kept per event. The same holds for the other Attach methods in this
        /// class.
        /// </summary>
        public void AttachChangeStateCb(ChangeStateCb cb)
        {
            changeStateCb = cb;
        }

        public void InvokeChangeState(string cmd, BrainCmdParameter param)
        {
            if (changeStateCb != null)
            {
                changeStateCb.Invoke(cmd, param);
            }
        }
        
        private event OnAnimHitCb onAnimHitCb;

        public void AttachOnAnimHitCb(OnAnimHitCb cb)
        {
            onAnimHitCb = cb;
        }

        public void InvokeOnAnimHitCb()
        {
            if (onAnimHitCb != null)
            {
                onAnimHitCb.Invoke();
            }
        }

        private event OnIAmKillerCb onIAmKillerCb;

        public void AttachOnIAmKillerCb(OnIAmKillerCb cb)
        {
            onIAmKillerCb = cb;
        }

        public void InvokeOnIAmKillerCb()
        {
            if (onIAmKillerCb != null)
            {
                onIAmKillerCb.Invoke();
            }
        }

        private event OnDead onDeadCb;

        public void AttachOnDead(OnDead cb)
        {
            onDeadCb = cb;
        }

        public void InvokeOnDead()
        {
            if (onDeadCb!=null)
            {
                onDeadCb();
            }
        }
        #endregion

        /// <summary>
        /// Clears the state-change, animation-hit and killer handlers. The death handler is not
        /// changed here.
        /// </summary>
        public void Destroy()
        {
            changeStateCb = null;
            onAnimHitCb = null;
            onIAmKillerCb = null;
        }
    }
}
