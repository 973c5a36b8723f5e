/*
 * Sizes storyboard dialogue labels and backgrounds from marker transforms. UpdateLable sets a
 * label's line width to endTran's x offset measured in beginTran's space. UpdateBackGround does
 * the same from backBegin and backEnd to set each background's x scale. Update reruns both
 * whenever beginTran or endTran has moved since UpdateLable last cached their positions. ShowBoard
 * toggles the left or right board objects.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.UI.Frame ;
public class StoryBoardInfo : MonoBehaviour
{
	public const int leftSide = 0x1001 ;
	public const int rightSide = 0x1002 ;
	
	public Transform beginTran;
	public Transform endTran;
	
	public Transform backBegin;
	public Transform backEnd;
	
	public UILabel leftLabel;
	public UILabel rightLabel;
	
	public GameObject[] leftBoard;
	public GameObject[] rightBoard;
	
	public List<Transform> backGroundTran;//需要按照宽度进行缩放的子物体
	
	private Vector3 beginLabelCachePos = Vector3.zero;
	private Vector3 endLabelCachePos = Vector3.zero;
	private bool enabledUpdate = true;
	
	//初始化数组，建立链接队列
	public void Init()
	{
	
		if( null == leftLabel || null == rightLabel )
		{
			Welvavex.Base.Util.Logger.Assert(false , "Set leftLabel and rightLabel first  For StoryBoard!");
		}
		
		enabledUpdate = true ;
	}
	
	public void ShowBoard(int side, bool show)
	{
		switch(side)
		{
			case leftSide:
			{
				foreach(GameObject go in leftBoard)
				{
					if(null == go )
						continue;
					go.SetActiveRecursively(show);	
				}
			}
			break;
			
			case rightSide:
			{
				foreach(GameObject go in rightBoard)
				{
					if(null == go )
						continue;
					go.SetActiveRecursively(show);	
				}
			}
			break;
			
		}
		
	}
	
	public void UpdateLable(int side)
	{
		UILabel ulable = leftLabel;
		if(side == rightSide)
		{
			ulable = rightLabel;
		}
		beginLabelCachePos = beginTran.position ;
		endLabelCachePos = endTran.position;
		
		if(null != ulable)
		{
			Transform endTranParent= endTran.parent;
			endTran.parent = beginTran ;
			// Reparenting keeps endTran's world position, so its localPosition now holds the
			// offset from beginTran; 300 units right of an unscaled beginTran gives width 300. The
			// old parent is restored afterwards.
			int lineWidth = (int)endTran.localPosition.x;
			ulable.lineWidth = lineWidth ;
			endTran.parent = endTranParent ;
		}
		
		
	}
	
	public void UpdateBackGround()
	{
		if(null!= backGroundTran)
		{
			Transform tran = null ;
			for(int i=0,imax = backGroundTran.Count ; i<imax; i++)
			{
				//更改背景物体的横向缩放
				tran = backGroundTran[i] ;
				
				Transform endTranParent= backEnd.parent;
				backEnd.parent = backBegin;
				// Same measurement as in UpdateLable, but the x offset becomes each background's x
				// scale.
				float newScale = backEnd.localPosition.x;
				
				Vector3 newLocalScale = tran.localScale;
				newLocalScale.x = newScale;
				
				tran.localScale = newLocalScale;
				
				backEnd.parent = endTranParent;
			}
			
		}
		
	}
	
	
	void Update()
	{
		if(enabledUpdate)
		{
			// Positions are cached only inside UpdateLable, so this compares against where the
			// markers were at its last call.
			if(beginLabelCachePos != beginTran.position
				|| endLabelCachePos != endTran.position)
			{
				if(null != leftLabel)
				{
                    Welvavex.Base.Util.Logger.LogMsg("LeftLabel Position:" + leftLabel.transform.position.ToString());
					UpdateLable(leftSide);
					UpdateBackGround();
				}
				if(null!= rightLabel)
				{
                    Welvavex.Base.Util.Logger.LogMsg("RightLabel Position:" + rightLabel.transform.position.ToString());
                    UpdateLable(rightSide);
					UpdateBackGround();
				}
				
				
			}
			
		}
	}
}
