/*
 * Sets the layer of the assistant pop-up frame's root object, fetched by its GUIFrameID, and
 * finishes at once. A null root is skipped, so the step still ends without changing anything.
 */
using Welvavex.Base.UI;
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    // 改变某个gameobject的layer
    public class Step_ChangeUIGameObjectLayer : Step
    {
        public int layer;
        public GUIFrameID _frame = GUIFrameID.eNone;// GUIFrame
        GameObject go;

        public override void Enter()
        {
            base.Enter();
            go = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.AssistantPopUpFrame).GetRoot();

            if (null != go)
            {
                go.layer = layer;
            }

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
