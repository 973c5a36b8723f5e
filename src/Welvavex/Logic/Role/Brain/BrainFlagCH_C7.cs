/*
 * A team flag brain that adds nothing of its own and keeps every BrainFlagBase command and
 * targeting rule.
 */
using UnityEngine;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.BattleTeam;
using Welvavex.Base.Util;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.Role.Brain
{
	public class BrainFlagCH_C7 : BrainFlagBase
	{
		public BrainFlagCH_C7()
		{
		}
	}
}
