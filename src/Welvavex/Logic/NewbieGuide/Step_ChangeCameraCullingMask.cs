/*
 * Adds one layer to a named camera's culling mask and finishes at once. The mask is OR-ed with 1
 * << layer, so layer 8 sets bit 256 and the other bits stay set.
 */
using Welvavex.Base.UI;
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    // 控制某个camera的culling mask
    public class Step_ChangeCameraCullingMask : Step
    {
        public int layer;
        public string _name = string.Empty;// GameObject Camera
        Camera _camera;

        public override void Enter()
        {
            base.Enter();

            _camera = GameObject.Find(_name).GetComponent<Camera>();
            _camera.cullingMask = _camera.cullingMask | (1 << layer);

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
