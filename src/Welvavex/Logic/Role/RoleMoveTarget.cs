/*
 * Holds where a role should move and resolves it to a world position clamped to RoleUtil.leftTop
 * and RoleUtil.rightBottom. The value Vector3.up in screenTargetPos marks that no screen position
 * is set. A screen position takes priority over targetGo and clears it.
 */
using UnityEngine;
using Welvavex.Logic;
using Welvavex.Logic.Formation;
using Welvavex.Base.Util;

namespace Welvavex.Logic.Role
{
    public class RoleMoveTarget
    {
        public GameObject targetGo;
        public Vector3 worldTargetPos;
        public Vector3 screenTargetPos;

        public RoleMoveTarget()
        {
            this.screenTargetPos = Vector3.up;
        }

        public Vector3 GetTargetWorldPos()
        {
            if (Vector3.up != this.screenTargetPos)
            {
                // worldTargetPos is overwritten on every call, so the screen point is projected to
                // the ground again each time.
                MathUtil.ScreenPos2GroundPos(this.screenTargetPos, out this.worldTargetPos);
                if (null != this.targetGo)
                {
                    this.targetGo = null; // 要变成screenTargetPos，需要先把targetGo置空
                }
            }
            else if (null != this.targetGo)
            {
                // With neither a screen point nor an object set, the last worldTargetPos is
                // returned, and it starts as zero.
                this.worldTargetPos = this.targetGo.transform.position;
            }
            return this.ClampPos(this.worldTargetPos);
        }

        /// <summary>
        /// worldTargetPos is kept, so after Clear the last resolved position is still returned.
        /// </summary>
        public void Clear()
        {
            this.screenTargetPos = Vector3.up;
            this.targetGo = null;
        }

        private Vector3 ClampPos(Vector3 targetPos)
        {
            return RoleUtil.ClampRolePos(targetPos, RoleUtil.leftTop, RoleUtil.rightBottom);
        }
    }
}
