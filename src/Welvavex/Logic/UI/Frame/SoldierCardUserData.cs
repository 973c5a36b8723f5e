/*
 * Grid cell payload carrying a single SoldierCardData.
 */
using UnityEngine;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	internal class SoldierCardUserData :  GridContentUserData
	{
		public SoldierCardData soldierCardData;
		public SoldierCardUserData(){

		}
	}
}
