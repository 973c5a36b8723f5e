/*
 * Holds battle entries: NecessaryData carries an id, an alive flag, texture and object path names,
 * button and flag GameObjects, total and current force, a team type, skill data and role data, all
 * as plain get/set pairs. BattleLegionData extends it with a fight state and a dictionary of
 * further NecessaryData entries, so one legion entry can hold the entries below it.
 */
using System.Collections.Generic;
using Welvavex.Base.Db;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.CoDef;
using UnityEngine;

namespace Welvavex.Logic.UData
{
	public class NecessaryData {
		/// <summary>
		/// Only the id is set here; IsAlive starts false, and every other field keeps its default
		/// until it is assigned.
		/// </summary>
		public NecessaryData(int aId)
		{
			id = aId;
		}

		private int id;
		public int mId {
			get { return this.id; }
			set { this.id = value; }
		}

		private bool misAlive;
		public bool IsAlive {
			get { return this.misAlive; }
			set { this.misAlive = value; }
		}

		private string mtexTureName;
		public string TexTureName {
			get { return this.mtexTureName; }
			set { this.mtexTureName = value; }
		}

		private string mgoPathName;
		public string GoPathName {
			get { return this.mgoPathName; }
			set { this.mgoPathName = value; }
		}

		private GameObject mbtnGo;
		public GameObject BtnGO {
			get { return this.mbtnGo; }
			set { this.mbtnGo = value; }
		}

		private GameObject flagGo;
		public GameObject FlagGo {
			get { return this.flagGo; }
			set { this.flagGo = value; }
		}

		private float mtotalForce;
		public float TotalForce   //总的兵力
		{
			get { return this.mtotalForce; }
			set { this.mtotalForce = value; }
		}

		private float mcurForce;
		public float CurForce   //当前的兵力
		{
			get { return this.mcurForce; }
			set { this.mcurForce = value; }
		}

		private ETeamType mTeamType;
		public ETeamType teamType   //队伍类型
		{
			get { return this.mTeamType; }
			set { this.mTeamType = value; }
		}

		private skill_active_info_data_Extend mSkillData;
		public skill_active_info_data_Extend skillData {
			get { return this.mSkillData; }
			set { this.mSkillData = value; }
		}

		private RoleData mRoleData;
		public RoleData roleData{
			get { return this.mRoleData; }
			set  { this.mRoleData = value; }
		}
	}

	public class BattleLegionData : NecessaryData
	{
		/// <summary>
		/// Passes the id to NecessaryData and sets nothing else.
		/// </summary>
		public BattleLegionData(int aId):base(aId)
		{
		}

		/// <summary>
		/// Each instance starts with an empty dictionary; the setter replaces the whole dictionary
		/// rather than merging entries.
		/// </summary>
		private Dictionary<int, NecessaryData> teamsDic = new Dictionary<int, NecessaryData>();
		public Dictionary<int, NecessaryData> mTeamsDic {
			get { return this.teamsDic; }
			set { this.teamsDic = value; }
		}

		private EFightState fightState;
		public EFightState mFightState {
			get { return this.fightState; }
			set { this.fightState = value; }
		}
	}
}
