/*
 * Describes one team in a formation: layout values, identifiers, display fields and a list of
 * member slots. A static table of square-ring grid offsets is handed out to new members in order
 * by GetMembers. The TeamRoleType and LegionId setters both rebuild TeamSign, so whichever runs
 * last decides the sign's second part. PrepareFormation_Square fills the shared offset table once,
 * on its first call, and every later call reuses it.
 */
using System.Collections.Generic;
using Welvavex.Logic.Role.CoDef;
using UnityEngine;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Formation.Mgr
{
	public class TeamData
	{
		public int formId;
		public int grpId;
		public float radius;
		public Vector3 RelaInGroup = Vector3.zero;
		public Vector3 flagBirthPos = Vector3.zero;
		public List<MemberData> formPos = new List<MemberData>();
		public int member_num = -1;
		public string strFlagRoleType;
		public string strRoleType;
		private ESoldierCarceer mSoldierCarceer;
		public int kind;
		public int teamRoleType;
		public int wave = -1;
		public ESuit teamRoleColor;
		public int team_shape = 1;
		public int card_id;
		public int quality = -1;
		public int grade = 1;
		public int level;
		public int team_id;
		private int legionId = -1;
		private int star = 1;
		private int mShowType;
		private string teamSign = string.Empty;
		private EFightState fightState;
		private int mSkillOrder;

		public TeamData()
		{
		}

		public ESoldierCarceer soldierCarceer {
			get { return this.mSoldierCarceer; }
			set { this.mSoldierCarceer = value; }
		}

		public int TeamRoleType {
			get { return this.teamRoleType; }
			set {
				teamRoleType = value;
				// The sign becomes legionId_teamRoleType; legion 3 with role type 2 gives "3_2",
				// until LegionId is set again.
				teamSign = legionId + "_" + teamRoleType;
			}
		}

		/// <summary>
		/// This auto-property is separate from the team_id field. Only the constructor sets both,
		/// and changing one later leaves the other as it was.
		/// </summary>
		public int Team_id { get; set; }

		public int LegionId {
			get { return this.legionId; }
			set {
				legionId = value;
				// Here the second part is team_id, not the role type, so legion 3 with team_id 7
				// gives "3_7".
				teamSign = legionId + "_" + team_id;
			}
		}

		public int Star {
			get { return this.star; }
			set { this.star = value; }
		}

		public string TeamSign {
			get { return this.teamSign; }
			set { this.teamSign = value; }
		}

		public int showType {
			get { return this.mShowType; }
			set { this.mShowType = value; }
		}

		public EFightState mFightState {
			get { return this.fightState; }
			set { this.fightState = value; }
		}

		public int skillOrder {
			get { return this.mSkillOrder; }
			set { this.mSkillOrder = value; }
		}

		public TeamData(int form_id, int grpId, float radius, Vector3 RelaInGroup, Vector3 flagBirthPos, int member_num, int kind, int teamRoleType, ESuit teamRoleColor, int card_id, int team_id, int team_shape, int quality, int grade, int legionId)
		{
			formId = form_id;
			this.grpId = grpId;
			this.radius = radius;
			this.RelaInGroup = RelaInGroup;
			this.flagBirthPos = flagBirthPos;
			this.member_num = member_num;
			this.kind = kind;
			this.TeamRoleType = teamRoleType;
			this.teamRoleColor = teamRoleColor;
			this.card_id = card_id;
			this.Team_id = team_id;
			this.team_id = team_id;
			this.team_shape = team_shape;
			this.quality = quality;
			this.grade = grade;
			// This is set last so the sign is built from the final team_id. For legionId 3 and
			// team_id 7, TeamSign ends as "3_7", replacing the "-1_roleType" sign that the
			// TeamRoleType setter wrote earlier.
			this.LegionId = legionId;
		}

		/// <summary>
		/// Appends memCount new members to tList without clearing it first, and the i-th member
		/// takes the i-th offset of the square table. The table holds 121 offsets, the centre plus
		/// 8i for each ring 1 to 5. A memCount above 121 therefore makes posVList[i] throw, while
		/// zero or a negative count adds nothing.
		/// </summary>
		public static void GetMembers(int memCount, int teamShape, List<MemberData> tList)
		{
			List<Vector3> posVList = null;
			PrepareFormation_Square(out posVList);
			int cnt = memCount;
			MemberData pMember = null;
			for (int i = 0; i < cnt; i++) {
				pMember = new MemberData();
				pMember.memPos = posVList[i];
				tList.Add(pMember);
			}
		}

		private static List<Vector3> posTable = new List<Vector3>();
		/// <summary>
		/// Each ring i adds 8i points on the square of half-width i around the origin, in the order
		/// left, top, right and bottom, with y always 0. Ring 1 yields (-1,0,0), (-1,0,1), (0,0,1),
		/// (1,0,1), (1,0,0), (1,0,-1), (0,0,-1) and (-1,0,-1) at indices 1 to 8.
		/// </summary>
		public static void PrepareFormation_Square(out List<Vector3> list)
		{
			// The table is built only while it is empty. The same list object is returned every
			// time, so edits by one caller change it for all later callers.
			if (posTable.Count == 0) {
				posTable.Add(new Vector3(0, 0, 0));
				for (int i = 1; i <= 5; i++) {
					int j = i * 2;
					int k = (i - 1);
					for (int ii = 0; ii < j; ii++)		// left
					{
						posTable.Add(new Vector3(-1 * i, 0, (ii - k)));
					}
					for (int ii = 0; ii < j; ii++)		// top
					{
						posTable.Add(new Vector3((ii - k), 0, i));
					}
					for (int ii = 0; ii < j; ii++)		// right
					{
						posTable.Add(new Vector3(i, 0, -1 * (ii - k)));
					}
					for (int ii = 0; ii < j; ii++)		// down
					{
						posTable.Add(new Vector3(-1 * (ii - k), 0, -1 * (i)));
					}
				}
			}
			list = posTable;
		}
	}
}
