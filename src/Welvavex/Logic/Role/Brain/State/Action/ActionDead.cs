/*
 * Plays a role's death and then tears it down. On enable it registers DestroySelf as the on-dead
 * callback and sends the death animation, then sits in eRunning until that callback sets
 * isDeadAlready. Without a roleCommonObj it goes straight to eDone. The terminal states destroy
 * the actor; in replay they also call Die and detach this Update from the mono handler, otherwise
 * they invoke the completion handler.
 */
using System;
using UnityEngine;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionDead : ActionBase
    {
        /// <summary>
        /// Set by the on-dead callback; the running state polls it to know the death sequence has
        /// ended.
        /// </summary>
        bool isDeadAlready;

        public ActionDead()
        {
        }

        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                state = EActionState.eReady;
                isDeadAlready = false;
                if (roleCommonObj != null)
                {
                    // The callback is registered before the death animation is sent, so the
                    // notification cannot be missed.
                    AttachOnDead(DestroySelf);
                    SendMessage(EPlayAnimType.eDead);
                    state = EActionState.eRunning;
                }
                else
                {
                    isDeadAlready = true;
                    state = EActionState.eDone;
                }
            }
            else
            {
                state = EActionState.eDone;
            }

            base.OnEnable(flag);
        }

        public override void Update()
        {
            switch (state)
            {
                case EActionState.eReady:
                    // Normally never reached, since OnEnable leaves the action in eRunning or
                    // eDone.
                    SetUpdateFreq(1);
                    break;
                case EActionState.eRunning:
                    if (isDeadAlready)
                    {
                        state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // In replay mode thisActor is used again after Destroy, with the same null check
                    // made above.
                    if(roleCommonObj.thisActor!=null)
                    {
                        roleCommonObj.thisActor.Destroy ();
                    }else
                    {
                        Welvavex.Base.Util.Logger.LogMsg("GameObject null---");
                    }
                    
                    if (is_replay)
                    {
                        if (roleCommonObj.thisActor != null)
                        {
                            roleCommonObj.thisActor.Die();
                        }
                        // Replay actions stop themselves by detaching their Update rather than
                        // through a completion callback, which the factory does not require in
                        // replay.
                        roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                    }
                    else
                    {
                        InvokeActionCompleteHandler();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Called through AttachOnDead; only flips the flag, and Update does the teardown.
        /// </summary>
        void DestroySelf()
        {
            isDeadAlready = true;
        }
    }
}
