/*
 * Keeps one health-bar object per legion and role type on each of two sides and scales it to
 * current health. SetTeamBloodGo registers or replaces a bar and records a max scale of 1 the
 * first time a key is seen. ScaleBlood looks both up and calls ScaleTran. A single shared instance
 * comes from GetInstance. Clear destroys and forgets the bar objects but keeps the max-scale
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.CoDef;
using Welvavex.Base.Util ;
public class TeamBlood
{
	//A
	private Dictionary<string,GameObject> ATeamBloodDic = new Dictionary<string, GameObject>();
	//B
	private Dictionary<string,GameObject> BTeamBloodDic = new Dictionary<string, GameObject>();
	//A
	private Dictionary<string,float> ATeamBloodMaxInfo = new Dictionary<string, float>();
	//B
	private Dictionary<string,float> BTeamBloodMaxInfo = new Dictionary<string, float>();
	
	//记录上一帧军团展示血槽的缩放基点（1pix）
	float scaleMax = -1;
	
	private string backGround = "Background";
	private string foreGround = "Foreground";
	
	private TeamBlood()
	{}
	
	static TeamBlood instance = null;
	
	public void ScaleBlood(EPlayerSide aSide,int legionId,int roleType,float curHp ,float totalHp)
	{
		// Legion 12 with role type 3 gives key "123"; SetTeamBloodGo builds keys the same way, so
		// both must receive identical ids.
		string teamId = legionId.ToString() + roleType.ToString();
		if(aSide == EPlayerSide.ePlayerA)
		{
			if(ATeamBloodDic.ContainsKey(teamId))
			{
				GameObject teamBlood = ATeamBloodDic[teamId];
				
				if(null == teamBlood)//!!! Null 连带错误！！
				{
					return;
				}
				Logger.Assert(null != teamBlood , "TeamBloodA ::)):  can not found teamid" + teamId);
				if(null != teamBlood)
				{
					Transform teamBloodTran = teamBlood.transform;
				
					ScaleTran( teamBloodTran, curHp , totalHp ,ATeamBloodMaxInfo[teamId] );
				}
			}
		}
		else if(aSide == EPlayerSide.ePlayerB)
		{
			if(BTeamBloodDic.ContainsKey(teamId))
			{
				GameObject teamBlood = BTeamBloodDic[teamId];
				
				if(null == teamBlood)//!!! Null 连带错误！！
				{
					return;
				}
				Logger.Assert(null != teamBlood , "TeamBloodB ::)):  can not found teamid" + teamId);
				if(null != teamBlood)
				{
					Transform teamBloodTran = teamBlood.transform;
				
					ScaleTran( teamBloodTran, curHp , totalHp ,BTeamBloodMaxInfo[teamId] );
				}
			}
		}
	}
	
	/// <summary>
	/// Clamps current health to total, then sets x scale to the ratio times scaleMax; 30 of 120
	/// with scaleMax 1 gives 0.25. A NaN ratio (0 of 0) or a width at or below 0.01 deactivates the
	/// whole bar instead.
	/// </summary>
	void ScaleTran( Transform _tran ,
					float d , float total , 
					float scaleMax)
	{
		if(d > total)
		{
			d = total;	
		}
		
		float scaleAmount = d/total ;
		
		//取整，因为有时会带入1.0E-06的科学计数法所用的值。
		if(float.IsNaN(scaleAmount)|| scaleAmount * scaleMax <= 0.01)
		{
			//整体隐藏
			_tran.gameObject.SetActiveRecursively(false);
		}
		else
		{
			//开启
			if(!_tran.gameObject.active)
				_tran.gameObject.SetActiveRecursively(true);
			
			_tran.localScale = new Vector3(scaleAmount * scaleMax, 1f, 1f);
		}
	}

    public void SetTeamBloodGo(EPlayerSide aSide, int legionId, int roleType, GameObject go)
    {
		string teamId = legionId.ToString() + roleType.ToString();
		if(aSide == EPlayerSide.ePlayerA)
		{
			if(!ATeamBloodMaxInfo.ContainsKey(teamId))
			{
				scaleMax = 1f;
				ATeamBloodMaxInfo.Add(teamId,scaleMax);
			}
			// Registering again for an existing key replaces the bar and keeps the max scale first
			// recorded.
			if(!ATeamBloodDic.ContainsKey(teamId))
			{
				ATeamBloodDic.Add(teamId,go);
			}
			else
			{
				ATeamBloodDic[teamId] = go;
			}
		}
		else if(aSide == EPlayerSide.ePlayerB)
		{
			if(!BTeamBloodMaxInfo.ContainsKey(teamId))
			{
				scaleMax = 1f;
				BTeamBloodMaxInfo.Add(teamId,scaleMax);
			}
			if(!BTeamBloodDic.ContainsKey(teamId))
			{
				BTeamBloodDic.Add(teamId,go);
			}
			else
			{
				BTeamBloodDic[teamId] = go;
			}
		}
    }
    
    /// <summary>
    /// The max-scale dictionaries are left as they are, so previously registered keys keep their
    /// entries.
    /// </summary>
    public void Clear()
    {
		foreach(KeyValuePair<string,GameObject> da in ATeamBloodDic)
		{
			GameObject.Destroy(da.Value);
		}
		foreach(KeyValuePair<string,GameObject> da in BTeamBloodDic)
		{
			GameObject.Destroy(da.Value);
		}
				
		ATeamBloodDic.Clear();
		BTeamBloodDic.Clear();
	}
	
	/// <summary>
	/// Created on the first call through the private constructor and reused afterwards.
	/// </summary>
	public static TeamBlood GetInstance()
	{
		if(instance == null)
		{
			instance = new TeamBlood();
		}
		return instance;
	}
}
