namespace Welvavex.Logic.Role.Brain
{
	using Base.Util;
	using Logic.Role.CoDef;
	using Logic.BattleTeam;
	using Role;

	//目标标识
	public enum ETargetFlag
	{
		eTargetFlagNone,//空目标
		eTargetFlagTeam,//目标为队伍
		eTargetFlagRole,//目标为角色
		eTargetFlagHouse//目标为建筑
	};
}



namespace Welvavex.Logic.Role.Brain
{
    /// <summary>
    /// 躲闪
    /// </summary>
	public enum Egrid
	{
		/// <summary>
		/// -1 means no direction picked.
		/// </summary>
		eNone = -1,
		eMiddle,
		eUp,
		eDown,
		eRight,
		eLeft
	};
}
