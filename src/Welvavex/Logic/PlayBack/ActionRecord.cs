/*
 * Replays one recorded role action after a delay. OnTimer turns start_time from seconds into
 * milliseconds, with a floor of 100, and schedules StartAction on a timer. StartAction then looks
 * up the actor by id and builds the action for action_type. It moves the actor to pos, sets the
 * target actor and flag whose ids are not -1, hooks the action's Update into the role's update
 * handler, enables the action and stops the timer. OnTimer must run first, because StartAction
 * stops the timer through the timer and timerID that OnTimer stores.
 */
using UnityEngine;
using Welvavex.Logic.Role;
using Welvavex.Base.Time;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.Imple;
using Welvavex.Base.Util;
namespace Welvavex.Logic.PlayBack
{
    public class ActionRecord
    {
        //发起移动行为的角色ID
        public int this_actor_id;
        //类型码
        public int action_type;
        //开始时间
        public float start_time;
        //发生角色的位置
        public Vector3 pos;
        //目标Id
        public int target_actor_id;
        //目标聚集点Id
        public int target_flag_id;

        private int timerID = -1;
        private ITimer timer = null;

        private ActionBase action;

        private Actor actor = null;
        public ActionRecord()
        {
        }

        public void OnTimer()
        {
            // The cast truncates: 2.5 s becomes 2500 ms, and 0.05 s becomes 50 ms, which the check
            // below raises to 100.
            int time = (int)(start_time * 1000.0f);//转换为毫秒
            if (time < 100)
            {
                time = 100;//最小100ms
            }
            timer = TimerFactory.GetInstance();
            // Create fills timerID, and StartAction later uses it to stop this same timer.
            timer.Create(time, StartAction, out timerID, false, false, false);
            timer.Start(timerID);
        }
        public void StartAction()
        {

            actor = SaveBattle.GetInstance().GetActorDictionary().Get(this_actor_id);

            action = ActionFactory.GetInstance((ERoleAction)(action_type), actor, null,true);


            // Only the position update depends on the game object; the targets below are set
            // either way.
            if (actor.roleCommonObj.go != null)
            {
                actor.roleCommonObj.go.gameObject.transform.position = pos;
            }

            // An id of -1 means no target. Flag targets are looked up in the same actor dictionary
            // as role targets.
            if (target_actor_id != -1)
            {
                actor.roleCommonObj.targetActor = SaveBattle.GetInstance().GetActorDictionary().Get(target_actor_id);
            }
            if (target_flag_id != -1)
            {
                actor.roleCommonObj.targetFlag = SaveBattle.GetInstance().GetActorDictionary().Get(target_flag_id);
            }
            actor.roleCommonObj.roleMonoHandler.AttachUpdate(action.Update);
            action.OnEnable(true);
            timer.Stop(timerID);
        }
    }
}
