/*
 * On click, switches on the object's name over five button names; no branch runs any statement.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayModeBtns : MonoBehaviour
{
	static Dictionary<string, int> ri;
	
	void OnClick()
	{
		switch (name)
		{
		case "ChangeForm1":
			break;

		case "ChangeForm2":
			break;

		case "ChangeForm3":
			break;

		case "Go":
			break;

		case "LoadForm":
			break;
		}
	}

}
