/*
 * Spawns a team's soldiers one at a time on a repeating timer, placing each at the next slot of a
 * square-spiral offset table around the birth position. The constructor registers the team as
 * foreign aid on its group, builds the table and starts the timer. Each Ing tick spawns one
 * soldier until roleNum or the 121-slot table is exhausted. End then settles the team's center
 * flag, the optional end callback runs, and the group's foreign aid is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Time;
using Welvavex.Logic.BattleTeam.Mgr;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.BattleTeam.Imple
{
	public class PrepareSoldier
	{
		Vector3 click_pos = Vector3.zero;
		Vector3 birth_pos = Vector3.zero;
		Group group;
		int roleNum;
		/// <summary>
		/// Slot offsets, filled once by IntPosTable: index 0 is the center, then rings 1 to 5 with
		/// 8*i slots each, 121 slots in all.
		/// </summary>
		List<Vector3> posTable = new List<Vector3>();
		/// <summary>
		/// Index of the next slot to fill; it equals the number of soldiers spawned so far.
		/// </summary>
		int prepareSoliderCounter;
		ITimer timer;
		int timerID = -1;
		PrepareSoldierEndCB prepareSoldierEndCB;
		Team teamToGenerate;

		/// <summary>
		/// Construction starts spawning at once, and the team stays registered as the group's
		/// foreign aid until Ing reaches its end branch.
		/// </summary>
		public PrepareSoldier(Vector3 cpos, Vector3 bpos, Group g, int num, Team t, PrepareSoldierEndCB cb = null)
		{
			this.click_pos = cpos;
			this.birth_pos = bpos;
			this.group = g;
			this.roleNum = num;
			this.teamToGenerate = t;
            g.AddForeignAid(this.teamToGenerate);
			this.prepareSoldierEndCB = cb;
			this.prepareSoliderCounter = 0;
			IntPosTable();
			Begin();
		}

		public void IntPosTable()
		{
			// Guarded so the table is built only while it is empty; End clears it again.
			if (posTable.Count == 0)
			{
				posTable.Add(new Vector3(0, 0, 0));
				for (int i = 1; i <= 5; i++)
				{
					// Ring i walks the perimeter of a (2i+1)-wide square: left column, top row,
					// right column, bottom row. For i = 1 that gives
					// (-1,0),(-1,1),(0,1),(1,1),(1,0),(1,-1),(0,-1),(-1,-1) as (x,z).
					int sideLength = i * 2;
					int shift = i - 1;
					for (int j = 0; j < sideLength; j++)
					{
						posTable.Add(new Vector3(-1 * i, 0, j - shift));
					}
					for (int k = 0; k < sideLength; k++)
					{
						posTable.Add(new Vector3(k - shift, 0, i));
					}
					for (int l = 0; l < sideLength; l++)
					{
						posTable.Add(new Vector3(i, 0, -1 * (l - shift)));
					}
					for (int m = 0; m < sideLength; m++)
					{
						posTable.Add(new Vector3(-1 * (m - shift), 0, -1 * i));
					}
				}
			}
		}

		public void Begin()
		{
			// The timer is created on the first Begin only, with Ing as its callback and an
			// interval of 100; later calls restart the same timerID.
			if (timer == null)
			{
				timer = TimerFactory.GetInstance();
				timer.Create(100, Ing, out timerID, true, false);
			}
			timer.Start(timerID);
		}

		public void Ing()
		{
			int cnt = prepareSoliderCounter;
			Vector3 oft = Vector3.zero;
			Soldier firstS = null;
			// One soldier per tick: slot cnt supplies the offset, and cnt + 1 is passed as the
			// member number.
			if (cnt < posTable.Count && cnt < roleNum)
			{
				oft = teamToGenerate.GetOffset(posTable[cnt]);
				firstS = teamToGenerate.AddMember(teamToGenerate, teamToGenerate.GetTeamRoleType(),
										            oft, birth_pos, true, cnt + 1);				
				firstS.SetOurTeam(teamToGenerate);
				firstS.EnableCollisionDetection(false);
				firstS.SpeedUp(3, true);
				firstS.Enter();
				BattleResult.totalA++;
                // The counter advances after each spawn for every kind.
                if (teamToGenerate.GetKind() == (int)ERoleKind.eBuilding)
                {
                    teamToGenerate.SetRadius();
                    prepareSoliderCounter++;
                }
                else
                {
                    teamToGenerate.SetRadius();
                    prepareSoliderCounter++;
                }
			}

			// If roleNum is larger than the table size, spawning ends once the table is used up.
			if (prepareSoliderCounter >= roleNum || prepareSoliderCounter >= posTable.Count)
			{
				if (timer != null && timer.IsRunning(timerID))
				{
					timer.Stop(timerID);
				}
				// End also resets the counter and clears posTable, so after this a stray tick
				// spawns nothing.
				End();
				teamToGenerate.EnableCollisionDetection(false);
				if (prepareSoldierEndCB != null)
				{
					prepareSoldierEndCB ();
				}
                group.ClearForeignAid();
			}
		}

		public void End()
		{
			if (timer != null && timer.IsRunning(timerID))
			{
				timer.Stop(timerID);
			}
			prepareSoliderCounter = 0;
			if (teamToGenerate != null)
			{
				teamToGenerate.SetRadius();
			}
			// The flag is told to fix its own position only when it is not already running, and
			// OnActorCallBack is hooked to receive the reply.
			if (teamToGenerate.GetCenterFlag().GetCurStage() != EFlagState.eRunning)
			{
				teamToGenerate.GetCenterFlag().callBackToTeamCb = OnActorCallBack;
				teamToGenerate.GetCenterFlag().ExeCmd("FixedPosSelf", null, true);
			}
			posTable.Clear();
		}

		/// <summary>
		/// Each branch clears the actor's callBackToTeamCb, so the hook fires once; "Ready" is
		/// forwarded to the team only while its center flag is running.
		/// </summary>
		public void OnActorCallBack(string cmd, Actor actor, int id)
		{
			switch (cmd)
			{
				case "Ready":
					if (teamToGenerate.GetCenterFlag().GetCurStage() == EFlagState.eRunning)
					{
						teamToGenerate.OnActorCallBack(cmd, actor, id);
					}
					actor.callBackToTeamCb = null;
				break;

				case "FixedPosSelf":
					actor.callBackToTeamCb = null;
				break;

				default:
					actor.callBackToTeamCb = null;
				break;
			}
		}
	}
}
