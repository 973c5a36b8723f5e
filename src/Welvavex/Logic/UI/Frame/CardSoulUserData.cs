/*
 * Grid cell payload holding a role, its GameObject, a soul count and an index.
 */
using UnityEngine;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	internal class CardSoulUserData :  GridContentUserData
	{
		
		public RoleData   cardSoulData;
		public GameObject go;   
		public int  soulNum;
		public int  i;

		public CardSoulUserData(){
		}
		
	}
}
