/*
 * Records one legion's placement and identity: offset vectors for the legion within its group, for
 * its hero and for a member, plus legion, hero and member ids that start at -1. It also holds
 * two-slot arrays of team ids and TeamData. The properties are plain pass-throughs, so assigning
 * TeamIds or TeamData swaps the array reference rather than copying the elements.
 */
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.Formation.Mgr
{
	public class LegionData
	{
		public static LegionData GetLegionDataByRoleData(RoleData rd)
		{
			return null;
		}

		public Vector3 legionInGroup = Vector3.zero;
		public Vector3 heroInLegion = Vector3.zero;
		public Vector3 memberInLegion = Vector3.zero;
		private int legionId = -1;
		private int heroId = -1;
		private int memberId = -1;
		/// <summary>
		/// Both arrays start with exactly two slots; team ids read 0 and TeamData entries are null
		/// until they are filled in.
		/// </summary>
		private int[] teamIds = new int[2];
		private TeamData[] teamDatas = new TeamData[2];
		public EFightState fightState;

		public int LegionId {
			get { return this.legionId; }
			set { this.legionId = value; }
		}

		public int HeroId {
			get { return this.heroId; }
			set { this.heroId = value; }
		}

		public int MemberId {
			get { return this.memberId; }
			set { this.memberId = value; }
		}

		public int[] TeamIds {
			get { return this.teamIds; }
			set { this.teamIds = value; }
		}

		public TeamData[] TeamData {
			get { return this.teamDatas; }
			set { this.teamDatas = value; }
		}

		~LegionData()
		{
		}
	}
}
