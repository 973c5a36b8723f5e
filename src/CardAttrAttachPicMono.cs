/// 用于 卡牌 属性显示切换时，对应的图片显示切换。
/// 当卡牌等级，星级变化时显示不同的图片

using System;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.Role;

public class CardAttrAttachPicMono : MonoBehaviour
{
    public UISprite spr;
    
    public bool ignoreLevel = true;
    public bool ignoreStar = true;
		
	public int[] levels;
	public int[] stars;
    /// <summary>
    /// Parallel to sprNames: entry i gives the quality for sprNames[i]. levels, stars and solCounts
    /// must match its length unless their ignore flag is set.
    /// </summary>
    public int[] qualitys = new int[] { 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4, 4, 5, 5, 5, 5, 5, 5 };
	
    public bool ignoreQua;
    public bool ignoreGrade;
    public bool ignoreSolCount = true;
	/// <summary>
	/// Grade for each sprNames entry. With qualitys, it cycles 0 to 5 inside each block of six
	/// qualities.
	/// </summary>
	public int[] grades = new int[] { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 5, 0, 1, 2, 3, 4, 5 };
	public int[] solCounts;
	
	public string [] sprNames = {"gui_Rank_background_white", "gui_Rank_background_white", "gui_Rank_background_white", "gui_Rank_background_white", "gui_Rank_background_white", "gui_Rank_background_white", "gui_Rank_background_green", "gui_Rank_background_green", "gui_Rank_background_green", "gui_Rank_background_green", "gui_Rank_background_green", "gui_Rank_background_green", "gui_Rank_background_blue", "gui_Rank_background_blue1", "gui_Rank_background_blue2", "gui_Rank_background_blue3", "gui_Rank_background_blue4", "gui_Rank_background_blue5", "gui_Rank_background_purple", "gui_Rank_background_purple1", "gui_Rank_background_purple2", "gui_Rank_background_purple3", "gui_Rank_background_purple4", "gui_Rank_background_purple5", "gui_Rank_background_purple5", "gui_Rank_background_purple5", "gui_Rank_background_purple5", "gui_Rank_background_purple5", "gui_Rank_background_purple5", "gui_Rank_background_purple5"};
	
	[UnityEngine.HideInInspector]
    public int level;
    [UnityEngine.HideInInspector]
    public int star;
	[UnityEngine.HideInInspector]
	public int quality;
	[UnityEngine.HideInInspector]
	public int solCount;
    [UnityEngine.HideInInspector]
    public int grade;

    private bool ready = false;

    /// <summary>
    /// Key for each sprNames index, built in Start. ReFresh looks up the current key's position
    /// here.
    /// </summary>
    private List<string> record;

    /// <summary>
    /// Stores the values and refreshes at once. Before Start, record is null, so nothing changes
    /// until Start calls ReFresh.
    /// </summary>
    public void SetInfo(int level, int star, int quality, int solCount, int grade)
    {
        this.level = level;
        this.star = star;
		this.quality = quality;
		this.solCount = solCount;
        this.grade = grade;
        ReFresh();
    }

    void Start()
    {
        ready = false;
        if(null == this.spr)
        {
            Welvavex.Base.Util.Logger.Assert(false, " target UISprite is Null! ");
            return;
        }

        this.record = new List<string>();

        int len = this.sprNames.Length;
        for(int i=0; i<len; ++i)
        {

            // With the defaults, only quality and grade count. Index 13 has quality 3 and grade 1,
            // giving the key "3000" + "1000000" = "30001000000".
            this.record.Add(GetId(this.ignoreLevel ? 0 : this.levels[i]
            , this.ignoreStar ? 0 : this.stars[i]
			, this.ignoreQua? 0 : this.qualitys[i]
            , this.ignoreGrade ? 0 : this.grades[i]
			, this.ignoreSolCount ? 0 : this.solCounts[i]));
        }
        ReFresh();
    }

    private void ReFresh()
    {
        // When no entry matches the current attributes, the sprite keeps its current name.
        if(null == this.record || 0 >= this.record.Count || false == this.record.Contains(GetId()))
        {
            return;
        }
        // IndexOf returns the first match, so when keys repeat, the lowest index wins.
        this.spr.spriteName = this.sprNames[this.record.IndexOf(GetId())];
    }

    public string GetId()
    {
        return GetId(this.level, this.star, this.quality, this.grade, this.solCount);
    }

    /// <summary>
    /// The parts are joined as decimal strings, not added; the multipliers only change the digits.
    /// Ignored attributes add nothing to the key.
    /// </summary>
    public string GetId(int alevel, int aStar, int aQua, int grade,int solCount)
    {
        return (ignoreLevel ? string.Empty : alevel.ToString())
			+ (ignoreStar ? string.Empty : (aStar * 100).ToString())
			+ (ignoreQua ? string.Empty : (aQua * 1000).ToString())
			+ (ignoreSolCount ? string.Empty : (solCount * 10000).ToString())
            + (ignoreGrade ? string.Empty : (grade * 1000000).ToString());
    }
}
