/*
 * Behaves exactly as the 2D archer, adding nothing of its own.
 */
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Base.Res;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Anim
{
	public class Anim2D_Sniper : Anim2D_Archer
	{
	    public Anim2D_Sniper()
		{
		}
	}
}
