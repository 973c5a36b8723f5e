/*
 * Makes the 2D archer's arrow fly in a straight line, offset one unit up at both ends, by changing
 * the effect after the archer's Enter has created it.
 */
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Base.Res;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Anim
{
	public class Anim2D_Master : Anim2D_Archer
	{
	    public Anim2D_Master()
	    {
	  
	    }

		override protected void Enter()
		{
		    base.Enter ();
			
            effect.SetMoveType(ECalculateType.eStraightLine);
		
			effect.srcOffset = Vector3.up;
			effect.desOffset = Vector3.up;
		}
	}
}
