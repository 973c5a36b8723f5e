/*
 * Turns the BoxColliders of six fixed home-scene objects on or off and finishes at once. Entry i
 * of flag drives the object named by buildings[i]; objects that GameObject.Find cannot find, or
 * that lack a BoxCollider, are skipped.
 */
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    //新手引导 场景人物碰撞
    public class Step_Enable3DBuildingCollider : Step
    {
        // <Common> 0 discard 1 accept
        public int[] flag = new int[6] { 1, 1, 1, 1, 1, 1 };
        /// <summary>
        /// The order must match flag: index 0 is HOME_COIN and index 5 is HOME_SUMMON.
        /// </summary>
        private string[] buildings = new string[6] { StepCommon.HOME_COIN, 
                                                     StepCommon.HOME_DIAMOND, 
                                                     StepCommon.HOME_FAITHTOWER, 
                                                     StepCommon.HOME_NEWMAP, 
                                                     StepCommon.HOME_SHOP, 
                                                     StepCommon.HOME_SUMMON 
                                                   };
        GameObject go;
        BoxCollider box;
        public override void Enter()
        {
            base.Enter();

            for (int i = 0; i < 6; ++i)
            {
                go = GameObject.Find(buildings[i]);
                if (null != go)
                {
                    box = go.GetComponent<BoxCollider>();
                    if (null != box)
                    {
                        // Only 1 enables, and any other value disables. With flag {1, 0, 1, 1, 1,
                        // 1}, only the HOME_DIAMOND collider is switched off.
                        if (flag[i] == 1)
                        {
                            box.enabled = true;
                        }
                        else
                        {
                            box.enabled = false;
                        }
                    }
                }
            }
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
