/*
 * Moves a scene object, found by name through GameObject.Find, onto the given layer and finishes
 * the step right away; the name must resolve, or the assignment throws.
 */
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    // 改变某个gameobject的layer
    public class Step_ChangeGameObjectLayer : Step
    {
        public int layer;
        public string _name = string.Empty;// GameObject
        GameObject go;

        public override void Enter()
        {
            base.Enter();
            go = GameObject.Find(_name);
            go.layer = layer;

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
