namespace Welvavex.Base.Db
{
	/// <summary>
	/// Bit flags of what a skill does, as skill_active_info_data_Extend.skillEffectType gives them
	/// from skill_type: damage 1, heal 2, both (the buff types) 3, enemy debuff 4.
	/// IsSpcSkillEffectType tests them with a bitwise and.
	/// </summary>
	public enum ESkillEffectType
	{
		eDamage = 1,
		eHeal = 2,
		eMix = eDamage | eHeal,
		eDeBuff = 4,
	}
}
