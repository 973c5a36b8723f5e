/*
 * Replaces a named UICamera's event receiver mask with a single layer and finishes at once. Unlike
 * the culling mask step, earlier bits are dropped: layer 5 gives mask 32 only.
 */
using Welvavex.Base.UI;
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    // 改变ui摄像头接收mask
    public class Step_ChangeUICameraEventReceiverMask : Step
    {
        public int layer;
        public string _name = string.Empty;// GameObject UICamera
        UICamera _camera;

        public override void Enter()
        {
            base.Enter();
            _camera = GameObject.Find(_name).GetComponent<UICamera>();
            _camera.eventReceiverMask = (1 << layer);

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
