/*
 * Abstract team base that adds legion, hero and member ids, a two-slot per-lane team id array and
 * two position vectors to TeamBase. The id constructor sets hero, member and both lane slots to
 * -1, while the side-only constructor leaves the lane slots at 0. GetLegionTeamBase and
 * GetMemberFlag resolve MemberId and HeroId through the battle team manager's team lookup.
 */
using UnityEngine;

using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.BattleTeam
{
    public abstract class LegionBase : TeamBase
    {
        EPlayerSide playerSide;

        int legionId = -1;
        int heroId = -1;
        int memberId = -1;

        /// <summary>
        /// Indexed with (int)Lane.LEFT and (int)Lane.RIGHT, so those values must be 0 or 1, or the
        /// id constructor throws IndexOutOfRangeException.
        /// </summary>
        int[] teamIds = new int[2];

        Vector3 legionInLegionPos = Vector3.zero;
        Vector3 memberInLegionPos = Vector3.zero;

        public LegionBase(EPlayerSide side)
            : base(side)
        {
            playerSide = side;
        }

        public LegionBase(int _legionId, EPlayerSide side)
            : base(side)
        {
            LegionId = _legionId;
            HeroId = -1;
            MemberId = -1;

            TeamIds[(int)Lane.LEFT] = -1;
            TeamIds[(int)Lane.RIGHT] = -1;
        }

        public int LegionId
        {
            get { return legionId; }
            set { legionId = value; }
        }

        public int HeroId
        {
            get { return heroId; }
            set { heroId = value; }
        }

        public int MemberId
        {
            get { return memberId; }
            set { memberId = value; }
        }

        /// <summary>
        /// The getter hands out the live array, so callers that write entries change this legion's
        /// lane ids directly.
        /// </summary>
        public int[] TeamIds
        {
            get { return teamIds; }
            set { teamIds = value; }
        }

        public Vector3 LegionInLegionPos
        {
            get { return legionInLegionPos; }
            set { legionInLegionPos = value; }
        }

        public Vector3 MemberInLegionPos
        {
            get { return memberInLegionPos; }
            set { memberInLegionPos = value; }
        }

        public TeamBase GetLegionTeamBase()
        {
            return IBattleTeamFactory.GetInstance().GetTeamById(EPlayerSide.ePlayerA, MemberId);
        }

        public TeamBase GetMemberFlag()
        {
            return IBattleTeamFactory.GetInstance().GetTeamById(EPlayerSide.ePlayerA, HeroId);
        }

        ~LegionBase()
        {
        }
    }
}
