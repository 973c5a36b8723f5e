/*
 * Wraps one skill_active_info_data record and exposes each of its columns as a property that reads
 * and writes that record directly. It also keeps four values outside the record (skill_point,
 * effect_num, atk, duration). skillEffectType turns the record's skill_type into a small effect
 * code, and IsSpcSkillEffectType tests an ESkillEffectType against such a code bit by bit. Because
 * the properties forward to skillData, they act on whichever record is assigned to it when they
 * are called.
 */
using Welvavex.Base.Db;
using UnityEngine;

namespace Welvavex.Base.Db
{
public class skill_active_info_data_Extend
{
	/// <summary>
	/// The record that every column property from id to skill_desc_short reads from and writes to;
	/// replacing it changes what all of them return.
	/// </summary>
	public skill_active_info.skill_active_info_data skillData;
	
	/// <summary>
	/// Four values held on this object rather than in skillData; the capitalised properties below
	/// wrap them.
	/// </summary>
	public int skill_point;
	public int effect_num;
	public float atk;
	public int duration;
	
	private int mSkillEffectType;
	
	/// <summary>
	/// Each property from here to skill_desc_short forwards its get and set to the member of
	/// skillData with the same name.
	/// </summary>
	public int id {
		set{skillData.id = value;} 
		get{return skillData.id;}
	}
	public int skill_name {
		set{skillData.skill_name = value;}
		get{return skillData.skill_name;}
	}
	public int skill_description {
		set{skillData.skill_description = value;}
		get{return skillData.skill_description;}
	}
	public int skill_priority {
		set{skillData.skill_priority = value;}
		get{return skillData.skill_priority;}
	}
	public int skill_type {
		set{skillData.skill_type = value;}
		get{return skillData.skill_type;}
	}
	public int skill_target {
		set{skillData.skill_target = value;}
		get{return skillData.skill_target;}
	}
	public int skill_atk_type {
		set{skillData.skill_atk_type = value;}
		get{return skillData.skill_atk_type;}
	}
	public int hero_ratio {
		set{skillData.hero_ratio = value;}
		get{return skillData.hero_ratio;}
	}
	public int army_ratio {
		set{skillData.army_ratio = value;}
		get{return skillData.army_ratio;}
	}
	public int harm_num {
		set{skillData.harm_num = value;}
		get{return skillData.harm_num;}
	}
	public int add_to {
		set{skillData.add_to = value;}
		get{return skillData.add_to;}
	}
	public int ph_atk_enhance {
		set{skillData.ph_atk_enhance = value;}
		get{return skillData.ph_atk_enhance;}
	}
	public int mg_atk_enhance {
		set{skillData.mg_atk_enhance = value;}
		get{return skillData.mg_atk_enhance;}
	}
	public int ph_def_enhance {
		set{skillData.ph_def_enhance = value;}
		get{return skillData.ph_def_enhance;}
	}
	public int mg_def_enhance {
		set{skillData.mg_def_enhance = value;}
		get{return skillData.mg_def_enhance;}
	}
	public int speed_enhance {
		set{skillData.speed_enhance = value;}
		get{return skillData.speed_enhance;}
	}
	public int skill_point1 {
		set{skillData.skill_point1 = value;}
		get{return skillData.skill_point1;}
	}
	public int skill_point2 {
		set{skillData.skill_point2 = value;}
		get{return skillData.skill_point2;}
	}
	public int skill_point3 {
		set{skillData.skill_point3 = value;}
		get{return skillData.skill_point3;}
	}
	public int skill_point4 {
		set{skillData.skill_point4 = value;}
		get{return skillData.skill_point4;}
	}
	public int skill_point5 {
		set{skillData.skill_point5 = value;}
		get{return skillData.skill_point5;}
	}
	public int effect_num1 {
		set{skillData.effect_num1 = value;}
		get{return skillData.effect_num1;}
	}
	public int effect_num2 {
		set{skillData.effect_num2 = value;}
		get{return skillData.effect_num2;}
	}
	public int effect_num3 {
		set{skillData.effect_num3 = value;}
		get{return skillData.effect_num3;}
	}
	public int effect_num4 {
		set{skillData.effect_num4 = value;}
		get{return skillData.effect_num4;}
	}
	public int effect_num5 {
		set{skillData.effect_num5 = value;}
		get{return skillData.effect_num5;}
	}
	public int aim_suit {
		set{skillData.aim_suit = value;}
		get{return skillData.aim_suit;}
	}
	public int atk_range {
		set{skillData.atk_range = value;}
		get{return skillData.atk_range;}
	}
	public string skill_icon {
		set{skillData.skill_icon = value;}
		get{return skillData.skill_icon;}
	}
	public string eff_res_prepare {
		set{skillData.eff_res_prepare = value;}
		get{return skillData.eff_res_prepare;}
	}
	public string eff_res_execute {
		set{skillData.eff_res_execute = value;}
		get{return skillData.eff_res_execute;}
	}
	public string eff_res_hit {
		set{skillData.eff_res_hit = value;}
		get{return skillData.eff_res_hit;}
	}
	public int se_play_time {
		set{skillData.se_play_time = value;}
		get{return skillData.se_play_time;}
	}
	public string se_res_name {
		set{skillData.se_res_name = value;}
		get{return skillData.se_res_name;}
	}
	public int show_type {
		set{skillData.show_type = value;}
		get{return skillData.show_type;}
	}
	public int skill_desc_short {
		set{skillData.skill_desc_short = value;}
		get{return skillData.skill_desc_short;}
	}
	
	
	/// <summary>
	/// These wrap the public fields above, so a field and its property always hold the same value;
	/// Efect_num wraps effect_num.
	/// </summary>
	public int Skill_point {
		set{skill_point = value;}
		get{return skill_point;}
	}
	public int Efect_num {
		set{effect_num = value;}
		get{return effect_num;}
	}
	public float Atk {
		set{atk = value;}
		get{return atk;}
	}
	public int Duration {
		set{duration = value;}
		get{return duration;}
	}
	
	/// <summary>
	/// Recomputed from skillData.skill_type on every read. skill_type 3 gives 4; 2 or 6 give 3; 4
	/// or 5 give 2; 0, 1, 7, 8, 9 and any other value, negative ones included, give 1.
	/// </summary>
	public int skillEffectType {
		get{
			
			switch (skillData.skill_type) 
			{
			case 0:
				return 1;
			case 1:
				return 1;
			case 2:
				return 3;
			case 3:
				return 4;
			case 4:
				return 2;
			case 5:
				return 2;
			case 6:
				return 3;
			case 7:
				return 1;
			case 8:
				return 1;
			case 9:
				return 1;
			default:
				return 1;
			}
		}
	}
	
	/// <summary>
	/// True when every bit of eType is also set in skillEffectType. For an eType whose int value is
	/// 1, an effect code of 3 gives 3 &amp; 1 = 1, so the result is true; a code of 4 gives 4 &amp;
	/// 1 = 0, so it is false. An eType of 0 always matches.
	/// </summary>
	public bool IsSpcSkillEffectType (ESkillEffectType eType)
	{
		if(((int)eType & skillEffectType) == (int)eType)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Runs the same bit test against an effect code passed in, so no instance or skillData is
	/// needed.
	/// </summary>
	public static bool IsSpcSkillEffectType (ESkillEffectType eType, int aEffectType)
	{
		if(((int)eType & aEffectType) == (int)eType)
		{
			return true;
		}
		return false;
	}
	
}
}
