/*
 * Moves buttons onto this object's child slot positions and works out which slot a smaller group
 * starts at so that it sits centred among the slots.
 */
using UnityEngine;
//处理针对按钮组的横向排列。if childCount == even ,startIndex = 1 else startIndex = 0
//主要用来处理底部按钮组的横向偏移位置计算。
public class RepositionBtnPosMono : MonoBehaviour {
	
	public const int MaxCountOdd = 5;//奇数情况下最大的按钮数量
	public const int MaxCountEven = 4;//偶数情况下最大的按钮数量
	
	private int childCount;
	public EBtnPosType mPosType {get{return posType;}}//按钮组的类型  奇数类型  还是偶数类型 
	
	private EBtnPosType posType;
	
	private Transform mTran; 
	
	void Awake()
	{
		mTran = transform;
		
		childCount = mTran.GetChildCount() ;
		
		if(childCount == 0 )
		{
			enabled = false ;
		}
		//计算按钮组类型
		posType = childCount % 2 == 0 ? EBtnPosType.evenType : EBtnPosType.oddType ;
		
	}
	
	//根据坐标转移到指定子物体的位置
	public void SetBtnPos(GameObject btnGo , int index)
	{
		if(index >= childCount)
		{
			return ;	
		}
		
		btnGo.transform.position = mTran.GetChild(index).position;
	}
	
	//获得偏移值
	public int GetIndexOffset(int aCount, EBtnPosType epType)
	{
		//计算最大按钮个数
		int maxCount = EBtnPosType.evenType == epType ? MaxCountEven : MaxCountOdd;
		
		// The shift halves and rounds down: with 5 odd-type slots and 2 buttons, (5 - 2) >> 1 = 1,
		// so the group starts at slot 1.
		return (maxCount - aCount ) >> 1;
		
	}
}
