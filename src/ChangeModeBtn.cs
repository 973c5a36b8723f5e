/*
 * Switches a UI between play and edit mode. Each click flips curMode, and RefreshUI activates only
 * the matching group and relabels the UILabel. The button starts in play mode.
 */
using UnityEngine;

using Welvavex.Logic.UData;

public class ChangeModeBtn : MonoBehaviour {
	public GameObject EditorGrp;
	public GameObject PlayGrp;

	enum EMode {
		eEditorMode = 0,
		ePlayMode
	}
	EMode curMode = EMode.ePlayMode;
	// Use this for initialization
	void Start () {
		RefreshUI ();
	}

	void OnClick(){
		ToggleMode();
	}

	void ToggleMode(){
		this.curMode = this.curMode == EMode.ePlayMode ? EMode.eEditorMode:EMode.ePlayMode;
		RefreshUI ();
	}

	void RefreshUI(){
		// Needs a UILabel on this object or one of its children, because the text is set without a
		// null check.
		UILabel tx = transform.GetComponentInChildren<UILabel> ();
		if (curMode == EMode.eEditorMode) {
			PlayGrp.SetActiveRecursively (false);
			EditorGrp.SetActiveRecursively (true);

			tx.text = "Edit Mode";
		} else if (curMode == EMode.ePlayMode) {
			PlayGrp.SetActiveRecursively (true);
			EditorGrp.SetActiveRecursively (false);

			tx.text = "Play Mode";
		}
	}
}
