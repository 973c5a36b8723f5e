/*
 * Deactivates its own GameObject and all its children when DeActiveGameOject runs.
 */
using UnityEngine;

using Welvavex.Base.MLan;


public class DeActiveDialogueGameObject : MonoBehaviour {
	
	void DeActiveGameOject(){
			this.gameObject.SetActiveRecursively (false);
	}
}
