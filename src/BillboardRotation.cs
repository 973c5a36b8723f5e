/*
 * Turns the object to match the main camera's rotation every frame, in the editor as well, either
 * copying the whole rotation or only the chosen Euler components. With ignoreCamChange, Update
 * keeps the first camera transform it found until the main camera becomes null. Otherwise it
 * follows whichever camera is current.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BillboardRotation : MonoBehaviour {
	Transform mTran;
	Transform camTran;

	public bool useY = true;
	public bool useX = true;
	public bool useZ = true;
	public bool ignoreCamChange = true;

	void Awake() {
		mTran = transform;
		// Runs once here so the object faces the camera before its first frame update.
		Update();
	}

	void Update() {
		if(ignoreCamChange) {
			UpdateWithFirstMainCam();
		}
		else {
			UpdateWithCurMainCam();
		}
	}

	void UpdateWithFirstMainCam() {
		Camera cam = Camera.mainCamera;
		if(null == cam) {
			camTran = null;
			return;
		}
		if(null == camTran) {
			camTran = cam.transform;
		}

		UpdateRotation();
	}

	void UpdateWithCurMainCam() {
		Camera cam = Camera.mainCamera;
		if(null == cam) {
			camTran = null;
			return;
		}
		if(null == camTran || camTran != cam.transform) {
			camTran = cam.transform;
		}

		UpdateRotation();
	}

	void UpdateRotation() {
		if(mTran.rotation != camTran.rotation) {
			if(useX && useY && useZ) {
				mTran.rotation = camTran.rotation;
				return;
			}

			// Copying single Euler components lets the object keep its other axes; with only useY
			// set it takes the camera's yaw and keeps its own tilt and roll.
			Quaternion sRot = camTran.rotation;
			Vector3 sEu = sRot.eulerAngles;
			Quaternion tRot = mTran.rotation;
			Vector3 tEu = tRot.eulerAngles;
			if(useX) {
				tEu.x = sEu.x;
			}
			if(useY) {
				tEu.y = sEu.y;
			}
			if(useZ) {
				tEu.z = sEu.z;
			}
			tRot.eulerAngles = tEu;
			mTran.rotation = tRot;
		}
	}
}
