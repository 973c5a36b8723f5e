/*
 * Drives 2D role animation through a SixWayAnim found under the role's game object: Enter runs the
 * base setup, then looks it up and asserts it exists, and IsPlaying answers true for every
 * message.
 */
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Base.Res;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Anim
{
	public class Anim2D : AnimBase
	{
	    public Anim2D()
	    {
	  
	    }

		override protected void Enter()
		{
		    base.Enter ();

			animator = roleCommonObj.go.GetComponentInChildren<SixWayAnim>();
            Logger.Assert(null != animator, "error! need SixWayAnim!");
		}

        public override bool IsPlaying(EPlayAnimType msg)
        {
            return true;
        }
	}
}
