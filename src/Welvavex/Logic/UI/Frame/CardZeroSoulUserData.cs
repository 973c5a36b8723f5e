/*
 * Grid cell payload holding an all_cards_info_data record with its GameObject and a soul count,
 * with no RoleData.
 */
using UnityEngine;
using Welvavex.Logic.UData;
using static Welvavex.Base.Db.all_cards_info;

namespace Welvavex.Logic.UI.Frame
{
	public class CardZeroSoulUserData :  GridContentUserData
	{
		public all_cards_info_data _data;
		public GameObject go;   
		public int soulNum;
		
		public CardZeroSoulUserData(){
		}
		
	}
}
