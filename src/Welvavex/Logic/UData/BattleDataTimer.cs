/*
 * Declares two classes that have no members.
 */
using Welvavex.Base.Db;
using Welvavex.Base.Util;
using UnityEngine;

namespace Welvavex.Logic.UData
{
	public class BattleDataTimer
	{
		
	}
	
	public class BattleDataStageType
	{
		
	}
}
