/*
 * Stores one formation member's position, its birth position and whether it is alive.
 */
using UnityEngine;

namespace Welvavex.Logic.Formation.Mgr {
	public class MemberData {
		public UnityEngine.Vector3 memPos;
		public UnityEngine.Vector3 memBirthPos = Vector3.zero;
		public bool isAlive = true;
	}
}
