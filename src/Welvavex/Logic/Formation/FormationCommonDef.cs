/*
 * Holds shared static formation settings: a team spacing value and two lists for default hero and
 * soldier positions.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.Formation.Mgr;

namespace Welvavex.Logic.Formation {
	public class FormationCommonDef {
		public static float TeamSpace = 1.0f;
		public static List<Vector3> defaultLegion_HeroPos = new List<Vector3>();
		public static List<Vector3> defaultLegion_SoldierPos = new List<Vector3>();
	}
}
