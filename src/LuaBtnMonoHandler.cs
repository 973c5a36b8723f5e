/*
 * On click, hands a non-empty EventMsg to the GUI frame manager's CallMethod; a null or empty
 * message does nothing.
 */
using UnityEngine ;
using Welvavex.Base.UI ;

public class LuaBtnMonoHandler : MonoBehaviour
{
	public string EventMsg  = string.Empty;

	void OnClick()
	{
		if(EventMsg != null && !EventMsg.Equals(string.Empty)  )
		{
			GUIFrameMgrFactory.GetInstance().CallMethod(EventMsg);
		}
	}
}
